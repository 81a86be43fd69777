using System.Collections.Generic;

/// <summary>
/// A customer order: the foods it asks for and the gold it pays.
/// </summary>
public class OrderData : ISData
{
	public string Id { get; protected set; }

	// processor level from which the order is offered
	public int ProcLevel { get; protected set; }

	// foods asked for, matched by index with FoodQuantity
	public List<string> FoodId { get; protected set; }

	public List<int> FoodQuantity { get; protected set; }

	public int Price { get; protected set; }

	public virtual void LoadFromDict (Dictionary<string, object> dict)
	{
		Id = dict ["id"].ToString ();
		ProcLevel = (dict ["proc_level"]).ToInt ();
		FoodId = (dict ["food_id"]).ToListString ();
		FoodQuantity = (dict ["food_quantity"]).ToListInt ();
		Price = (dict ["price"]).ToInt ();
	}
}
