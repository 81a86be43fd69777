/*
 * Moves to the next state when the object named Button Close is clicked.
 */
using UnityEngine;

public class WaitButtonClose : WaitState
{
	protected override string ObjectName()
	{
		return "Button Close";
	}

	protected override void OnClick()
	{
		NextState();
	}
}
