using UnityEngine;
using System;

/// <summary>
/// Ticks the map once a second: each interval goes to SelfMapLogic, which fills the bag with the
/// materials found in it. SelfMapLogic.StartCollect resets the clock so that a new round is not
/// charged for the time before it.
/// </summary>
public class MapManager : TimeManager {

	private static MapManager m_Instance;

	public static MapManager Instance {
		get {
			return m_Instance;
		}
	}

	protected override void Awake () {
		base.Awake();
		m_Instance = this;
	}

	protected override void OnTime (DateTime last, DateTime cur) {
		SelfMapLogic.NextSeconds(last, cur);
	}
}
