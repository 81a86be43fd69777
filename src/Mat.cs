using System.Linq;

/// <summary>
/// Materials found on the map (notebook, gift prizes, recipe inputs).
/// </summary>
public class Mat
{
	public static SSListData<MatData> Data { get; protected set; }

	public static string FILE_NAME;

	static Mat ()
	{
		FILE_NAME = "Master/mat.json";

		if (Data == null) {
			Data = new SSListData<MatData> (FILE_NAME);
		}
	}

	public static MatData GetById (string id)
	{
		return Data.FirstOrDefault (x => x.Id == id);
	}
}
