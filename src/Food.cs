using System.Linq;

/// <summary>
/// Foods the processors make and the shop sells.
/// </summary>
public class Food
{
	public static SSListData<FoodData> Data { get; protected set; }

	public static string FILE_NAME;

	static Food ()
	{
		FILE_NAME = "Master/food.json";

		if (Data == null) {
			Data = new SSListData<FoodData> (FILE_NAME);
		}
	}

	public static FoodData GetById (string id)
	{
		return Data.FirstOrDefault (x => x.Id == id);
	}
}
