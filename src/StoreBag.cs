using System.Linq;

/// <summary>
/// Bag upgrades: size and fill time per level, and the gold to reach the level.
/// </summary>
public class StoreBag
{
	public static SSListData<StoreBagData> Data { get; protected set; }

	public static string FILE_NAME;

	static StoreBag ()
	{
		FILE_NAME = "Master/store_bag.json";

		if (Data == null) {
			Data = new SSListData<StoreBagData> (FILE_NAME);
		}
	}

	public static StoreBagData GetDataByLevel (int level)
	{
		return Data.FirstOrDefault (x => x.Level == level);
	}

	public static int GetMaxLevel ()
	{
		return Data.Max (x => x.Level);
	}

	public static int GetGoldByLevel (int level)
	{
		return GetDataByLevel (level).Gold;
	}

	public static int GetBagSizeByLevel (int level)
	{
		return GetDataByLevel (level).BagSize;
	}
}
