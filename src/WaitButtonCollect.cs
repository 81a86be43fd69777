/*
 * Moves to the next state when the object named Button Collect is clicked.
 */
using UnityEngine;

public class WaitButtonCollect : WaitState
{
	protected override string ObjectName()
	{
		return "Button Collect";
	}

	protected override void OnClick()
	{
		NextState();
	}
}
