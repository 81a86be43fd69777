/*
 * Button 1 saves a fixed SelfProcs tree to PlayerPrefs as MiniJSON text: one proc keyed "1"
 * holding recipes with RemainTime 7 and 15. Button 2 loads and parses that text back.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestData : TestGUI {
	protected override void OnButton1Click () {
		SelfRecipe r1 = new SelfRecipe ();
		r1.Id = "1";
		r1.RemainTime = 7; 
		SelfRecipe r2 = new SelfRecipe ();
		r2.Id = "2";
		r2.RemainTime = 15;
		SelfProc p = new SelfProc ();
		p.Id = "1";
		p.TotalFood = 20;
		p.ListRecipe = new List<SelfRecipe>(new SelfRecipe[] { r1 , r2});

		SelfProcs ps = new SelfProcs ();
		ps.ProcLevel = 1;
		ps.ListProc = new Dictionary<string, SelfProc> ();
		ps.ListProc.Add ("1", p);

		PlayerPrefs.SetString ("proc_data_test", MiniJSON.Json.Serialize (ps.ToDict()));
		Debug.Log ("Save Proc: " + MiniJSON.Json.Serialize (ps.ToDict()));
	}

	protected override void OnButton2Click () {
		SelfProcs p = new SelfProcs ();
		string json = PlayerPrefs.GetString ("proc_data_test");
		Debug.Log ("Load proc: " + json);
		if (!string.IsNullOrEmpty (json)) {
			p.FromDict (MiniJsonExtension.dictionaryFromJson (json));
		}
		// Reads the first recipe of proc "1", which button 1 saved with RemainTime 7.
		Debug.Log(p.ListProc["1"].ListRecipe[0].RemainTime);
	}
}
