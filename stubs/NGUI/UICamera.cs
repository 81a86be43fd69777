// Stand-in for the NGUI toolkit's UICamera (NGUI not available here): its touch state as plain values; the host delivers touches by SendMessage, not by ray.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// When a release still counts as a click.
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	// One touch (or the mouse).
	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	// The touch being handled; there is always one, since the host's touches arrive by message.
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	// No cameras or colliders to cast against here: nothing is hit.
	public static bool Raycast(Vector3 inPos, out RaycastHit hit)
	{
		hit = new RaycastHit();
		return false;
	}
}
