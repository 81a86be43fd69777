/*
 * Holds the process state: an id, total food produced, process level and a list of recipes. It
 * converts these to and from a dictionary, with recipes stored as a list of nested dictionaries.
 * Recipes are appended during loading, so FromDict expects a freshly constructed instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelfProc
{
    private const string KEY_ID = "id";
    private const string KEY_TOTAL_FOOD = "total_food";
    private const string KEY_CURRENT_FOOD = "current_food";
    private const string KEY_LEVEL = "level";
    private const string KEY_LIST_RECIPE = "list_recipe";

	/// <summary>
	/// Defaults to "1" unless the id constructor or FromDict sets it.
	/// </summary>
	public string Id = "1";

	public long TotalFood = 0;
	public int ProcLevel = Default.DEFAULT_PROC_LEVEL;

    public List<SelfRecipe> ListRecipe = new List<SelfRecipe>();

	public SelfProc(string id)
	{
        Id = id;
    }

	/// <summary>
	/// Used before FromDict fills the fields from saved data.
	/// </summary>
	public SelfProc()
    {
    }

	public void FromDict(Dictionary<string, object> dict)
	{
        Id = dict[KEY_ID].ToString();
        TotalFood = SSDataExtention.ToLong(dict[KEY_TOTAL_FOOD]);
        ProcLevel = SSDataExtention.ToInt(dict[KEY_LEVEL]);
        List<object> list = dict[KEY_LIST_RECIPE] as List<object>;
        foreach (object obj in list)
		{
			// Each list entry must be a dictionary, or the cast throws.
			Dictionary<string, object> dictRecipe = (Dictionary<string, object>)obj;
			SelfRecipe recipe = new SelfRecipe();
			recipe.FromDict(dictRecipe);
			ListRecipe.Add(recipe);
		}
	}

	public Dictionary<string, object> ToDict()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict[KEY_ID] = Id;
		dict[KEY_TOTAL_FOOD] = TotalFood;
        dict[KEY_LEVEL] = ProcLevel;
        List<object> listRecipe = new List<object>();
		foreach (SelfRecipe recipe in this.ListRecipe)
		{
			listRecipe.Add(recipe.ToDict());
		}
		dict[KEY_LIST_RECIPE] = listRecipe;

		return dict;
	}
}
