using UnityEngine;

public class OutMoveWindowCloseButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Closing this window goes straight to the lose dialog.
	/// </summary>
	void OnClick() {		
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
		
		GameEngine.GetInstance().ShowLoseDialog();
	}
}
