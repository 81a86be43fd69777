using System.Collections.Generic;

/// <summary>
/// One level of the shop cat (Miro).
/// </summary>
public class NekoShopData : ISData
{
	public int Level { get; protected set; }

	// fraction taken off selling times
	public float FoodSellTimeDown { get; protected set; }

	// foods to sell to reach this level, matched by index
	public List<string> RequireFoodId { get; protected set; }

	public List<int> RequireFoodQuantity { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Level = (dict ["level"]).ToInt ();
		FoodSellTimeDown = (dict ["food_sell_time_down"]).ToFloat ();
		RequireFoodId = (dict ["require_food_id"]).ToListString ();
		RequireFoodQuantity = (dict ["require_food_quantity"]).ToListInt ();
	}
}
