using System.Linq;
using System.Collections.Generic;

/// <summary>
/// The cats' talk on the map, by tag (Normal, Move, Fever, Special Fever) and the level it needs:
/// car level, visits to the city, or country id.
/// </summary>
public class MapTweet
{
	public static SSListData<MapTweetData> Data { get; protected set; }

	public static string FILE_NAME;

	// the "Move" tweets' visit counts, highest first (the map takes the first one reached)
	public static List<int> MoveLevels { get; protected set; }

	static MapTweet ()
	{
		FILE_NAME = "Master/map_tweet.json";

		if (Data == null) {
			Data = new SSListData<MapTweetData> (FILE_NAME);
		}

		MoveLevels = Data.Where (x => x.Tag == "Move").Select (x => x.Require).Distinct ().OrderByDescending (x => x).ToList ();
	}

	public static List<MapTweetData> GetDataByTagAndRequire (string tag, int require)
	{
		return Data.Where (x => x.Tag == tag && x.Require == require).ToList ();
	}
}
