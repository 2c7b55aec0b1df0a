// Stand-in for the Google Play billing plug-in (GoogleIAB), which can't be had here. There is no store:
// billing is supported, the inventory holds only what a test itself makes owned (Own), and a purchase
// always fails, unpaid.
using System;
using System.Collections.Generic;

public class GooglePurchase {
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }
	public string productId;
	public GooglePurchaseState purchaseState;
	public override string ToString() { return productId + " " + purchaseState; }
}

public class GoogleSkuInfo {
	public string productId;
}

public static class GoogleIABManager {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void Inventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
	internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
}

public static class GoogleIAB {
	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }

	public static void queryInventory(string[] skus) {
		List<GoogleSkuInfo> info = new List<GoogleSkuInfo>();
		foreach (string sku in skus) info.Add(new GoogleSkuInfo { productId = sku });
		GoogleIABManager.Inventory(new List<GooglePurchase>(owned), info);
	}

	public static void purchaseProduct(string sku) { GoogleIABManager.PurchaseFailed("Unpaid: the billing stand-in sells nothing", 1); }

	public static void consumeProduct(string sku) { owned.RemoveAll(p => p.productId == sku); }

	// For tests only: makes the product owned and answers as a paid purchase would.
	public static void Own(string sku) {
		GooglePurchase purchase = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
		owned.Add(purchase);
		GoogleIABManager.PurchaseSucceeded(purchase);
	}
}
