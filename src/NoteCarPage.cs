/*
 * Reveals a car when its numeric id is at or below the shop's car level; for example, level 3
 * unlocks ids "1" to "3".
 */
using UnityEngine;

public class NoteCarPage : NotePage<StoreCarData>
{
	protected override bool IsUnlock(string id)
	{
		if(int.Parse(id) <= SelfShopLogic.Shop.CarLevel)
		{
			return true;
		}
		return false;
	}
}
