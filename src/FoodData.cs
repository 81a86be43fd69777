using System.Collections.Generic;

/// <summary>
/// A food: its price and how long one takes to sell.
/// </summary>
public class FoodData : BasicData
{
	// gold for one, before the truck's and the move's bonuses
	public int PriceSell { get; protected set; }

	// seconds until one is sold: drawn from TimeSellFrom to TimeSellTo
	public int TimeSellFrom { get; protected set; }

	public int TimeSellTo { get; protected set; }

	public override void LoadFromDict (Dictionary<string, object> dict)
	{
		base.LoadFromDict (dict);
		PriceSell = (dict ["price_sell"]).ToInt ();
		TimeSellFrom = (dict ["time_sell_from"]).ToInt ();
		TimeSellTo = (dict ["time_sell_to"]).ToInt ();
	}
}
