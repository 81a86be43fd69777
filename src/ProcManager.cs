using UnityEngine;
using System;

/// <summary>
/// Ticks the kitchen once a second: each interval goes to SelfProcLogic, which cooks the queued
/// recipes. SelfProcLogic resets the clock when a queue goes from empty to one, so idle time is
/// not charged to the new recipe.
/// </summary>
public class ProcManager : TimeManager {

	private static ProcManager m_Instance;

	public static ProcManager Instance {
		get {
			return m_Instance;
		}
	}

	protected override void Awake () {
		base.Awake();
		m_Instance = this;
	}

	protected override void OnTime (DateTime last, DateTime cur) {
		SelfProcLogic.NextSeconds(last, cur);
	}
}
