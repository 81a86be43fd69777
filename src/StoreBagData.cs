using System.Collections.Generic;

/// <summary>
/// One bag level.
/// </summary>
public class StoreBagData : ISData
{
	public int Level { get; protected set; }

	// price of this level
	public int Gold { get; protected set; }

	// materials one fill brings
	public int BagSize { get; protected set; }

	// seconds to fill the bag before speed-ups
	public int TimeFull { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Level = (dict ["level"]).ToInt ();
		Gold = (dict ["gold"]).ToInt ();
		BagSize = (dict ["bag_size"]).ToInt ();
		TimeFull = (dict ["time_full"]).ToInt ();
	}
}
