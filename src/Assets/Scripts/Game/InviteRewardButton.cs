using UnityEngine;

// The invite button of the Facebook panel: greyed out while the invite countdown runs; a click invites when enabled.
public class InviteRewardButton : MonoBehaviour {
	
	private bool _enable;
	
	public void SetEnable(bool enable) {
		_enable = enable;
		UISprite sprite = GetComponent(typeof(UISprite)) as UISprite;
		sprite.color = enable ? new Color(1f, 1f, 1f, 1f) : new Color(0.4f, 0.4f, 0.4f, 1f);
	}
	
	void OnClick() {
		if (_enable) {
			FacebookLeaderboardPannel.GetInstance().NotifyInviteRewardButtonClick();
		}
	}
}
