/*
 * Drives a six-offer coin shop window. Item clicks keep one entry of itemScripts highlighted, and
 * buy clicks trade diamonds for coins through UserManager, then close the window through
 * MessageWindow. Both handlers take a 1-based offer number, so offer n corresponds to
 * itemScripts[n - 1]. If the player's diamond balance can't cover a buy, this window closes and
 * the diamond purchase window opens in its place. Numbers outside 1 to 6 match no case in either
 * switch and change nothing.
 */
using UnityEngine;

public class JMPurchaseCoinsWindow : MonoBehaviour {
    /// <summary>
    /// Expects at least six entries wired in the inspector, in offer order, so index 0 is offer 1.
    /// With fewer entries, UnselectAllItems throws IndexOutOfRangeException on any valid click.
    /// </summary>
    public JMPurchaseCItemScript[] itemScripts;

    /// <summary>
    /// Holds the 1-based number of the highlighted offer, or 0 after UnselectAllItems clears it.
    /// </summary>
    int selectedIndex;

    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Each case first clears every highlight, then selects only the clicked entry, so at most one
    /// item shows as selected. For example, i = 3 selects itemScripts[2] and stores 3.
    /// </summary>
    public void NotifyItemClicked(int i) {
        switch (i) {
            case 1:
                UnselectAllItems();
                itemScripts[0].Select();
                selectedIndex = 1;
                break;
            case 2:
                UnselectAllItems();
                itemScripts[1].Select();
                selectedIndex = 2;
                break;
            case 3:
                UnselectAllItems();
                itemScripts[2].Select();
                selectedIndex = 3;
                break;
            case 4:
                UnselectAllItems();
                itemScripts[3].Select();
                selectedIndex = 4;
                break;
            case 5:
                UnselectAllItems();
                itemScripts[4].Select();
                selectedIndex = 5;
                break;
            case 6:
                UnselectAllItems();
                itemScripts[5].Select();
                selectedIndex = 6;
                break;
        }
    }

    /// <summary>
    /// Unselects the first six entries by fixed index and resets selectedIndex to 0. Every
    /// NotifyItemClicked case runs this reset before it selects.
    /// </summary>
    void UnselectAllItems() {
        itemScripts[0].UnSelect();
        itemScripts[1].UnSelect();
        itemScripts[2].UnSelect();
        itemScripts[3].UnSelect();
        itemScripts[4].UnSelect();
        itemScripts[5].UnSelect();
        selectedIndex = 0;
    }

    /// <summary>
    /// Each offer checks the diamond balance against its price before charging. It adds the coins
    /// before deducting the diamonds, then closes the window and shows a confirmation. Larger
    /// offers give more coins per diamond: offer 6 gives 500 for 10 (50 each), offer 3 gives 5750
    /// for 100 (57.5 each), and offer 1 gives 31250 for 500 (62.5 each).
    /// </summary>
    public void NotifyBuyButtonClicked(int clickIndex) {
        switch (clickIndex) {
            case 1:
                // A balance exactly equal to the price passes, because only a strictly smaller
                // balance is rejected. A player with 500 diamonds can buy this offer and is left
                // with 0.
                if (UserManager.GetInstance().Diamonds < 500) {
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().PurchaseDiamonds();
                } else {
                    UserManager.GetInstance().AddCorns(31250);
                    UserManager.GetInstance().UseDiamonds(500);
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().ShowWarning("Buy coins succeed. Have fun!!");
                }
                break;
            case 2:
                if (UserManager.GetInstance().Diamonds < 300) {
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().PurchaseDiamonds();
                } else {
                    UserManager.GetInstance().AddCorns(18000);
                    UserManager.GetInstance().UseDiamonds(300);
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().ShowWarning("Buy coins succeed. Have fun!!");
                }
                break;
            case 3:
                if (UserManager.GetInstance().Diamonds < 100) {
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().PurchaseDiamonds();
                } else {
                    UserManager.GetInstance().AddCorns(5750);
                    UserManager.GetInstance().UseDiamonds(100);
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().ShowWarning("Buy coins succeed. Have fun!!");
                }
                break;
            case 4:
                if (UserManager.GetInstance().Diamonds < 50) {
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().PurchaseDiamonds();
                } else {
                    UserManager.GetInstance().AddCorns(2750);
                    UserManager.GetInstance().UseDiamonds(50);
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().ShowWarning("Buy coins succeed. Have fun!!");
                }
                break;
            case 5:
                if (UserManager.GetInstance().Diamonds < 20) {
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().PurchaseDiamonds();
                } else {
                    UserManager.GetInstance().AddCorns(1050);
                    UserManager.GetInstance().UseDiamonds(20);
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().ShowWarning("Buy coins succeed. Have fun!!");
                }
                break;
            case 6:
                if (UserManager.GetInstance().Diamonds < 10) {
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().PurchaseDiamonds();
                } else {
                    UserManager.GetInstance().AddCorns(500);
                    UserManager.GetInstance().UseDiamonds(10);
                    MessageWindow.GetInstance().PurchaseCoinsClose();
                    MessageWindow.GetInstance().ShowWarning("Buy coins succeed. Have fun!!");
                }
                break;
        }
    }
}
