/*
 * Names Button Ok as its object and leaves all other behaviour to WaitState.
 */
using UnityEngine;

public class WaitConfirmOk : WaitState
{
	protected override string ObjectName()
	{
		return "Button Ok";
	}
}
