/*
 * Subscribes to every GoogleIABManager billing event while enabled and unsubscribes on disable.
 * Most events are only logged. Purchase success and failure, and consume results, are forwarded to
 * ShopDialog.Instance. A successful purchase is consumed right away. A failed consume re-queries
 * the inventory with BillingManager's SKU list before the dialog is told.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleIABEventListener : MonoBehaviour
{
	/// <summary>
	/// Set after the first inventory result, so only that first result can trigger the bulk consume
	/// below.
	/// </summary>
	bool isAwake = false;
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		// For the test. clear up endings items
		if(!isAwake && purchases.Count != 0)
		{
			// Gathers every owned product ID into one array, so two owned products give a
			// two-element array consumed in a single call.
			string[] existPurchases =  new string[purchases.Count];
	           for(int i=0; i<purchases.Count; i++)
	           {
	           		existPurchases[i] = purchases[i].productId; // ex. if Ending1 exist => purchases.Count 1 + existPurchases[0] = "ending1_sku"
	           }
	           
	           GoogleIAB.consumeProducts(existPurchases); // consume exist Purchases For the test
		}
		isAwake = true;
	}
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		ShopDialog.Instance.purchaseSuccessful(purchase);
		// The dialog is notified first; the product is then consumed so that it can be bought
		// again.
		GoogleIAB.consumeProduct(purchase.productId);
	}
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		ShopDialog.Instance.purchaseFailedEvent(error);
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		ShopDialog.Instance.consumePurchaseSucceededEvent( purchase );
	}
	void consumePurchaseFailedEvent( string error )
	{
		// Queries with the same SKU array that BillingManager uses.
		GoogleIAB.queryInventory(BillingManager.Instance.GetSkus());
		ShopDialog.Instance.consumePurchaseFailedEvent( error );
	}
}
