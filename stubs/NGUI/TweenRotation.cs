// Stand-in for the NGUI toolkit's TweenRotation (NGUI not available here): tweens a transform's local rotation (Euler angles).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	// Each Euler angle moves on its own, as NGUI does by default.
	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(from + (to - from) * factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.EndIfNoTime();
		return comp;
	}
}
