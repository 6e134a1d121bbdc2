using UnityEngine;

public class GameOverPlayAgainButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		
		// Closes the message dialog first, then shows GAME_VIEW.
		MessageWindow.GetInstance().CloseDialog();
		
		UIManager.GetInstance ().ShowView ((int)UIManager.VIEW_TYPE.GAME_VIEW);
	}
}
