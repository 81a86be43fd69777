/*
 * Builds four ten-element collections in Start: an int array, a struct list, a class list and a
 * string-keyed dictionary. OnGUI then draws a scrollable grid of buttons, with one row per LINQ
 * operator and one column per collection. Each click runs that operator with the same predicate or
 * selector on its column's collection and logs the result. OnGUI reads the fields that Start
 * fills, so they are null until Start has run. Only the class-list and dictionary OrderBy buttons
 * change state, by replacing clist or cDict.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reference type. clist and cDict hold separate instances with their own random v, so reordering
/// one collection leaves the other untouched.
/// </summary>
public class CHoge
{
	public int i;
	public float v;
	public CHoge(int i, float v)
	{
		this.i = i;
		this.v = v;
	}
}
/// <summary>
/// Value-type element with only the int field, so slist stores copies and each lambda receives an
/// element by value.
/// </summary>
public struct SHoge
{
	public int i;
	public SHoge(int i)
	{
		this.i = i;
	}
}

public class LinqRunTest : MonoBehaviour {
	private int[] alist;
	private List<CHoge> clist;
	private List<SHoge> slist;
	private Vector2 scrollPos;
	private Dictionary<string, CHoge> cDict;

	void Start () {
		alist = new int[10];
		clist = new List<CHoge>();
		slist = new List<SHoge>();
		cDict = new Dictionary<string, CHoge>();
		for (int i = 0; i < 10; i++)
		{
			alist[i] = i;
			slist.Add(new SHoge(i));
			clist.Add(new CHoge(i, Random.Range(0.3f, 0.7f)));
			// A new CHoge with a fresh random v, not the object just added to clist.
			cDict.Add(i.ToString(), new CHoge(i, Random.Range(0.3f, 0.7f)));
		}
		scrollPos = Vector2.zero;
	}

	/// <summary>
	/// Column k starts at x = wid*k, in the order struct list, class list, array, dictionary. Each
	/// row moves down by wid, so with wid and hOfs both 70 the 70x70 buttons touch. GUI.Button
	/// returns true only in the event pass of the click, so each click logs once.
	/// </summary>
	void OnGUI()
	{
		int margin = 0;
		int hei = 0;
		int wid = 70;
		int hOfs = 70;
		// The content is hOfs*20 = 1400 pixels tall, taller than the ten rows (700 pixels) need.
		scrollPos = GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height),
			scrollPos, new Rect(0, 0, Screen.width, hOfs * 20));
		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "Sum"))
		{
			// Every collection holds 0..9, so each Sum of doubled values logs 90. Dictionary rows
			// reach the CHoge through KeyValuePair.Value.
			Debug.Log("s Sum : " + slist.Sum(v => v.i*2));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "Sum"))
		{
			Debug.Log("c Sum : " + clist.Sum(v => v.i*2));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "Sum"))
		{
			Debug.Log("a Sum : " + alist.Sum(v => v*2));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "Sum"))
		{
			Debug.Log("d Sum : " + cDict.Sum(v => v.Value.i*2));
		}

		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "All"))
		{
			// Element 0 fails v.i>0, so every All logs False. The Any row logs True because 8 and
			// 9 match.
			Debug.Log("s All : " + slist.All(v => v.i>0));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "All"))
		{
			Debug.Log("c All : " + clist.All(v => v.i>0));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "All"))
		{
			Debug.Log("a All : " + alist.All(v => v>0));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "All"))
		{
			Debug.Log("d All : " + cDict.All(v => v.Value.i>0));
		}

		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "Any"))
		{
			Debug.Log("s Any : " + slist.Any(v => v.i>=8));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "Any"))
		{
			Debug.Log("c Any : " + clist.Any(v => v.i>=8));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "Any"))
		{
			Debug.Log("a Any : " + alist.Any(v => v>=8));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "Any"))
		{
			Debug.Log("d Any : " + cDict.Any(v => v.Value.i >=8));
		}
		
		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "Average"))
		{
			// Average returns a double, here 90/10 = 9. It, Max and Min would throw on an empty
			// sequence, but Start always adds ten items.
			Debug.Log("s Average : " + slist.Average(v => v.i*2));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "Average"))
		{
			Debug.Log("c Average : " + clist.Average(v => v.i*2));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "Average"))
		{
			Debug.Log("a Average : " + alist.Average(v => v*2));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "Average"))
		{
			Debug.Log("d Average : " + cDict.Average(v => v.Value.i*2));
		}
		

		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "Count"))
		{
			// The even values 0, 2, 4, 6 and 8 make each Count 5.
			Debug.Log("s Count : " + slist.Count(v => v.i%2==0));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "Count"))
		{
			Debug.Log("c Count : " + clist.Count(v => v.i%2==0));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "Count"))
		{
			Debug.Log("a Count : " + alist.Count(v => v%2==0));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "Count"))
		{
			Debug.Log("d Count : " + cDict.Count(v => v.Value.i%2==0));
		}


		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "First"))
		{
			// First throws InvalidOperationException when nothing matches. Before any reordering
			// it returns the i=6 element, and the log shows the type name because neither SHoge
			// nor CHoge overrides ToString.
			Debug.Log("s First : " + slist.First(v => v.i>5));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "First"))
		{
			Debug.Log("c First : " + clist.First(v => v.i>5));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "First"))
		{
			Debug.Log("a First : " + alist.First(v => v>5));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "First"))
		{
			// Enumerating cDict yields KeyValuePair entries, so First and Last here return a whole
			// pair.
			Debug.Log("d First : " + cDict.First(v => v.Value.i>5));
		}

		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "Last"))
		{
			// Last returns the final match, i=4 in the original order.
			Debug.Log("s Last : " + slist.Last(v => v.i<5));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "Last"))
		{
			Debug.Log("c Last : " + clist.Last(v => v.i<5));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "Last"))
		{
			Debug.Log("a Last : " + alist.Last(v => v<5));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "Last"))
		{
			Debug.Log("d Last : " + cDict.Last(v => v.Value.i<5));
		}

		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "Max"))
		{
			// Logs 9*2 = 18; the Min row below logs 0*2 = 0.
			Debug.Log("s Max : " + slist.Max(v => v.i*2));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "Max"))
		{
			Debug.Log("c Max : " + clist.Max(v => v.i*2));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "Max"))
		{
			Debug.Log("a Max : " + alist.Max(v => v*2));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "Max"))
		{
			Debug.Log("d Max : " + cDict.Max(v => v.Value.i*2));
		}


		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "Min"))
		{
			Debug.Log("s Min : " + slist.Min(v => v.i*2));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "Min"))
		{
			Debug.Log("c Min : " + clist.Min(v => v.i*2));
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "Min"))
		{
			Debug.Log("a Min : " + alist.Min(v => v*2));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "Min"))
		{
			Debug.Log("d Min : " + cDict.Min(v => v.Value.i*2));
		}


		hei += wid;

		if (GUI.Button(new Rect(margin + wid * 0, hei, wid, hOfs), "OrderBy"))
		{
			// OrderBy is deferred, so nothing is sorted here and the log shows the query object's
			// own ToString, not the elements.
			Debug.Log("s OrderBy : " + slist.OrderBy(v => -v.i));
		}
		if (GUI.Button(new Rect(margin + wid * 1, hei, wid, hOfs), "OrderBy"))
		{
			// Negating v sorts largest first. ToList materializes that order and replaces clist,
			// so this column's First and Last buttons afterwards search the new order.
			clist = clist.OrderBy(v => -v.v).ToList();
			Debug.Log("success-------");
			foreach (var c in clist)
			{
				Debug.Log(c.i.ToString() + ":" + c.v);
			}
		}
		if (GUI.Button(new Rect(margin + wid * 2, hei, wid, hOfs), "OrderBy"))
		{
			Debug.Log("a OrderBy : " + alist.OrderBy(v => -v));
		}
		if (GUI.Button(new Rect(margin + wid * 3, hei, wid, hOfs), "OrderBy"))
		{
			foreach (var c in cDict)
			{
				Debug.Log(c.Key.ToString() + ":" + c.Value.v);
			}
			// Rebuilds cDict from pairs in ascending v. ToDictionary throws on a duplicate key,
			// which cannot occur since the keys come from an existing dictionary.
			cDict = cDict.OrderBy(v => v.Value.v).ToDictionary(pair => pair.Key, pair => pair.Value);
			Debug.Log("success-------");
			foreach (var c in cDict)
			{
				Debug.Log(c.Key.ToString() + ":" + c.Value.v);
			}
		}

		hei += wid;
		// Closes the BeginScrollView above and must come after every button in the scrolled area.
		GUI.EndScrollView();
	}
}
