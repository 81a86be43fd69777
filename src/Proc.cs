/// <summary>
/// Processors (kitchens), listed in the notebook; ids run 1 to the last processor level.
/// </summary>
public class Proc
{
	public static SSListData<ProcData> Data { get; protected set; }

	public static string FILE_NAME;

	static Proc ()
	{
		FILE_NAME = "Master/proc.json";

		if (Data == null) {
			Data = new SSListData<ProcData> (FILE_NAME);
		}
	}
}
