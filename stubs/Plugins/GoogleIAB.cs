// Stand-in for the Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo); it answers unpaid.
using System;
using System.Collections.Generic;

// It answers UNPAID: a purchase fails, so nothing is owned and nothing is credited. Events are raised at once.
public static class GoogleIAB
{
	public static void init(string publicKey) { GoogleIABManager.OnBillingSupported(); }

	// The stand-in store sells no subscriptions.
	public static bool areSubscriptionsSupported() { return false; }

	// Nothing is ever owned.
	public static void queryInventory(string[] skus) { GoogleIABManager.OnQueryInventorySucceeded(new List<GooglePurchase>()); }

	public static void purchaseProduct(string sku) { GoogleIABManager.OnPurchaseFailed("Purchase not paid: " + sku); }

	public static void consumeProduct(string sku) { GoogleIABManager.OnConsumeFailed("Item not owned: " + sku); }

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus) consumeProduct(sku);
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	// Raised by GoogleIAB (an event can only be raised from its own class).
	internal static void OnBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void OnQueryInventorySucceeded(List<GooglePurchase> owned) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(owned, new List<GoogleSkuInfo>()); }
	internal static void OnPurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void OnConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public class GooglePurchase
{
	public string orderId;
	public string productId;
	public string purchaseToken;
	public string signature;
	public string originalJson;
}

public class GoogleSkuInfo
{
}
