using System.Linq;

/// <summary>
/// Telescope upgrades: which materials the bag finds per level, with their weights.
/// </summary>
public class StoreTelescope
{
	public static SSListData<StoreTelescopeData> Data { get; protected set; }

	public static string FILE_NAME;

	static StoreTelescope ()
	{
		FILE_NAME = "Master/store_telescope.json";

		if (Data == null) {
			Data = new SSListData<StoreTelescopeData> (FILE_NAME);
		}
	}

	public static StoreTelescopeData GetDataByLevel (int level)
	{
		return Data.FirstOrDefault (x => x.Level == level);
	}

	public static int GetMaxLevel ()
	{
		return Data.Max (x => x.Level);
	}
}
