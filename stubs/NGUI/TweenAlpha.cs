// Stand-in for the NGUI toolkit's TweenAlpha (NGUI not available here): tweens the alpha of a widget, or else of a panel.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private UIWidget m_Widget;
	private UIPanel m_Panel;

	public float value
	{
		get
		{
			Cache();
			if (m_Widget != null)
			{
				return m_Widget.alpha;
			}
			return (m_Panel != null) ? m_Panel.alpha : 1f;
		}
		set
		{
			Cache();
			if (m_Widget != null)
			{
				m_Widget.alpha = value;
			}
			else if (m_Panel != null)
			{
				m_Panel.alpha = value;
			}
		}
	}

	// The widget is looked for first; only an object without one fades its panel.
	private void Cache()
	{
		if (m_Widget == null && m_Panel == null)
		{
			m_Widget = GetComponent<UIWidget>();
			if (m_Widget == null)
			{
				m_Panel = GetComponent<UIPanel>();
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.EndIfNoTime();
		return comp;
	}
}
