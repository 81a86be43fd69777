/*
 * Moves to the next state when the object named Button Instant is clicked.
 */
using UnityEngine;

public class WaitButtonInstant : WaitState
{
	protected override string ObjectName()
	{
		return "Button Instant";
	}

	protected override void OnClick()
	{
		NextState();
	}
}
