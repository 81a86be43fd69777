using System.Collections.Generic;

/// <summary>
/// Weighted random draws for the master tables' "rare" lists.
/// </summary>
public class SSMath
{
	/// <summary>
	/// An index of rares drawn with chance weight/total (weights are whole numbers, e.g. 70, 20,
	/// 10); -1 when nothing can be drawn (an empty list or no positive weight).
	/// </summary>
	public static int RandomWithRare(List<int> rares) {
		return RandomWithRare(rares, -1);
	}

	/// <summary>
	/// The same draw with the index exceptIndex left out, as if its weight were 0: SelfMapLogic
	/// leaves out the gem prize (index 0) once a level's gem limit is reached.
	/// </summary>
	public static int RandomWithRare(List<int> rares, int exceptIndex) {
		int total = 0;
		for (int i = 0; i < rares.Count; i++) {
			if (i != exceptIndex && rares[i] > 0) {
				total += rares[i];
			}
		}
		if (total <= 0) {
			return -1;
		}

		// a point in [0, total), then the index whose share holds it
		int point = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < rares.Count; i++) {
			if (i == exceptIndex || rares[i] <= 0) {
				continue;
			}
			if (point < rares[i]) {
				return i;
			}
			point -= rares[i];
		}
		return -1;
	}
}
