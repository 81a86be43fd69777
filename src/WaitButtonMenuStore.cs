/*
 * Moves to the next state as soon as Tab Store is pressed down.
 */
using UnityEngine;

public class WaitButtonMenuStore : WaitState
{
	protected override string ObjectName()
	{
		return "Tab Store";
	}
	protected override void OnPress(bool isPressed)
	{
		if (isPressed)
			NextState();
	}
}
