/*
 * Moves to the next state as soon as LineUpFood1 is pressed down.
 */
using UnityEngine;

public class WaitLineUpFood : WaitState
{
	protected override string ObjectName()
	{
		return "LineUpFood1";
	}

	protected override void OnPress(bool isPressed)
	{
		if (isPressed)
			NextState();
	}
}
