/*
 * On button 1, sorts a three-entry dictionary by ascending val and logs each key:val.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DataLinqTest
{
	public int level;
	public float val;
	public DataLinqTest(int level, float val)
	{
		this.level = level;
		this.val = val;
	}
}

public class TestLinq : TestGUI {

	protected override void OnButton1Click () {
		var data = new Dictionary<string, DataLinqTest> 
		{
			{"1", new DataLinqTest(2, 0.5f)}, 
			{"2", new DataLinqTest(3, 0.7f)}, 
			{"3", new DataLinqTest(1, 0.2f)}
		};
		// Deferred: the foreach runs the sort, logging 3:0.2, 1:0.5, 2:0.7.
		var sorted = data.OrderBy (x => x.Value.val);
		foreach (var c in sorted)
		{
			Debug.Log(c.Key.ToString() + ":" + c.Value.val);
		}
	}
}
