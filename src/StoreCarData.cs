using System.Collections.Generic;

/// <summary>
/// One truck (car) level; its id is the level too.
/// </summary>
public class StoreCarData : BasicData
{
	public int Level { get; protected set; }

	// price of this level
	public int Gold { get; protected set; }

	// levels needed before buying this one
	public int RequireLevelBag { get; protected set; }

	public int RequireLevelTelescope { get; protected set; }

	public int RequireLevelProcessor { get; protected set; }

	// fraction added to food prices
	public float ShopPriceUp { get; protected set; }

	// most foods one shop slot holds
	public int ShopMax { get; protected set; }

	public int ShopSlot { get; protected set; }

	public string StoryTitle { get; protected set; }

	// story pictures unlocked up to this level
	public int StoryUnlock { get; protected set; }

	public override void LoadFromDict (Dictionary<string, object> dict)
	{
		base.LoadFromDict (dict);
		Level = (dict ["level"]).ToInt ();
		Gold = (dict ["gold"]).ToInt ();
		RequireLevelBag = (dict ["require_level_bag"]).ToInt ();
		RequireLevelTelescope = (dict ["require_level_telescope"]).ToInt ();
		RequireLevelProcessor = (dict ["require_level_processor"]).ToInt ();
		ShopPriceUp = (dict ["shop_price_up"]).ToFloat ();
		ShopMax = (dict ["shop_max"]).ToInt ();
		ShopSlot = (dict ["shop_slot"]).ToInt ();
		StoryTitle = dict ["story_title"].ToString ();
		StoryUnlock = (dict ["story_unlock"]).ToInt ();
	}
}
