using System.Linq;

/// <summary>
/// The three cats' names and descriptions (ids 1 Kuro, 2 Miro, 3 Mike).
/// </summary>
public class Nekos
{
	public static SSListData<NekosData> Data { get; protected set; }

	public static string FILE_NAME;

	static Nekos ()
	{
		FILE_NAME = "Master/nekos.json";

		if (Data == null) {
			Data = new SSListData<NekosData> (FILE_NAME);
		}
	}

	public static NekosData GetById (string id)
	{
		return Data.FirstOrDefault (x => x.Id == id);
	}
}
