using UnityEngine;

/// <summary>
/// NGUI's TweenPosition eased by the game's curves (UITweenerExtend.Method). It stays a
/// TweenPosition, so PageManager.StopTween finds and stops it when a drag takes over the page.
/// </summary>
public class TweenPositionExtend : TweenPosition {

	public new UITweenerExtend.Method method = UITweenerExtend.Method.Linear;

	protected override void OnUpdate(float factor, bool isFinished) {
		base.OnUpdate(UITweenerExtend.Curve(method, factor), isFinished);
	}

	/// <summary>
	/// Moves go's local position from where it is now to pos over duration seconds.
	/// </summary>
	public new static TweenPositionExtend Begin(GameObject go, float duration, Vector3 pos) {
		TweenPositionExtend comp = UITweener.Begin<TweenPositionExtend>(go, duration);
		comp.method = UITweenerExtend.Method.Linear;
		comp.from = comp.value;
		comp.to = pos;
		comp.EndIfNoTime();
		return comp;
	}
}
