/*
 * Handles the life refill button. When lives are below the maximum and the player has at least 10
 * diamonds, it spends 10 diamonds, refills lives and confirms. When diamonds are short, it closes
 * the refill window and opens the diamond shop instead.
 */
using UnityEngine;

public class JMPurchaseLifeRefillButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    void OnClick() {
        MusicManager.GetInstance().PlayButtonClickSound();

        // When lives are already at the maximum, only a notice is shown and no diamonds are spent.
        if (LifeManager.GetInstance().CurrentLives < LifeManager.GetInstance().MaxLives) {
            if (UserManager.GetInstance().Diamonds < 10) {
                MessageWindow.GetInstance().PurchaseLifeClose();
                MessageWindow.GetInstance().PurchaseDiamonds();
            } else {
                UserManager.GetInstance().UseDiamonds(10);

                LifeManager.GetInstance().RefillLives();
                MessageWindow.GetInstance().PurchaseLifeClose();
                MessageWindow.GetInstance().ShowWarning("Life refilled. Have fun!");
            }
        } else {
            //Your life is full.
            MessageWindow.GetInstance().ShowWarning("Your life is full.  You do not need to refill!");
        }
    }
}
