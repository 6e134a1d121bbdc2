using UnityEngine;

public class StageFailCloseButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// The game is torn down before the failed window closes. View 1 is shown afterwards.
	/// </summary>
	void OnClick() {	
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
		
		GameEngine.GetInstance().GameDestroy();
		MessageWindow.GetInstance().StageFailedClose();
		
		UIManager.GetInstance().ShowView(1);
	}
}
