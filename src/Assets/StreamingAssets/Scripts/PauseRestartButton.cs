/*
 * Restarts the current stage from the pause menu. With no lives left, it opens the life purchase
 * instead. Otherwise it spends a life, closes the pause window, and tears down the board. It then
 * reloads the user's stage data, refreshes the description and target displays, shows view 2 and
 * requests an interstitial ad.
 */
using UnityEngine;

public class PauseRestartButton : MonoBehaviour {
	

	private void OnClick()
	{
		if(LifeManager.GetInstance().CurrentLives <= 0)
		{
			MessageWindow.GetInstance().PurchaseLife();
			return;
		}
		
		LifeManager.GetInstance().UseLife();
		
		MessageWindow.GetInstance().ClosePauseWindow();
		MusicManager.GetInstance().PlayButtonClickSound();
		GameEngine.GetInstance().GameDestroy();
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		StageDescPanel.GetInstance().PanelPreload();
		StageTargetObj.GetInstance().UpdateTarget();
		UIManager.GetInstance().ShowView(2);
		
		AdBannerManager.GetInstance().ShowInterstitialAD();
	}
	
}
