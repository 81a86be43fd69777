// Stand-in for the NGUI toolkit's TweenColor (NGUI not available here): tweens a widget's color.
using UnityEngine;

/// <summary>
/// Tints only a UIWidget, unlike NGUI's TweenColor, which also tweens lights and materials.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	private UIWidget m_Widget;

	public Color value
	{
		get
		{
			Cache();
			return (m_Widget != null) ? m_Widget.color : Color.white;
		}
		set
		{
			Cache();
			if (m_Widget != null)
			{
				m_Widget.color = value;
			}
		}
	}

	private void Cache()
	{
		if (m_Widget == null)
		{
			m_Widget = GetComponent<UIWidget>();
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = new Color(
			from.r + (to.r - from.r) * factor,
			from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor,
			from.a + (to.a - from.a) * factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		comp.EndIfNoTime();
		return comp;
	}
}
