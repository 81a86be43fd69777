using System.Collections.Generic;

/// <summary>
/// One processor purchase.
/// </summary>
public class StoreProcData : ISData
{
	public int Level { get; protected set; }

	// price of the processor of this level
	public int Gold { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Level = (dict ["level"]).ToInt ();
		Gold = (dict ["gold"]).ToInt ();
	}
}
