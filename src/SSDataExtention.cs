using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads the values of a dictionary that came from MiniJSON (whole numbers are long, other
/// numbers double, arrays List&lt;object&gt;, objects Dictionary&lt;string, object&gt;) or that
/// a ToDict filled directly (int, float, List&lt;int&gt;, ...). Extension methods on object, so
/// both Ext.ToInt(dict[key]) and dict[key].ToInt() work.
/// </summary>
public static class SSDataExtention
{
	public static int ToInt(this object value) {
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	public static long ToLong(this object value) {
		return Convert.ToInt64(value, CultureInfo.InvariantCulture);
	}

	public static float ToFloat(this object value) {
		return Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	public static bool ToBool(this object value) {
		return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// SelfMove.ToDict and SelfOrder.ToDict save a DateTime as its text in the invariant culture,
	/// so the text is parsed back in the invariant culture.
	/// </summary>
	public static DateTime ToDateTime(this object value) {
		if (value is DateTime) {
			return (DateTime)value;
		}
		return DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
	}

	public static List<int> ToListInt(this object value) {
		List<int> list = new List<int>();
		foreach (object item in (IEnumerable)value) {
			list.Add(ToInt(item));
		}
		return list;
	}

	public static List<string> ToListString(this object value) {
		List<string> list = new List<string>();
		foreach (object item in (IEnumerable)value) {
			list.Add(Convert.ToString(item, CultureInfo.InvariantCulture));
		}
		return list;
	}

	public static List<bool> ToListBool(this object value) {
		List<bool> list = new List<bool>();
		foreach (object item in (IEnumerable)value) {
			list.Add(ToBool(item));
		}
		return list;
	}

	public static Dictionary<string, int> ToDictInt(this object value) {
		Dictionary<string, int> dict = new Dictionary<string, int>();
		foreach (DictionaryEntry entry in (IDictionary)value) {
			dict[entry.Key.ToString()] = ToInt(entry.Value);
		}
		return dict;
	}
}
