using System.Collections.Generic;

/// <summary>
/// One level of the kitchen cat (Mike).
/// </summary>
public class NekoProcData : ISData
{
	public int Level { get; protected set; }

	// fraction taken off cooking times
	public float FoodMakeTimeDown { get; protected set; }

	// foods to make to reach this level, matched by index
	public List<string> RequireFoodId { get; protected set; }

	public List<int> RequireFoodQuantity { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Level = (dict ["level"]).ToInt ();
		FoodMakeTimeDown = (dict ["food_make_time_down"]).ToFloat ();
		RequireFoodId = (dict ["require_food_id"]).ToListString ();
		RequireFoodQuantity = (dict ["require_food_quantity"]).ToListInt ();
	}
}
