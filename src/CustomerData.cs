using System.Collections.Generic;

/// <summary>
/// A shop customer and the foods it buys.
/// </summary>
public class CustomerData : ISData
{
	// foods this customer buys
	public List<string> FoodId { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		FoodId = (dict ["food_id"]).ToListString ();
	}
}
