/*
 * Buys five extra moves for 16 diamonds after the player runs out. It updates the moves display,
 * re-checks the view window and resumes play through GameEngine.
 */
using UnityEngine;

public class StageFailPlayOnButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnClick() {	
		// With fewer than 16 diamonds, the purchase prompt opens and nothing else happens, not
		// even the click sound.
		if(UserManager.GetInstance().Diamonds < 16) {
			MessageWindow.GetInstance().PurchaseDiamonds();			
			return;
		}
		
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
		
		MessageWindow.GetInstance().CloseOutMovesWindow();
		
		StageManager.GetInstance().StageMoves += 5;
		GameTopBannerView.GetInstance().UpdateMoves();
		UserManager.GetInstance().UseDiamonds(16);		
		
		GameEngine.GetInstance().CheckViewWindowMoving();		
		
		GameEngine.GetInstance().NotifyGamePlayOn();
	}
}
