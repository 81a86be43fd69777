/*
 * Holds the per-tab "new" badge flags and, for each achievement tag, the index of the last claimed
 * tier, and converts both to and from a dictionary for JSON storage. FromDict needs both keys
 * present, or the dictionary indexer throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelfNote
{
	private const string KEY_LIST_NEW = "list_new";
	private const string KEY_LIST_ACHIEVEMENT = "list_achievement";

	public List<bool> ListNew = new List<bool>();
	public Dictionary<string, int> ListAchievement = new Dictionary<string, int>();

	public void FromDict(Dictionary<string, object> dict)
	{
		ListNew = SSDataExtention.ToListBool(dict[KEY_LIST_NEW]);
		ListAchievement = SSDataExtention.ToDictInt((Dictionary<string, object>)dict[KEY_LIST_ACHIEVEMENT]);
	}

	public Dictionary<string, object> ToDict()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict[KEY_LIST_NEW] = ListNew;
		dict[KEY_LIST_ACHIEVEMENT] = ListAchievement;

		return dict;
	}
}
