using System.Linq;

/// <summary>
/// Levels of the map cat (Kuro): finding speed and the materials to find for each level.
/// </summary>
public class NekoMap
{
	public static SSListData<NekoMapData> Data { get; protected set; }

	public static string FILE_NAME;

	static NekoMap ()
	{
		FILE_NAME = "Master/neko_map.json";

		if (Data == null) {
			Data = new SSListData<NekoMapData> (FILE_NAME);
		}
	}

	public static NekoMapData GetDataByLevel (int level)
	{
		return Data.FirstOrDefault (x => x.Level == level);
	}

	public static int GetMaxLevel ()
	{
		return Data.Max (x => x.Level);
	}
}
