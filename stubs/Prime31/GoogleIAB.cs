// Stand-in for Prime31's Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo,
// Prime31.Utils) and the Prime31 namespaces the game imports. It answers unpaid: billing is supported, the inventory
// holds the SKUs asked and no purchases, and a purchase fails (purchaseFailedEvent), unless a test has called
// GoogleIAB.TestPayNextPurchase(): then the next purchase succeeds (purchaseSucceededEvent) and may be consumed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase {
	public string productId;
	public override string ToString() => "GooglePurchase " + productId;
}

public class GoogleSkuInfo {
	public string productId, title, price;
	public override string ToString() => "GoogleSkuInfo " + productId;
}

public static class GoogleIAB {
	static bool payNext;
	static readonly List<string> owned = new List<string>();

	/// <summary>For tests only: the next purchase is paid and succeeds.</summary>
	public static void TestPayNextPurchase() { payNext = true; }

	public static void init(string publicKey) { GoogleIABManager.billingSupportedEvent?.Invoke(); }

	public static void queryInventory(string[] skus) {
		var infos = new List<GoogleSkuInfo>();
		foreach (var s in skus) infos.Add(new GoogleSkuInfo { productId = s, title = s, price = "" });
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), infos);
	}

	public static void purchaseProduct(string sku) {
		if (!payNext) { GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid: no billing here"); return; }
		payNext = false;
		owned.Add(sku);
		GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku) {
		if (owned.Remove(sku)) GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned: " + sku);
	}
}

/// <summary>The billing events the game listens to (+= / -=).</summary>
public static class GoogleIABManager {
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

namespace Prime31 {
	public static class Utils {
		public static void logObject(object obj) {
			if (obj is System.Collections.IEnumerable list) foreach (var o in list) Debug.Log(o);
			else Debug.Log(obj);
		}
	}
}

// The game imports these namespaces and uses nothing from them.
namespace P31 { static class Imported { } }
namespace P31RestKit { static class Imported { } }
