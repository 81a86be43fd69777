/*
 * Shows a countdown on a label. Set records the total and a start time from GameManager's clock,
 * then each frame Update derives the remaining seconds and redraws the label through the
 * overridable SetText.
 */
using UnityEngine;
using System;

public class AutoCountDown : MonoBehaviour 
{
	[SerializeField] protected UILabel m_Label;

	protected int m_Time = 0;
	protected int m_TimeTotal = 0;
	protected DateTime m_StartTime;

	#region Unity Methods
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	#endregion

	#region API
	public void Set( int time )
	{
		StopAllCoroutines();
		m_TimeTotal = time;
		m_Time = time;
		m_StartTime = GameManager.Instance.TimeNow();
		SetText();
	}
	#endregion

	private void Update()
	{
		if( m_Time <= 0 )
			return;

		TimeSpan elapsedFromStart = GameManager.Instance.TimeNow() - m_StartTime;
		// The remaining time is recomputed from the start time rather than decremented, so frame
		// timing cannot make it drift: with a total of 90 and 30.7 s elapsed, it is 90 - 30 = 60.
		m_Time = m_TimeTotal - (int)elapsedFromStart.TotalSeconds;
		SetText();
	}

	protected virtual void SetText()
	{
		SSTimeTool.SetTimeLabelMinuteSecond(
			m_Label,
			m_Time,
			Global.SecondChar,
			Global.AfterText
			);
	}
}
