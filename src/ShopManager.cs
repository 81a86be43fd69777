using UnityEngine;
using System;

/// <summary>
/// Ticks the shop once a second: each interval goes to SelfShopLogic. A live one-second tick
/// announces the customers waiting for ready food; a longer interval (the game was closed or in
/// the background) is a catch-up that sells the ready food straight into the waiting gold.
/// </summary>
public class ShopManager : TimeManager {

	protected override void OnTime (DateTime last, DateTime cur) {
		SelfShopLogic.NextSeconds(last, cur);
	}
}
