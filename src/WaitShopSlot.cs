/*
 * Moves to the next state as soon as ShopSlot1 is pressed down.
 */
using UnityEngine;

public class WaitShopSlot : WaitState
{
	protected override string ObjectName()
	{
		return "ShopSlot1";
	}

	protected override void OnPress(bool isPressed)
	{
		if (isPressed)
			NextState();
	}
}
