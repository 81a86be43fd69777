/*
 * Moves to the next state as soon as Tab Shop is pressed down.
 */
using UnityEngine;

public class WaitButtonMenuShop : WaitState
{
	protected override string ObjectName()
	{
		return "Tab Shop";
	}

	protected override void OnPress(bool isPressed)
	{
		if (isPressed)
			NextState();
	}
}
