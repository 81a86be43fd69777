using UnityEngine;
using System;

/// <summary>
/// The clock of the map's tweet bubble: onChangeTweet is raised every TWEET_PERIOD seconds, and
/// the map shows a new tweet on one call and hides it on the next. The map resets the clock with
/// ResetToTimeNow when it opens and when the player taps the bubble away, so a full period
/// follows either.
/// </summary>
public class TweetManager : TimeManager {

	private const float TWEET_PERIOD = 10f;

	public delegate void OnChangeTweetDelegate();
	public OnChangeTweetDelegate onChangeTweet;

	private static TweetManager m_Instance;

	public static TweetManager Instance {
		get {
			return m_Instance;
		}
	}

	protected override void Awake () {
		base.Awake();
		m_Instance = this;
	}

	protected override float DeltaTime () {
		return TWEET_PERIOD;
	}

	/// <summary>
	/// One change however many periods have passed: after a long pause the bubble changes once.
	/// </summary>
	protected override void OnTime (int count) {
		if (onChangeTweet != null) {
			onChangeTweet();
		}
	}
}
