/*
 * Starts Google Play purchases of the diamond packs, the limited pack and ad removal through one
 * shared instance. The native entry points declared here are not called by the shown methods; each
 * Buy method goes to GoogleIAB. Results come back as GoogleIAB events, not as return values.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public class IAPConnection {

	[DllImport("__Internal")]
	private static extern bool CanPurchase();

	[DllImport("__Internal")]
	private static extern void BuyDiamondsPack1();
	
	[DllImport("__Internal")]
	private static extern void BuyDiamondsPack2();
	
	[DllImport("__Internal")]
	private static extern void BuyDiamondsPack3();
	
	[DllImport("__Internal")]
	private static extern void BuyDiamondsPack4();

	[DllImport("__Internal")]
	private static extern void BuyDiamondsPack5();
	
	[DllImport("__Internal")]
	private static extern void BuyDiamondsPack6();
	
	[DllImport("__Internal")]
	private static extern void BuyLimitPack();
	
	[DllImport("__Internal")]
	private static extern void BuyRemoveAdvertise();
	
	[DllImport("__Internal")]
	private static extern void RestorePurchase();


	private const int IAP_CONNECTION_TIME_OUT = 60;

	private bool _purchasing = false;

	private static IAPConnection _instance;

	private IAPConnection() {

	}

	/// <summary>
	/// Creates the instance on the first call and returns that same object after.
	/// </summary>
	public static IAPConnection GetInstance() {
		if (_instance == null) {
			_instance = new IAPConnection();
		}

		return _instance;
	}


	public string GetFURL() {
		return string.Empty;
		
	}
	
	public string GetFSourceApp() {
		return string.Empty;
	}
	
	public void ReadProductInfo() {

		
		
	}
	
	public bool NetworkActive() {
		return true;
	}
	
	/// <summary>
	/// Consumes the SKU before buying it. A consumable Google Play product that is still owned
	/// cannot be bought again, so consuming any unit left from an earlier purchase makes the repeat
	/// purchase possible.
	/// </summary>
	public void BuyDiamondPackage1() {
		GoogleIAB.consumeProduct("toycrush_dpack1");
		GoogleIAB.purchaseProduct("toycrush_dpack1");
	}

	public void BuyDiamondPackage2() {
		GoogleIAB.consumeProduct("toycrush_dpack2");
		GoogleIAB.purchaseProduct("toycrush_dpack2");
	}

	public void BuyDiamondPackage3() {
		GoogleIAB.consumeProduct("toycrush_dpack3");
		GoogleIAB.purchaseProduct("toycrush_dpack3");
	}

	public void BuyDiamondPackage4() {
		GoogleIAB.consumeProduct("toycrush_dpack4");
		GoogleIAB.purchaseProduct("toycrush_dpack4");
	}

	public void BuyDiamondPackage5() {
		GoogleIAB.consumeProduct("toycrush_dpack5");
		GoogleIAB.purchaseProduct("toycrush_dpack5");
	}

	public void BuyDiamondPackage6() {
		GoogleIAB.consumeProduct("toycrush_dpack6");
		GoogleIAB.purchaseProduct("toycrush_dpack6");
	}

	public void BuyLimitPackage() {
		GoogleIAB.consumeProduct("toycrush_dpackl");
		GoogleIAB.purchaseProduct("toycrush_dpackl");
	}

	/// <summary>
	/// Ad removal goes through the same consume-then-purchase steps as the diamond packs.
	/// </summary>
	public void BuyRemoveAds() {
		GoogleIAB.consumeProduct("ads");
		GoogleIAB.purchaseProduct("ads");
	}

	public void RestorePurchaseEx() {

	}

	/// <summary>
	/// Only stores the flag that callers set and read. No shown method changes it.
	/// </summary>
	public bool Purchasing {
		get {
			return _purchasing;
		}
		set {
			_purchasing = value;
		}
	}
}
