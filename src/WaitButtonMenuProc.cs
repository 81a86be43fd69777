/*
 * Moves to the next state as soon as Tab Proc is pressed down.
 */
using UnityEngine;

public class WaitButtonMenuProc : WaitState
{
	protected override string ObjectName()
	{
		return "Tab Proc";
	}

	protected override void OnPress(bool isPressed)
	{
		if (isPressed)
			NextState();
	}
}
