/*
 * Moves to the next state when the object named Button Make is clicked.
 */
using UnityEngine;

public class WaitButtonMake : WaitState
{
	protected override string ObjectName()
	{
		return "Button Make";
	}

	protected override void OnClick()
	{
		NextState();
	}
}
