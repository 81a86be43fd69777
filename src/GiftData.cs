using System.Collections.Generic;

/// <summary>
/// The prizes of a gift at one telescope level.
/// </summary>
public class GiftData : ISData
{
	// telescope level
	public int Level { get; protected set; }

	// prizes (the gem id, the gold id or a material id), with quantity and weight by index;
	// index 0 is the gem prize
	public List<string> ItemId { get; protected set; }

	public List<int> Quantity { get; protected set; }

	public List<int> Rare { get; protected set; }

	// gem prizes a player can win at this level
	public int MaxGemCount { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Level = (dict ["level"]).ToInt ();
		ItemId = (dict ["item_id"]).ToListString ();
		Quantity = (dict ["quantity"]).ToListInt ();
		Rare = (dict ["rare"]).ToListInt ();
		MaxGemCount = (dict ["max_gem_count"]).ToInt ();
	}
}
