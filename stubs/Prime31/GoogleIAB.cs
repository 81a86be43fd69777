// Stand-in for Prime31's GoogleIAB billing plugin (no Google Play here): it answers unpaid; the products asked for are listed, nothing is owned, and a purchase fails.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	private static string m_OwnedForTest;

	public static void init(string publicKey)
	{
		GoogleIABManager.RaiseBillingSupported();
	}

	// Product i (0-based) of the query costs i + 1 dollars less a cent: $0.99, $1.99, ...
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
		for (int i = 0; i < skus.Length; i++) {
			GoogleSkuInfo info = new GoogleSkuInfo();
			info.productId = skus[i];
			info.price = "$" + i + ".99";
			products.Add(info);
			if (skus[i] == m_OwnedForTest) {
				GooglePurchase purchase = new GooglePurchase();
				purchase.productId = skus[i];
				purchases.Add(purchase);
			}
		}
		m_OwnedForTest = null;
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, products);
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("billing: purchase of " + sku + " failed: no payment is available here");
	}

	// Nothing is owned here, so there is nothing to use up.
	public static void consumeProduct(string sku)
	{
	}

	// For tests only: the next inventory query reports this product as owned (a purchase that was
	// paid but not yet granted).
	public static void SetOwnedPurchaseForTest(string productId)
	{
		m_OwnedForTest = productId;
	}
}
