using System.Collections.Generic;

/// <summary>
/// One row of a master table; SSListData makes a new one for each object of the table's JSON
/// array and hands it that object.
/// </summary>
public interface ISData
{
	void LoadFromDict(Dictionary<string, object> dict);
}
