// Stand-in for the NGUI toolkit's SpringPosition (NGUI not available here): springs a transform's local position toward a target.
using System;
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	// Moves a share of the way each frame (more for a stronger spring) and stops once there.
	private void Update()
	{
		float share = 1f - (float)Math.Exp(-strength * Time.deltaTime);
		Vector3 pos = transform.localPosition;
		pos = pos + (target - pos) * share;
		Vector3 left = target - pos;
		if (left.x * left.x + left.y * left.y + left.z * left.z < 0.0001f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}
