/*
 * Each frame, sets the sprite to the invite look when logged in to Facebook and to the reward look
 * otherwise. A click starts login through the leaderboard panel when logged out, or requests the
 * invite reward when logged in.
 */
using UnityEngine;

public class JMFacebookInviteButton : MonoBehaviour
{
	private void Start()
	{
		this._sprite = (UISprite)base.GetComponent(typeof(UISprite));
	}

	private void Update()
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			this._sprite.alpha = 1f;
			this._sprite.spriteName = "FacebookConnectInviteButton";
		}
		else
		{
			this._sprite.alpha = 1f;
			this._sprite.spriteName = "FacebookConnectRewardButton";
		}
	}

	private void OnClick()
	{
		// The login path plays no click sound.
		if (!Facebook.Unity.FB.IsLoggedIn)
		{
			FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
		}
		else
		{
			MusicManager.GetInstance().PlayButtonClickSound();
			FacebookLeaderboardPannel.GetInstance().NotifyInviteRewardButtonClick();
		}
	}

	private UISprite _sprite;
}
