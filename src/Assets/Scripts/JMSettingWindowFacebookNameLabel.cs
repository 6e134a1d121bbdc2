/*
 * Shows the logged-in Facebook user id under a heading line, or Guest, refreshed every frame.
 */
using UnityEngine;

public class JMSettingWindowFacebookNameLabel : MonoBehaviour {
    UILabel _label;

	// Use this for initialization
	void Start () {
        _label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
    void Update() {
        if (Facebook.Unity.FB.IsLoggedIn) {
            _label.text = "Facebook ID: \n" + Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
        } else {
            _label.text = "Guest";
        }
    }
}
