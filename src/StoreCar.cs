using System.Linq;

/// <summary>
/// Truck (car) upgrades: shop limits, price bonus, requirements and story chapters per level.
/// </summary>
public class StoreCar
{
	public static SSListData<StoreCarData> Data { get; protected set; }

	public static string FILE_NAME;

	static StoreCar ()
	{
		FILE_NAME = "Master/store_car.json";

		if (Data == null) {
			Data = new SSListData<StoreCarData> (FILE_NAME);
		}
	}

	public static StoreCarData GetDataByLevel (int level)
	{
		return Data.FirstOrDefault (x => x.Level == level);
	}

	public static int GetMaxLevel ()
	{
		return Data.Max (x => x.Level);
	}
}
