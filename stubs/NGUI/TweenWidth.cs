// Stand-in for the NGUI toolkit's TweenWidth (NGUI not available here): tweens a widget's width.
using UnityEngine;

/// <summary>
/// Lacks NGUI's option to reposition the parent UITable after each width change.
/// </summary>
public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;

	private UIWidget m_Widget;

	private UIWidget cachedWidget
	{
		get
		{
			if (m_Widget == null)
			{
				m_Widget = GetComponent<UIWidget>();
			}
			return m_Widget;
		}
	}

	public int value
	{
		get { return cachedWidget.width; }
		set { cachedWidget.width = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
	}

	public static TweenWidth Begin(UIWidget widget, float duration, int width)
	{
		TweenWidth comp = UITweener.Begin<TweenWidth>(widget.gameObject, duration);
		comp.m_Widget = widget;
		comp.from = widget.width;
		comp.to = width;
		comp.EndIfNoTime();
		return comp;
	}
}
