using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Customer orders; an order is offered once the player has its processor level.
/// </summary>
public class Order
{
	public static SSListData<OrderData> Data { get; protected set; }

	public static string FILE_NAME;

	static Order ()
	{
		FILE_NAME = "Master/order.json";

		if (Data == null) {
			Data = new SSListData<OrderData> (FILE_NAME);
		}
	}

	public static OrderData GetById (string id)
	{
		return Data.FirstOrDefault (x => x.Id == id);
	}

	public static List<OrderData> GetByProcLevel (int procLevel)
	{
		return Data.Where (x => x.ProcLevel <= procLevel).ToList ();
	}
}
