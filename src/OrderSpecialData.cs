using System.Collections.Generic;

/// <summary>
/// A timed special order.
/// </summary>
public class OrderSpecialData : OrderData
{
	// seconds the order waits
	public int Time { get; protected set; }

	public override void LoadFromDict (Dictionary<string, object> dict)
	{
		base.LoadFromDict (dict);
		Time = (dict ["time"]).ToInt ();
	}
}
