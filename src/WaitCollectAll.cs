/*
 * Points the tutorial arrow at the Bag Animation object with offset (0, 118, 0) and names Mat as
 * its object.
 */
using UnityEngine;
using System.Collections;

public class WaitCollectAll : WaitState
{
	protected override IEnumerator IERun()
	{
		GameObject bag = GameObject.Find("Bag Animation");
		SSTutorialManager.Instance.ShowArrow(bag.transform, new Vector3(0, 118, 0));
		
		yield return 0;
	}

	protected override string ObjectName()
	{
		return "Mat";
	}
}
