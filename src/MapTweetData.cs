using System.Collections.Generic;

/// <summary>
/// One line of the cats' talk on the map.
/// </summary>
public class MapTweetData : ISData
{
	public string Tag { get; protected set; }

	public int Require { get; protected set; }

	// the cat that talks: Kuro, Miro or Mike
	public string Neko { get; protected set; }

	// {0} is the current city
	public string Tweet { get; protected set; }

	public void LoadFromDict (Dictionary<string, object> dict)
	{
		Tag = dict ["tag"].ToString ();
		Require = (dict ["require"]).ToInt ();
		Neko = dict ["neko"].ToString ();
		Tweet = dict ["tweet"].ToString ();
	}
}
