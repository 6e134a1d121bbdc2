using UnityEngine;

/// <summary>
/// class for facebook connect button in splash window.
/// </summary>
public class PlayAsFacebookButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Players already logged in go to the main view. Otherwise the login request goes to the
	/// leaderboard panel.
	/// </summary>
	void OnClick() {
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
		
		if(Facebook.Unity.FB.IsLoggedIn) {
			UIManager.GetInstance().ShowView((int)EnumView.MAIN_VIEW);
		} else {
			FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
		}
	}
}
