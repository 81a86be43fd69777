/*
 * Loads the gift table from its JSON file once, on first use, and looks up the row for a telescope
 * level.
 */
using System.Linq;

/// <summary>
/// Gift prizes per telescope level.
/// </summary>
public class Gift
{
	public static SSListData<GiftData> Data { get; protected set; }

	public static string FILE_NAME;

	static Gift ()
	{
		FILE_NAME = "Master/gift.json";

		if (Data == null) {
			Data = new SSListData<GiftData> (FILE_NAME);
		}
	}

	public static GiftData GetDataByLevel (int level)
	{
		// The first row with that level; null when no row has it.
		return Data.FirstOrDefault (x => x.Level == level);
	}
}
