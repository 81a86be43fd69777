using System.Collections.Generic;

/// <summary>
/// A recipe: the materials that make one batch of a food, and the cooking time.
/// </summary>
public class RecipeData : ISData
{
	// also the id of the processor that cooks it
	public string Id { get; protected set; }

	public string FoodId { get; protected set; }

	// materials used, matched by index with MatQuantity
	public List<string> MatId { get; protected set; }

	public List<int> MatQuantity { get; protected set; }

	// cooking seconds before the cats' and the move's speed-ups
	public int Time { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Id = dict ["id"].ToString ();
		FoodId = dict ["food_id"].ToString ();
		MatId = (dict ["mat_id"]).ToListString ();
		MatQuantity = (dict ["mat_quantity"]).ToListInt ();
		Time = (dict ["time"]).ToInt ();
	}
}
