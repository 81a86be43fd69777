using System.Collections.Generic;

/// <summary>
/// A recommended app.
/// </summary>
public class RecommendData : ISData
{
	public string Id { get; protected set; }

	// order in the list
	public int Index { get; protected set; }

	public string AppName { get; protected set; }

	public string AppDescription { get; protected set; }

	// bonus for the first tap
	public int Gem { get; protected set; }

	// the app is listed only when this is set
	public string AndroidUrl { get; protected set; }

	// empty: the url is opened
	public string AndroidPacketName { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Id = dict ["id"].ToString ();
		Index = (dict ["index"]).ToInt ();
		AppName = dict ["app_name"].ToString ();
		AppDescription = dict ["app_description"].ToString ();
		Gem = (dict ["gem"]).ToInt ();
		AndroidUrl = dict ["android_url"].ToString ();
		AndroidPacketName = dict ["android_packet_name"].ToString ();
	}
}
