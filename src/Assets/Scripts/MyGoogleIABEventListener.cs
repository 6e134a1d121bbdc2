/*
 * Reacts to the GoogleIAB billing events for the game's store. When billing is supported, it asks
 * for inventory details of the seven pack SKUs and logs what comes back. A successful purchase is
 * mapped to a pack name for GameEngine.PurchaseCorns, and the product is then consumed. A failed
 * purchase reports "FAIL" to the same method. The other handlers only log.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyGoogleIABEventListener : MonoBehaviour
{
	/// <summary>
	/// The events are static on GoogleIABManager. Subscribing in OnEnable and removing in OnDisable
	/// means a disabled or destroyed listener is no longer called.
	/// </summary>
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
		Debug.Log( GetType().ToString() + "billingSupportedEvent");
		string[] skus = { "toycrush_dpack1", "toycrush_dpack2", "toycrush_dpack3", "toycrush_dpack4", "toycrush_dpack5",
			"toycrush_dpack6", "toycrush_dpackl" };
		// Inventory results arrive later through queryInventorySucceededEvent or
		// queryInventoryFailedEvent.
		GoogleIAB.queryInventory( skus );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( GetType().ToString() + "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( GetType().ToString() + string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Logs id, title and price for each SKU returned; nothing is stored.
		for( int i = 0; i < skus.Count; i++ )
		{
			Debug.Log( GetType().ToString() + " sku[" + i + "].productId=" + skus[i].productId );
			Debug.Log( GetType().ToString() + " sku[" + i + "].title=" + skus[i].title );
			Debug.Log( GetType().ToString() + " sku[" + i + "].price=" + skus[i].price );
		}
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( GetType().ToString() + "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		// Logs the purchase data and signature only; no check is made on them here.
		Debug.Log( GetType().ToString() + "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( GetType().ToString() + "purchaseSucceededEvent: " + purchase );
		
		// The checks are separate ifs. Each productId matches at most one, and a productId that
		// matches none credits nothing.
		if (purchase.productId.Equals("toycrush_dpack1")) {
			GameEngine.GetInstance().PurchaseCorns("dPack1");
			// The engine is credited before the consume call. A consume failure is only logged by
			// consumePurchaseFailedEvent and does not undo the credit.
			GoogleIAB.consumeProduct("toycrush_dpack1");
		}
		if (purchase.productId.Equals("toycrush_dpack2")) {
			GameEngine.GetInstance().PurchaseCorns("dPack2");
			GoogleIAB.consumeProduct("toycrush_dpack2");
		}
		if (purchase.productId.Equals("toycrush_dpack3")) {
			GameEngine.GetInstance().PurchaseCorns("dPack3");
			GoogleIAB.consumeProduct("toycrush_dpack3");
		}
		if (purchase.productId.Equals("toycrush_dpack4")) {
			GameEngine.GetInstance().PurchaseCorns("dPack4");
			GoogleIAB.consumeProduct("toycrush_dpack4");
		}
		if (purchase.productId.Equals("toycrush_dpack5")) {
			GameEngine.GetInstance().PurchaseCorns("dPack5");
			GoogleIAB.consumeProduct("toycrush_dpack5");
		}
		if (purchase.productId.Equals("toycrush_dpack6")) {
			GameEngine.GetInstance().PurchaseCorns("dPack6");
			GoogleIAB.consumeProduct("toycrush_dpack6");
		}
		if (purchase.productId.Equals("toycrush_dpackl")) {
			// The SKU ending in "l" maps to the "LPack" name, not to a numbered dPack.
			GameEngine.GetInstance().PurchaseCorns("LPack");
			GoogleIAB.consumeProduct("toycrush_dpackl");
		}
	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( GetType().ToString() + "purchaseFailedEvent: " + error );
		// Every purchase failure, whatever its error text, reports the same "FAIL" name to the
		// engine.
		GameEngine.GetInstance().PurchaseCorns("FAIL");
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( GetType().ToString() + "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( GetType().ToString() + "consumePurchaseFailedEvent: " + error );
	}
}
