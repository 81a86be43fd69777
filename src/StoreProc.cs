using System.Linq;

/// <summary>
/// Processor purchases: the gold for the processor of each level (processor count).
/// </summary>
public class StoreProc
{
	public static SSListData<StoreProcData> Data { get; protected set; }

	public static string FILE_NAME;

	static StoreProc ()
	{
		FILE_NAME = "Master/store_proc.json";

		if (Data == null) {
			Data = new SSListData<StoreProcData> (FILE_NAME);
		}
	}

	public static StoreProcData GetDataByLevel (int level)
	{
		return Data.FirstOrDefault (x => x.Level == level);
	}

	public static int GetMaxLevel ()
	{
		return Data.Max (x => x.Level);
	}
}
