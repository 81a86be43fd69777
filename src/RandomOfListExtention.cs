using System.Collections.Generic;

/// <summary>
/// Picks a random element of a list (a customer for a food, a fever customer of a country). The
/// class cannot carry the method's name (C# forbids a member named as its type).
/// </summary>
public static class RandomOfListExtention
{
	/// <summary>
	/// A random element, each equally likely; default(T) for an empty list.
	/// </summary>
	public static T RandomOfList<T>(this List<T> list) {
		if (list.Count == 0) {
			return default(T);
		}
		return list[UnityEngine.Random.Range(0, list.Count)];
	}
}
