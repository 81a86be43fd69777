using UnityEngine;
using System;

/// <summary>
/// Ticks the customer orders once a second. Every second the special order's countdown runs
/// (its RemainTime is in seconds and its popup shows each update) and the slots of finished or
/// given-up orders are freed once their delay has passed; a new order comes in every
/// DEFAULT_ORDER_DELAY seconds, into the lowest free slot.
/// </summary>
public class OrderManager : TimeManager {

	// Seconds counted towards the next new order. Not saved: after a restart the catch-up interval
	// brings the orders of the time away.
	private int m_OrderSeconds;

	/// <summary>
	/// Runs before OnTime(count), so a slot freed here can take a new order in the same tick.
	/// </summary>
	protected override void OnTime (DateTime last, DateTime cur) {
		SelfOrderLogic.NextOrderRemain(cur);
	}

	protected override void OnTime (int count) {
		SelfOrderLogic.NextSpecial(count);

		m_OrderSeconds += count;
		if (m_OrderSeconds >= Default.DEFAULT_ORDER_DELAY) {
			SelfOrderLogic.NextOrder(m_OrderSeconds / Default.DEFAULT_ORDER_DELAY);
			m_OrderSeconds %= Default.DEFAULT_ORDER_DELAY;
		}
	}
}
