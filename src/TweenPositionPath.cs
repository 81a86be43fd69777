using UnityEngine;

/// <summary>
/// Moves an object along a curved path over time. The path is a Catmull-Rom curve: the object runs
/// from path[1] to path[Length - 2] through the points between them, and the first and last points
/// only bend the curve's ends (MapSceneController.TakeMat leaves them at zero).
/// </summary>
public class TweenPositionPath : UITweenerExtend {

	public Vector3[] path;
	// True: the path is in the parent's space (localPosition); false: in the world.
	public bool isLocal = true;

	protected override void OnUpdateExtend(float factor, bool isFinished) {
		Vector3 pos = PointOnPath(path, factor);
		if (isLocal) {
			transform.localPosition = pos;
		} else {
			transform.position = pos;
		}
	}

	/// <summary>
	/// The point at t (0 to 1) along the curve; the sections between the inner points take equal
	/// shares of t.
	/// </summary>
	private static Vector3 PointOnPath(Vector3[] pts, float t) {
		int numSections = pts.Length - 3;
		int cur = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - cur;
		Vector3 a = pts[cur];
		Vector3 b = pts[cur + 1];
		Vector3 c = pts[cur + 2];
		Vector3 d = pts[cur + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}

	/// <summary>
	/// Starts go along path over duration seconds; when it arrives, receiver gets callWhenFinished
	/// with this tween.
	/// </summary>
	public static TweenPositionPath Begin(GameObject go, float duration, Vector3[] path, GameObject receiver, string callWhenFinished, Method method, bool isLocal) {
		TweenPositionPath comp = UITweener.Begin<TweenPositionPath>(go, duration);
		comp.path = path;
		comp.isLocal = isLocal;
		comp.method = method;
		comp.eventReceiver = receiver;
		comp.callWhenFinished = callWhenFinished;
		return comp;
	}
}
