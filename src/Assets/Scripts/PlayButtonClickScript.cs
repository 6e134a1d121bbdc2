using UnityEngine;

public class PlayButtonClickScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// On the first launch the player starts at stage 1. Later launches resume at the highest
	/// stage.
	/// </summary>
	void OnClick() {
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
		
		if(StageManager.GetInstance().IsFirstLaunch()) {
			//show story
			UserManager.GetInstance().Stage = 1;
			// Clears the first-launch flag, so this branch runs only once.
			StageManager.GetInstance().DisableFirstLaunch();
			UIManager.GetInstance().ShowView(2);
		} else {
			UserManager.GetInstance().Stage = StageManager.HighestStage;
			UIManager.GetInstance().ShowView((int)EnumView.MAIN_VIEW);
		}
	}
}
