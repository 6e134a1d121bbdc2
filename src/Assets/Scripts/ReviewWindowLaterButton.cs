using UnityEngine;

public class ReviewWindowLaterButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only closes the window. The review reward flag is left untouched.
	/// </summary>
	void OnClick() {		
		MessageWindow.GetInstance().CloseReviewWindow();
		
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
	}
}
