// Stand-in for the Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo); it answers unpaid, only GoogleIAB.SetPaidForTest(true) from a test makes it paid.
using System;
using System.Collections.Generic;

// It answers UNPAID: purchaseProduct raises purchaseFailedEvent and nothing is credited. The one way to a
// paid answer is a test's own call to SetPaidForTest(true); then purchaseProduct raises
// purchaseSucceededEvent with a purchase of that sku, owned until consumed. Events are raised at once.
public static class GoogleIAB
{
	static bool s_paidForTest;
	static int s_orders;
	static List<GooglePurchase> s_owned = new List<GooglePurchase>();

	// For tests only: whether the store treats a purchase as paid.
	public static void SetPaidForTest(bool paid) { s_paidForTest = paid; }

	public static void init(string publicKey) { GoogleIABManager.OnBillingSupported(); }

	// The stand-in store sells no subscriptions.
	public static bool areSubscriptionsSupported() { return false; }

	// Answers with the purchases of these skus that are owned (bought and not yet consumed).
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> owned = s_owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0);
		GoogleIABManager.OnQueryInventorySucceeded(owned);
	}

	public static void purchaseProduct(string sku)
	{
		if (!s_paidForTest)
		{
			GoogleIABManager.OnPurchaseFailed("Purchase not paid: " + sku);
			return;
		}
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		purchase.orderId = "test-order-" + (++s_orders);
		purchase.purchaseToken = "test-token-" + s_orders;
		purchase.signature = string.Empty;
		purchase.originalJson = string.Empty;
		s_owned.Add(purchase);
		GoogleIABManager.OnPurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = s_owned.Find(p => p.productId == sku);
		if (purchase == null)
		{
			GoogleIABManager.OnConsumeFailed("Item not owned: " + sku);
			return;
		}
		s_owned.Remove(purchase);
		GoogleIABManager.OnConsumeSucceeded(purchase);
	}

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
	internal static void OnPurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void OnPurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void OnConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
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
