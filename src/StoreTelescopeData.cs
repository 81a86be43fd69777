using System.Collections.Generic;

/// <summary>
/// One telescope level.
/// </summary>
public class StoreTelescopeData : ISData
{
	public int Level { get; protected set; }

	// price of this level
	public int Gold { get; protected set; }

	// materials the bag can find, with their weights by index
	public List<int> MatIds { get; protected set; }

	public List<int> Rares { get; protected set; }

	// weights used during a move
	public List<int> RaresFever { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Level = (dict ["level"]).ToInt ();
		Gold = (dict ["gold"]).ToInt ();
		MatIds = (dict ["mat_ids"]).ToListInt ();
		Rares = (dict ["rares"]).ToListInt ();
		RaresFever = (dict ["rares_fever"]).ToListInt ();
	}
}
