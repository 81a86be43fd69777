using System.Collections.Generic;

/// <summary>
/// One move type.
/// </summary>
public class MoveData : ISData
{
	public string Type { get; protected set; }

	// seconds the move lasts
	public int Time { get; protected set; }

	// fractions taken off finding, cooking and selling times
	public float MatFindTimeDown { get; protected set; }

	public float FoodMakeTimeDown { get; protected set; }

	public float FoodSellTimeDown { get; protected set; }

	// fraction added to food prices
	public float FoodPriceUp { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Type = dict ["type"].ToString ();
		Time = (dict ["time"]).ToInt ();
		MatFindTimeDown = (dict ["mat_find_time_down"]).ToFloat ();
		FoodMakeTimeDown = (dict ["food_make_time_down"]).ToFloat ();
		FoodSellTimeDown = (dict ["food_sell_time_down"]).ToFloat ();
		FoodPriceUp = (dict ["food_price_up"]).ToFloat ();
	}
}
