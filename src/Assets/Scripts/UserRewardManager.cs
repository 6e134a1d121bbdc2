/*
 * Keeps one-time reward flags in PlayerPrefs so they survive restarts. ReviewRewarded and
 * FacebookLoginRewarded each store 1 or 0 under their own key and save on every write. Start also
 * writes a fixed app version string and registers the singleton.
 */
using UnityEngine;

/// <summary>
/// Class for rewarding user: like facebook like, login.
/// </summary>
public class UserRewardManager : MonoBehaviour {
	private static UserRewardManager _instance;

	private const string FACEBOOK_LOGIN_REWARD_RECORD = "FacebookLoginRewardRecord";
	private const string REVIEW_REWARD_RECORD = "ReviewRewardRecord";
	private const string APP_VERTION_RECORD = "AppVersionRecord";
	
	// Use this for initialization
	void Start () {
		//only for app version record 1.0.0
		PlayerPrefs.SetString(APP_VERTION_RECORD, "1.0.0");
		PlayerPrefs.Save();
		
		_instance = this;
	}
	
	public bool ReviewRewarded {
		get {
			// Only a stored 1 reads as true. A missing key defaults to 0, so a fresh install reads
			// false.
			int reviewRewarded = PlayerPrefs.GetInt(REVIEW_REWARD_RECORD, 0);
			return reviewRewarded == 1 ? true : false;
		}
		set {		
			PlayerPrefs.SetInt(REVIEW_REWARD_RECORD, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
	
	public bool FacebookLoginRewarded {
		get {
			int facebookLoginrewarded = PlayerPrefs.GetInt(FACEBOOK_LOGIN_REWARD_RECORD, 0);
			return facebookLoginrewarded == 1 ? true : false;
		}
		set {
			PlayerPrefs.SetInt(FACEBOOK_LOGIN_REWARD_RECORD, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
	
	public static UserRewardManager GetInstance()
	{
		return _instance;
	}
}
