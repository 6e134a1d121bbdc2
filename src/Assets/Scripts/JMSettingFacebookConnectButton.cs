/*
 * Labels the button Invite or Connect from the Facebook login state, which is polled every frame.
 * Clicks go to the matching FacebookLeaderboardPannel handler.
 */
using UnityEngine;

public class JMSettingFacebookConnectButton : MonoBehaviour {
    public UILabel _buttonLabel;
    bool _connected;
    UISprite _sprite;

	// Use this for initialization
	void Start () {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
    }

    void Update() {
        // OnClick reads this cached flag, so a click acts on the state seen in the last Update.
        _connected = Facebook.Unity.FB.IsLoggedIn;
        if (_connected) {
            _buttonLabel.text = "Invite";
        } else {
            _buttonLabel.text = "Connect";
        }
    }
	
    void OnClick() {
        MusicManager.GetInstance().PlayButtonClickSound();

        if (_connected) {
            FacebookLeaderboardPannel.GetInstance().NotifyInviteRewardButtonClick();
        } else {
            FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
        }
    }
}
