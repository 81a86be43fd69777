using System.Linq;

/// <summary>
/// Recommended apps shown in the settings, each with a one-time gem bonus.
/// </summary>
public class Recommend
{
	public static SSListData<RecommendData> Data { get; protected set; }

	public static string FILE_NAME;

	static Recommend ()
	{
		FILE_NAME = "Master/recommend.json";

		if (Data == null) {
			Data = new SSListData<RecommendData> (FILE_NAME);
		}
	}

	public static RecommendData GetDataById (string id)
	{
		return Data.FirstOrDefault (x => x.Id == id);
	}
}
