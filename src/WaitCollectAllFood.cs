using UnityEngine;
using System.Collections;

public class WaitCollectAllFood : WaitState
{
	protected override IEnumerator IERun()
	{
		// Find returns null if Container Food is missing, and bag.transform then throws.
		GameObject bag = GameObject.Find("Container Food");
		SSTutorialManager.Instance.ShowArrow(bag.transform, new Vector3(224, 76, 0));
		
		yield return 0;
	}

	protected override string ObjectName()
	{
		return "Food";
	}
}
