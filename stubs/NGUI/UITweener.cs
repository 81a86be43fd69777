// Stand-in for the NGUI toolkit's UITweener (NGUI not available here): the base of the tweens; moves a value over its duration on the frame loop.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public float delay = 0f;
	public float duration = 1f;
	// Told by SendMessage(callWhenFinished, this tween) when the tween ends.
	public GameObject eventReceiver;
	public string callWhenFinished;

	protected float m_Factor = 0f;
	protected float m_DelayLeft = 0f;
	protected bool m_Started = false;

	protected virtual void Update()
	{
		float delta = Time.deltaTime;
		if (!m_Started)
		{
			m_Started = true;
			m_DelayLeft = delay;
		}
		if (m_DelayLeft > 0f)
		{
			m_DelayLeft -= delta;
			if (m_DelayLeft > 0f)
			{
				return;
			}
			// The part of this frame past the delay already counts.
			delta = -m_DelayLeft;
			m_DelayLeft = 0f;
		}

		m_Factor = (duration > 0f) ? m_Factor + delta / duration : 1f;
		if (m_Factor >= 1f)
		{
			m_Factor = 1f;
			Sample(1f, true);
			Finish();
		}
		else
		{
			Sample(m_Factor, false);
		}
	}

	// Tells the receiver, then stops.
	protected virtual void Finish()
	{
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		enabled = false;
	}

	// Applies the value at a factor (0 to 1) after the easing of 'method'.
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Ease(factor < 0f ? 0f : (factor > 1f ? 1f : factor)), isFinished);
	}

	// NGUI's curves: EaseIn starts slow, EaseOut ends slow, EaseInOut both.
	protected virtual float Ease(float val)
	{
		switch (method)
		{
			case Method.EaseIn:
				return 1f - (float)Math.Sin(0.5 * Math.PI * (1f - val));
			case Method.EaseOut:
				return (float)Math.Sin(0.5 * Math.PI * val);
			case Method.EaseInOut:
				return val - (float)(Math.Sin(val * 2.0 * Math.PI) / (2.0 * Math.PI));
			default:
				return val;
		}
	}

	// Sets the tweened value for an eased factor (0 = from, 1 = to).
	protected abstract void OnUpdate(float factor, bool isFinished);

	// Adds the tween to go or reuses the one there, and starts it again from the beginning.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.m_Started = false;
		comp.m_Factor = 0f;
		comp.duration = duration;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	// A tween with no time left takes its end value at once and stays off (no finish message).
	protected void EndIfNoTime()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}
}
