using System.Linq;

/// <summary>
/// Effects of each move type (MoveType: Normal, Moving, Fever, FeverSpecial): how long it lasts
/// and how much it speeds up finding, cooking and selling and raises prices.
/// </summary>
public class Move
{
	public static SSListData<MoveData> Data { get; protected set; }

	public static string FILE_NAME;

	static Move ()
	{
		FILE_NAME = "Master/move.json";

		if (Data == null) {
			Data = new SSListData<MoveData> (FILE_NAME);
		}
	}

	public static MoveData GetDataByType (string type)
	{
		return Data.FirstOrDefault (x => x.Type == type);
	}
}
