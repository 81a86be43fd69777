using UnityEngine;
using MiniJSON;

using System.IO;
using System.Collections.Generic;

/// <summary>
/// A master table: the rows of one JSON array in the data folder (for example
/// "Master/country.json"), in file order. Being a List, Linq lookups (FirstOrDefault, Where,
/// Count) and indexers work on it directly.
/// </summary>
public class SSListData<T> : List<T> where T : ISData, new()
{
	public SSListData(string fileName) {
		string path = Path.Combine(Application.streamingAssetsPath, fileName);
		List<object> rows = (List<object>)Json.Deserialize(File.ReadAllText(path));
		foreach (object row in rows) {
			T data = new T();
			data.LoadFromDict((Dictionary<string, object>)row);
			Add(data);
		}
	}
}
