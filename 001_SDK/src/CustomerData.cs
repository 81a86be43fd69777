using System.Collections.Generic;

/// <summary>
/// A shop customer and the foods it buys.
/// </summary>
public class CustomerData : ISData
{
	public string Id { get; protected set; }

	// foods this customer buys
	public List<string> FoodId { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Id = dict ["id"].ToString ();
		FoodId = (dict ["food_id"]).ToListString ();
	}
}
