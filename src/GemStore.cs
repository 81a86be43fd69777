using System.Linq;

/// <summary>
/// Gem products sold in the gem store; the billing loader asks for the first five.
/// </summary>
public class GemStore
{
	public static SSListData<GemStoreData> Data { get; protected set; }

	public static string FILE_NAME;

	static GemStore ()
	{
		FILE_NAME = "Master/gem_store.json";

		if (Data == null) {
			Data = new SSListData<GemStoreData> (FILE_NAME);
		}
	}

	public static GemStoreData GetDataById (string id)
	{
		return Data.FirstOrDefault (x => x.Id == id);
	}
}
