/*
 * Runs the diamond shop window. Item clicks keep one of six entries highlighted, and buy clicks
 * hand the chosen package to IAPConnection unless an earlier purchase is still in progress. Both
 * handlers take numbers 2 to 7, so item n maps to itemScripts[n - 2]. Any other number does
 * nothing.
 */
using UnityEngine;

public class JMPurchaseWindow : MonoBehaviour {
    /// <summary>
    /// Needs at least six entries, because UnselectAllItems indexes 0 to 5 directly.
    /// </summary>
    public JMPurchaseCoinsItemScript[] itemScripts;

    int selectedIndex;

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Clears all highlights before selecting one. For example, i = 4 selects itemScripts[2] and
    /// stores 4.
    /// </summary>
    public void NotifyItemClicked(int i) {
        switch (i) {
            case 2:
                UnselectAllItems();
                itemScripts[0].Select();
                selectedIndex = 2;
                break;
            case 3:
                UnselectAllItems();
                itemScripts[1].Select();
                selectedIndex = 3;
                break;
            case 4:
                UnselectAllItems();
                itemScripts[2].Select();
                selectedIndex = 4;
                break;
            case 5:
                UnselectAllItems();
                itemScripts[3].Select();
                selectedIndex = 5;
                break;
            case 6:
                UnselectAllItems();
                itemScripts[4].Select();
                selectedIndex = 6;
                break;
            case 7:
                UnselectAllItems();
                itemScripts[5].Select();
                selectedIndex = 7;
                break;
        }
    }

    void UnselectAllItems() {
        itemScripts[0].UnSelect();
        itemScripts[1].UnSelect();
        itemScripts[2].UnSelect();
        itemScripts[3].UnSelect();
        itemScripts[4].UnSelect();
        itemScripts[5].UnSelect();
        selectedIndex = 0;
    }


    public void NotifyBuyButtonClicked(int clickIndex) {
        // While the Purchasing flag is set, a second store request is blocked and a wait notice is
        // shown instead.
        if (IAPConnection.GetInstance().Purchasing) {
            MessageWindow.GetInstance().ShowWarning("Processing the last purchase request. Please wait.");
            return;
        }
        

        // Package numbers run opposite to click numbers: click 2 buys package 6, and click 7 buys
        // package 1.
        switch (clickIndex) {
            case 2:
                IAPConnection.GetInstance().BuyDiamondPackage6();
                break;
            case 3:
                IAPConnection.GetInstance().BuyDiamondPackage5();
                break;
            case 4:
                IAPConnection.GetInstance().BuyDiamondPackage4();
                break;
            case 5:
                IAPConnection.GetInstance().BuyDiamondPackage3();
                break;
            case 6:
                IAPConnection.GetInstance().BuyDiamondPackage2();
                break;
            case 7:
                IAPConnection.GetInstance().BuyDiamondPackage1();
                break;
        }
    }
}
