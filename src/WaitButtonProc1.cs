/*
 * Moves to the next state when the object named Processor_001 is clicked.
 */
using UnityEngine;

public class WaitButtonProc1 : WaitState
{
	protected override string ObjectName()
	{
		return "Processor_001";
	}

	protected override void OnClick()
	{
		NextState();
	}
}
