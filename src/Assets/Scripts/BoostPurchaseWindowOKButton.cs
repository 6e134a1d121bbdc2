/*
 * Handles the confirm click in the boost purchase window: it closes the window and plays the click
 * sound, then charges diamonds for the boost chosen by MessageWindow.BackBoostIndex and grants it
 * through GameBottomBannerView. Boosts 1 and 5 cost 15 diamonds, boosts 2 and 4 cost 24, and boost
 * 3 costs 36.
 */
using UnityEngine;

public class BoostPurchaseWindowOKButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {		
		MessageWindow.GetInstance().CloseBoostPurchaseWindow();
		
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// If the balance is below the price, the purchase-diamonds prompt opens and nothing is
		// charged or granted. An index outside 1 to 5 matches no case, so the click only closes
		// the window and plays the sound.
		switch(MessageWindow.GetInstance().BackBoostIndex) {
		case 1:
			if(UserManager.GetInstance().Diamonds < 15) {
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().UseDiamonds(15);
			GameBottomBannerView.GetInstance().AddBoostByNumber(1, 3, this.gameObject);
			break;
		case 2:
			if(UserManager.GetInstance().Diamonds < 24) {
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().UseDiamonds(24);
			GameBottomBannerView.GetInstance().AddBoostByNumber(2, 3, this.gameObject);
			break;
		case 3:
			if(UserManager.GetInstance().Diamonds < 36) {
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().UseDiamonds(36);
			GameBottomBannerView.GetInstance().AddBoostByNumber(3, 3, this.gameObject);
			break;
		case 4:
			if(UserManager.GetInstance().Diamonds < 24) {
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().UseDiamonds(24);
			GameBottomBannerView.GetInstance().AddBoostByNumber(4, 3, this.gameObject);
			break;
		case 5:
			if(UserManager.GetInstance().Diamonds < 15) {
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().UseDiamonds(15);
			GameBottomBannerView.GetInstance().AddBoostByNumber(5, 3, this.gameObject);
			break;
		}
	}
}
