/*
 * Leaves the failed stage: closes the failure window, destroys the game and opens the main view
 * with its stage view. It then reports the failed level to Umeng as "Level N".
 */
using UnityEngine;

public class StageFailReplayButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	void OnClick() {
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
		
		MessageWindow.GetInstance().StageFailedClose();
		
		GameEngine.GetInstance().GameDestroy();		
		UIManager.GetInstance().ShowView((int)EnumView.MAIN_VIEW);
		
		MainView.GetInstance().ShowStageView();
		
		Umeng.GA.FailLevel("Level " + UserManager.GetInstance().Stage);
	}
}
