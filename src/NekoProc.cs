using System.Linq;

/// <summary>
/// Levels of the kitchen cat (Mike): cooking speed and the foods to make for each level.
/// </summary>
public class NekoProc
{
	public static SSListData<NekoProcData> Data { get; protected set; }

	public static string FILE_NAME;

	static NekoProc ()
	{
		FILE_NAME = "Master/neko_proc.json";

		if (Data == null) {
			Data = new SSListData<NekoProcData> (FILE_NAME);
		}
	}

	public static NekoProcData GetDataByLevel (int level)
	{
		return Data.FirstOrDefault (x => x.Level == level);
	}

	public static int GetMaxLevel ()
	{
		return Data.Max (x => x.Level);
	}
}
