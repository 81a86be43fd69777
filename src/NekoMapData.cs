using System.Collections.Generic;

/// <summary>
/// One level of the map cat (Kuro).
/// </summary>
public class NekoMapData : ISData
{
	public int Level { get; protected set; }

	// fraction taken off the bag fill time
	public float MatFindTimeDown { get; protected set; }

	// materials to find to reach this level, matched by index
	public List<string> RequireMatId { get; protected set; }

	public List<int> RequireMatQuantity { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Level = (dict ["level"]).ToInt ();
		MatFindTimeDown = (dict ["mat_find_time_down"]).ToFloat ();
		RequireMatId = (dict ["require_mat_id"]).ToListString ();
		RequireMatQuantity = (dict ["require_mat_quantity"]).ToListInt ();
	}
}
