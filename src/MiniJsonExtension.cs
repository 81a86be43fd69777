using MiniJSON;

using System.Collections.Generic;

/// <summary>
/// Helpers over MiniJSON for the saved data, which is kept as JSON text in PlayerPrefs. Usable as
/// Ext.dictionaryFromJson(s) and as s.dictionaryFromJson().
/// </summary>
public static class MiniJsonExtension
{
	/// <summary>
	/// The JSON object in json; null when the text is not a JSON object.
	/// </summary>
	public static Dictionary<string, object> dictionaryFromJson(this string json) {
		return Json.Deserialize(json) as Dictionary<string, object>;
	}

	/// <summary>
	/// A JSON object of counts (whole numbers come back as long) as a Dictionary of long.
	/// </summary>
	public static Dictionary<string, long> ToDictLong(this Dictionary<string, object> dict) {
		Dictionary<string, long> result = new Dictionary<string, long>();
		foreach (KeyValuePair<string, object> kv in dict) {
			result[kv.Key] = SSDataExtention.ToLong(kv.Value);
		}
		return result;
	}
}
