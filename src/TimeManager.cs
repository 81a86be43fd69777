/*
 * Base component that turns elapsed time into whole ticks of DeltaTime seconds. Start registers
 * the instance in a static list and restores its last tick time from PlayerPrefs. Each Update
 * after the first calls CheckTime, which reports the ticks to the OnTime overrides and moves the
 * last time forward by exactly those ticks. Resuming reloads the saved time and checks at once,
 * and destroying the component saves the time and flushes PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class TimeManager : MonoBehaviour
{

		protected DateTime m_LastTime;

		public static List<TimeManager> ListManager = new List<TimeManager> ();

		protected virtual void Awake ()
		{
				if (GameManager.Instance != null) {
						transform.parent = GameManager.Instance.transform;
						transform.localPosition = Vector3.zero;
						transform.localScale = Vector3.one;
				}
		}

		protected virtual void Start ()
		{
				ListManager.Add (this);
				GetLastTime ();
		}

		void OnDestroy ()
		{
				ListManager.Remove (this);

				SaveLastTime ();

				PlayerPrefs.Save ();
		}

		private string GetLastTimeKey ()
		{
				// Keyed by the runtime type name, so each subclass keeps its own saved time.
				return GetType ().ToString () + "_last_time";
		}

		private void GetLastTime ()
		{
				// With no saved value the current time is used, so the first run counts no elapsed
				// ticks.
				string time = PlayerPrefs.GetString (GetLastTimeKey (), TimeNow ().ToString (CultureInfo.InvariantCulture));
				m_LastTime = Convert.ToDateTime (time, CultureInfo.InvariantCulture);
		}

		public void SaveLastTime ()
		{
				PlayerPrefs.SetString (GetLastTimeKey (), m_LastTime.ToString (CultureInfo.InvariantCulture));
		}

		public void ResetToTimeNow ()
		{
				m_LastTime = TimeNow ();
		}

		private bool m_SkipedFirstUpdate;

		protected virtual void Update ()
		{
				// The first Update is skipped, and the private flag is never set back to false.
				if (!m_SkipedFirstUpdate) {
						m_SkipedFirstUpdate = true;
						return;
				}

				CheckTime ();
		}

		protected virtual void CheckTime ()
		{
				TimeSpan diff = TimeNow () - m_LastTime;

				float fDiff = (float)diff.TotalSeconds;

				if (fDiff >= DeltaTime ()) {
						// With DeltaTime 60 and 150 seconds elapsed, time is 2 and the last time
						// advances 120 seconds, leaving 30 seconds for the next check.
						int time = (int)(fDiff / DeltaTime ());

						DateTime last = m_LastTime;
						DateTime cur = m_LastTime + TimeSpan.FromSeconds (time * DeltaTime ());

						OnTime (last, cur);

						OnTime (time);

						m_LastTime = cur;
				}
		}

		protected virtual float DeltaTime ()
		{
				return 1.0f;
		}

		protected virtual void OnTime (DateTime last, DateTime cur)
		{
		}

		protected virtual void OnTime (int count)
		{
		}

		/// <summary>
		/// Uses the game's clock when GameManager exists, otherwise the device time.
		/// </summary>
		public static DateTime TimeNow ()
		{
				if (GameManager.Instance != null) {
						return GameManager.Instance.TimeNow ();
				}
				return DateTime.Now;
		}
		//ホームボタン対策
		protected virtual void OnApplicationPause (bool isPause)
		{
				// Resuming reloads from PlayerPrefs, so ticks are counted from the last saved time
				// rather than the value held in memory.
				if (!isPause) {
						GetLastTime ();
						CheckTime ();
				}
		}
		
}
