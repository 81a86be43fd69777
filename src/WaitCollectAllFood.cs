using UnityEngine;
using System.Collections;

public class WaitCollectAllFood : WaitState
{
	protected override IEnumerator IERun()
	{
		// Find returns null if Container Food is missing, and container.transform then throws.
		GameObject container = GameObject.Find("Container Food");
		SSTutorialManager.Instance.ShowArrow(container.transform, new Vector3(224, 76, 0));
		
		yield return 0;
	}

	protected override string ObjectName()
	{
		return "Food";
	}
}
