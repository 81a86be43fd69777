using System.Collections.Generic;

/// <summary>
/// One queue slot level of a processor.
/// </summary>
public class ProcSlotData : ISData
{
	// the slot level
	public string Id { get; protected set; }

	// gems for this slot level
	public int Gem { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Id = dict ["id"].ToString ();
		Gem = (dict ["gem"]).ToInt ();
	}
}
