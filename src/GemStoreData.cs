using System.Collections.Generic;

/// <summary>
/// A gem product.
/// </summary>
public class GemStoreData : ISData
{
	// product id
	public string Id { get; protected set; }

	public int Gem { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Id = dict ["id"].ToString ();
		Gem = (dict ["gem"]).ToInt ();
	}
}
