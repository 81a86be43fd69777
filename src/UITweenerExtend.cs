using UnityEngine;

/// <summary>
/// NGUI's UITweener with the game's own easing curves (the quadratic ones). The timing, the end
/// and the finish message (callWhenFinished on eventReceiver, with this tween) are NGUI's; NGUI's
/// own method stays Linear, so the factor reaches OnUpdate as it is and is eased here by the
/// game's method.
/// </summary>
public abstract class UITweenerExtend : UITweener {

	public new enum Method {
		Linear,
		EaseOutQuad,
		// Fast, slow in the middle, fast again: the first half eases out, the second eases in.
		EaseOutInQuad,
	}

	public new Method method = Method.Linear;

	protected override void OnUpdate(float factor, bool isFinished) {
		OnUpdateExtend(Curve(method, factor), isFinished);
	}

	/// <summary>
	/// Sets the tweened value for an eased factor (0 = start, 1 = end).
	/// </summary>
	protected abstract void OnUpdateExtend(float factor, bool isFinished);

	/// <summary>
	/// The eased factor for a linear one; both run from 0 to 1.
	/// </summary>
	public static float Curve(Method method, float val) {
		switch (method) {
			case Method.EaseOutQuad:
				return EaseOutQuad(val);
			case Method.EaseOutInQuad:
				if (val < 0.5f) {
					return EaseOutQuad(val * 2f) * 0.5f;
				}
				return EaseInQuad(val * 2f - 1f) * 0.5f + 0.5f;
			default:
				return val;
		}
	}

	private static float EaseInQuad(float val) {
		return val * val;
	}

	private static float EaseOutQuad(float val) {
		return val * (2f - val);
	}
}
