using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Shop customers and the foods each one buys.
/// </summary>
public class Customer
{
	public static SSListData<CustomerData> Data { get; protected set; }

	public static string FILE_NAME;

	static Customer ()
	{
		FILE_NAME = "Master/customer.json";

		if (Data == null) {
			Data = new SSListData<CustomerData> (FILE_NAME);
		}
	}

	public static List<CustomerData> GetDataByFoodId (string foodId)
	{
		return Data.Where (x => x.FoodId.Contains (foodId)).ToList ();
	}
}
