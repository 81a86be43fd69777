using System.Collections.Generic;

/// <summary>
/// Counts kept in a dictionary by id (materials, foods, finds). A missing key counts as zero,
/// and a key that falls to zero stays in the dictionary with 0 (LineUpController skips such
/// foods).
/// </summary>
public static class DataExtention
{
	/// <summary>
	/// Adds value to the count of key; true when the key was not there before, which
	/// SelfTruckLogic reads as the first find of that material or food.
	/// </summary>
	public static bool AddValue<T>(this Dictionary<T, int> dict, T key, int value) {
		bool isNew = !dict.ContainsKey(key);
		if (isNew) {
			dict.Add(key, value);
		}
		else {
			dict[key] += value;
		}
		return isNew;
	}

	public static bool AddValue<T>(this Dictionary<T, long> dict, T key, long value) {
		bool isNew = !dict.ContainsKey(key);
		if (isNew) {
			dict.Add(key, value);
		}
		else {
			dict[key] += value;
		}
		return isNew;
	}

	/// <summary>
	/// Takes value off the count of key; a removal that would go below zero changes nothing and
	/// answers QUANTITY_MINUS.
	/// </summary>
	public static DataError RemoveValue<T>(this Dictionary<T, long> dict, T key, long value) {
		long newValue = Quantity(dict, key) - value;
		if (newValue < 0) {
			return DataError.QUANTITY_MINUS;
		}
		dict[key] = newValue;
		return DataError.NO_ERROR;
	}

	/// <summary>
	/// The count of key, 0 when it is not there (the dictionary is not changed).
	/// </summary>
	public static long Quantity<T>(this Dictionary<T, long> dict, T key) {
		long value;
		if (dict.TryGetValue(key, out value)) {
			return value;
		}
		return 0;
	}
}
