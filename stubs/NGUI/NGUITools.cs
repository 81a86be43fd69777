// Stand-in for the NGUI toolkit's NGUITools (NGUI not available here): the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	// Active in the hierarchy: itself and every parent.
	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}
}
