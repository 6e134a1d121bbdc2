using UnityEngine;

public class ReviewWindowNeverButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Closes the window and marks the review as rewarded without granting diamonds.
	/// </summary>
	void OnClick() {		
		MessageWindow.GetInstance().CloseReviewWindow();
		
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
		
		UserRewardManager.GetInstance().ReviewRewarded = true;
	}
}
