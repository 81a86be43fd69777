/*
 * Loads the special orders once, in the static constructor, and finds them by id or by processor
 * level.
 */
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Timed special orders; offered like orders, by processor level.
/// </summary>
public class OrderSpecial
{
	public static SSListData<OrderSpecialData> Data { get; protected set; }

	public static string FILE_NAME;

	static OrderSpecial ()
	{
		FILE_NAME = "Master/order_special.json";

		if (Data == null) {
			Data = new SSListData<OrderSpecialData> (FILE_NAME);
		}
	}

	public static OrderSpecialData GetById (string id)
	{
		// Null when no order has the id.
		return Data.FirstOrDefault (x => x.Id == id);
	}

	public static List<OrderSpecialData> GetByProcLevel (int procLevel)
	{
		// With procLevel 3, orders needing levels 1 to 3 are returned.
		return Data.Where (x => x.ProcLevel <= procLevel).ToList ();
	}
}
