using System.Linq;

/// <summary>
/// Queue slots of one processor: the gem cost of each slot level, the id being the level.
/// </summary>
public class ProcSlot
{
	public static SSListData<ProcSlotData> Data { get; protected set; }

	public static string FILE_NAME;

	static ProcSlot ()
	{
		FILE_NAME = "Master/proc_slot.json";

		if (Data == null) {
			Data = new SSListData<ProcSlotData> (FILE_NAME);
		}
	}

	public static ProcSlotData GetDataById (string id)
	{
		return Data.FirstOrDefault (x => x.Id == id);
	}
}
