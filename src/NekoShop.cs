using System.Linq;

/// <summary>
/// Levels of the shop cat (Miro): selling speed and the foods to sell for each level.
/// </summary>
public class NekoShop
{
	public static SSListData<NekoShopData> Data { get; protected set; }

	public static string FILE_NAME;

	static NekoShop ()
	{
		FILE_NAME = "Master/neko_shop.json";

		if (Data == null) {
			Data = new SSListData<NekoShopData> (FILE_NAME);
		}
	}

	public static NekoShopData GetDataByLevel (int level)
	{
		return Data.FirstOrDefault (x => x.Level == level);
	}

	public static int GetMaxLevel ()
	{
		return Data.Max (x => x.Level);
	}
}
