// Stand-in for Prime31's GoogleIABManager (no Google Play here): the billing events, raised by the GoogleIAB stand-in.
using System;
using System.Collections.Generic;

/// <summary>
/// Raises only billingSupportedEvent and queryInventorySucceededEvent; Prime31's manager also
/// raises its failure and purchase events.
/// </summary>
public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;

	internal static void RaiseBillingSupported()
	{
		if (billingSupportedEvent != null) {
			billingSupportedEvent();
		}
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> products)
	{
		if (queryInventorySucceededEvent != null) {
			queryInventorySucceededEvent(purchases, products);
		}
	}
}
