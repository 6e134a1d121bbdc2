/*
 * Chooses, loads and shows the game's ads from four networks: a banner from Facebook Audience
 * Network or AdMob, and full-screen interstitials from Chartboost, Facebook, AdMob or Unity Ads.
 * Start reads saved settings from PlayerPrefs, caches the interstitials, requests one banner and
 * starts a coroutine that fetches remote settings and saves them back to PlayerPrefs.
 * ShowInterstitialAD goes through the networks in turn from interstitialNextType and shows the
 * first one with a loaded ad. It then refills the caches it needs. The static helpers read the
 * ad-disabled flag straight from PlayerPrefs, so they work before any instance exists.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using GoogleMobileAds.Api;


public class AdBannerManager : MonoBehaviour
{
	private const string MY_AD_LOG = "MyAdLog ";
	/// <summary>
	/// Set once in Start from PlayerPrefs. CheckCountry only saves the new remote value, so a
	/// change takes effect on the next launch.
	/// </summary>
	private bool facebookAdsAllowedFlag = false;
	private const string FACEBOOK_ADS_ALLOWED_RECORD = "FacebookAdsAllowedRecord";

	private const string INTERSTITIAL_CONFIG_RECORD = "InterstitialConfigRecordname";
	/// <summary>
	/// Holds an INTERSTITIAL_* value from 0 to 5, read from PlayerPrefs or from the server. The
	/// default 3 limits interstitials to Unity Ads.
	/// </summary>
	private int interstitialConfig = 3;		//  default is 3
	
	/// <summary>
	/// Config values as they are stored and sent by the server. They are a different scale from the
	/// INTERSTITIAL_TYPE_* slots below, and GetNextInterstitialType maps one onto the other.
	/// </summary>
	private const int INTERSTITIAL_ALL = 0;
	private const int INTERSTITIAL_CHARTBOOST = 1;
	private const int INTERSTITIAL_ADMOB = 2;
	private const int INTERSTITIAL_UNITYADS = 3;
	private const int INTERSTITIAL_NONE = 4;
	private const int INTERSTITIAL_FACEBOOK = 5;

	private AudienceNetwork.AdView adBannerView;
	private string facebookBannerId = "YOUR_FACEBOOK_BANNER_PLACEMENT_ID";
	private string facebookInterstitialId = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";
	private AudienceNetwork.InterstitialAd interstitialFacebookAd;
	private bool isFacebookInterstitialLoaded= false;

	private string admobBannerId = "YOUR_ADMOB_BANNER_UNIT_ID";
	private string admobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	//-------------unity-ads
	private string gameId = "YOUR_UNITY_ADS_GAME_ID";
    private bool enableTestMode = false;
	//-------------------------------

	private BannerView bannerView;
	private InterstitialAd interstitial;

	/// <summary>
	/// Assigned in Start, not Awake, so GetInstance returns null until this object's Start has run.
	/// </summary>
	private static AdBannerManager _instance = null;
	private const string RECORD_NAME = "AdDisabled";
	private int adDisabled = 0;

	/// <summary>
	/// The early start date makes the first elapsed-time check in IsTimeControlAllowed come out
	/// positive.
	/// </summary>
	private DateTime lastInterstitialTime = new DateTime(2000, 1, 1);
	/// <summary>
	/// Replaced in InterstitialADInit by the result of GetNextInterstitialType, so this value
	/// matters only before that call.
	/// </summary>
	private int interstitialNextType = 1;	//  first use ChartBoost ads

	private bool requesting = false;
	private const int INTERSTITIAL_TIME_GAP = 0;
	private const int INTERSTITIAL_LEVEL_START = -1;
	/// <summary>
	/// The minimum spare height, in units of a 640-wide layout, that WillDisplayAD requires below
	/// the 960-high game area.
	/// </summary>
	public const int DEFINE_BANNER_HEIGHT = 85;			//  at 640x960 resolution
	/// <summary>
	/// The Facebook banner's y position used only by the TestBannerUp and TestBannerDown buttons,
	/// which move it in steps of 10.
	/// </summary>
	private int testY = 620;

	/// <summary>
	/// Rotation slots used by ShowInterstitialAD, from 1 to 4. NONE (0) and MAX (5) are not
	/// networks: MAX is the point where the rotation wraps back to CB.
	/// </summary>
	private const int INTERSTITIAL_TYPE_NONE = 0;
	private const int INTERSTITIAL_TYPE_CB = 1;
	private const int INTERSTITIAL_TYPE_FACEBOOK = 2;
	private const int INTERSTITIAL_TYPE_ADMOB = 3;
	private const int INTERSTITIAL_TYPE_UNITYADS = 4;
	private const int INTERSTITIAL_TYPE_MAX = 5;

	/// <summary>
	/// Matches the 50-unit height of the Facebook banner. It is subtracted so the banner sits at
	/// the bottom of the screen.
	/// </summary>
	private int _facebookBannerHeight = 50;

	/// <summary>
	/// Order matters here: interstitialConfig has to be loaded before InterstitialADInit, because
	/// that call uses it to pick the first interstitial slot. The remote fetch runs last, so this
	/// session starts on the saved values.
	/// </summary>
	void Start()
	{
		_instance = this;
		// A missing key returns 1, so Facebook ads are allowed until the server has said
		// otherwise.
		int facebookAdsAllowed = PlayerPrefs.GetInt(FACEBOOK_ADS_ALLOWED_RECORD, 1);		//  default is allowed

		if ( facebookAdsAllowed == 1 )
		{
			facebookAdsAllowedFlag = true;
		}
		else
		{
			facebookAdsAllowedFlag = false;
		}

		interstitialConfig = PlayerPrefs.GetInt(INTERSTITIAL_CONFIG_RECORD, 3);			//  default is 3

		// Only a stored value of 1 counts as disabled, in every check in this class.
		adDisabled = PlayerPrefs.GetInt(RECORD_NAME);
		InterstitialADInit();
		// A banner is requested only when ads are enabled and the screen has room below the
		// layout. Facebook is tried first, and its failure handler falls back to AdMob.
		if ( WillDisplayAD() )
		{
			if ( facebookAdsAllowedFlag )
			{
				RequestFacebookBanner();
			} 
			else
			{
				RequestAdmobBanner();
			}
		}
		// Started by name, so the coroutine is found by reflection. It keeps running while later
		// frames go on.
		StartCoroutine("CheckCountry");
	}

	/// <summary>
	/// Makes three requests in sequence: one for the device's country, then the Facebook setting
	/// for that country, then the interstitial setting. A failed first request skips the Facebook
	/// step but still fetches the interstitial setting.
	/// </summary>
	IEnumerator CheckCountry()
	{
		/////    read config file content
		string tmpCountry = "http://api.wipmania.com/";
		WWW wwwData = new WWW(tmpCountry);
		yield return wwwData;

		if (wwwData.error != null)
		{
		}
		else
		{
			// The country code is the text after the first "<br>". If that marker is missing,
			// IndexOf returns -1 and the substring starts at index 3.
			string tmpCountrycID = wwwData.text.Substring(wwwData.text.IndexOf("<br>") + 4);
			string tmpURL = "https://adsconfig.example/AdsConfig/FacebookAdsConfig.php?game=ToyCrush&country=" + tmpCountrycID;
			WWW wwwData1 = new WWW(tmpURL);
			yield return wwwData1;

			if (wwwData1.error != null)
			{
			}
			else
			{
				// Any reply other than "true" after trimming, including an empty one, saves 0 and
				// turns Facebook ads off from the next launch.
				if (wwwData1.text.Trim().Equals("true"))
				{
					PlayerPrefs.SetInt(FACEBOOK_ADS_ALLOWED_RECORD, 1);
					PlayerPrefs.Save();
				}
				else
				{
					PlayerPrefs.SetInt(FACEBOOK_ADS_ALLOWED_RECORD, 0);
					PlayerPrefs.Save();
				}
			}
		}

		// Unlike the Facebook setting, this one updates interstitialConfig in memory straight
		// away, so later ShowInterstitialAD calls in this session use it.
		string interstitialConfigURL = "https://adsconfig.example/AdsConfig/InterstitialConfig.php?game=ToyCrush&platform=Google";
		WWW wwwDataInterstitial = new WWW(interstitialConfigURL);
		yield return wwwDataInterstitial;

		if (wwwDataInterstitial.error != null)
		{
		}
		else
		{
			// Each recognised digit becomes the INTERSTITIAL_* config with the same number. For
			// example, "2" gives INTERSTITIAL_ADMOB (2). Any other reply leaves both the field and
			// the saved value unchanged.
			string tmpString = wwwDataInterstitial.text.Trim();
			if ( tmpString.Equals("1"))
			{
				interstitialConfig = INTERSTITIAL_TYPE_CB;
				PlayerPrefs.SetInt( INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
				PlayerPrefs.Save();
			}
			else if ( tmpString.Equals("2"))
			{
				interstitialConfig = INTERSTITIAL_ADMOB;
				PlayerPrefs.SetInt( INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
				PlayerPrefs.Save();
			}
			else if ( tmpString.Equals("3"))
			{
				interstitialConfig = INTERSTITIAL_UNITYADS;
				PlayerPrefs.SetInt( INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
				PlayerPrefs.Save();
			}
			else if ( tmpString.Equals("4"))
			{
				interstitialConfig = INTERSTITIAL_NONE;
				PlayerPrefs.SetInt( INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
				PlayerPrefs.Save();
			}
			else if ( tmpString.Equals("5"))
			{
				interstitialConfig = INTERSTITIAL_FACEBOOK;
				PlayerPrefs.SetInt( INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
				PlayerPrefs.Save();
			}
			else if ( tmpString.Equals("0"))
			{
				interstitialConfig = INTERSTITIAL_ALL;
				PlayerPrefs.SetInt( INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
				PlayerPrefs.Save();
			}
		}

	}


	/// <summary>
	/// Unity calls OnEnable before Start, so the Chartboost handlers are in place before
	/// InterstitialADInit asks Chartboost to cache.
	/// </summary>
	void OnEnable()
	{	
		SetupCBDelegates();
	}

	/// <summary>
	/// Static SDK events keep a reference to this instance. OnDisable removes each handler so a
	/// disabled or destroyed manager gets no callbacks.
	/// </summary>
	void SetupCBDelegates()
	{
		ChartboostSDK.Chartboost.didInitialize += didInitialize;

		ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;

		ChartboostSDK.Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		ChartboostSDK.Chartboost.didDismissMoreApps += didDismissMoreApps;
		ChartboostSDK.Chartboost.didCloseMoreApps += didCloseMoreApps;
		ChartboostSDK.Chartboost.didClickMoreApps += didClickMoreApps;
		ChartboostSDK.Chartboost.didCacheMoreApps += didCacheMoreApps;
		ChartboostSDK.Chartboost.didDisplayMoreApps += didDisplayMoreApps;

		ChartboostSDK.Chartboost.didFailToRecordClick += didFailToRecordClick;

		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;

		ChartboostSDK.Chartboost.didCacheInPlay += didCacheInPlay;
		ChartboostSDK.Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;

		ChartboostSDK.Chartboost.willDisplayVideo += willDisplayVideo;
	}

	void OnDisable()
	{
		ChartboostSDK.Chartboost.didInitialize -= didInitialize;

		ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;

		ChartboostSDK.Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		ChartboostSDK.Chartboost.didDismissMoreApps -= didDismissMoreApps;
		ChartboostSDK.Chartboost.didCloseMoreApps -= didCloseMoreApps;
		ChartboostSDK.Chartboost.didClickMoreApps -= didClickMoreApps;
		ChartboostSDK.Chartboost.didCacheMoreApps -= didCacheMoreApps;
		ChartboostSDK.Chartboost.didDisplayMoreApps -= didDisplayMoreApps;

		ChartboostSDK.Chartboost.didFailToRecordClick -= didFailToRecordClick;

		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		ChartboostSDK.Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;

		ChartboostSDK.Chartboost.didCacheInPlay -= didCacheInPlay;
		ChartboostSDK.Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;

		ChartboostSDK.Chartboost.willDisplayVideo -= willDisplayVideo;
	}

	#region Delegate Methods
	void didInitialize(bool status)
	{
		Debug.Log( string.Format("didInitialize: {0}", status) );
	}

	// Called when an interstitial has failed to load. CBLocation and CBImpressionError are passed in as parameters.
	void didFailToLoadInterstitial(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {
		Debug.Log( string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location) );
	}

	// Called when an interstitial has been dismissed. CBLocation is passed in as a parameter.
	void didDismissInterstitial(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didDismissInterstitial: {0}", location) );
	}

	// Called when an interstitial has been closed. CBLocation is passed in as a parameter.
	void didCloseInterstitial(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didCloseInterstitial: {0}", location) );
	}

	// Called when an interstitial has been clicked. CBLocation is passed in as a parameter.
	void didClickInterstitial(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didClickInterstitial: {0}", location) );
	}

	// Called when an interstitial has been cached. CBLocation is passed in as a parameter.
	void didCacheInterstitial(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didCacheInterstitial: {0}", location) );
	}

	// Called when an interstitial has been displayed. CBLocation is passed in as a parameter.
	void didDisplayInterstitial(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didDisplayInterstitial: {0}", location) );
	}

	// Called when the more apps page has failed to load. CBLocation and CBImpressionError are passed in as parameters.
	void didFailToLoadMoreApps(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {
		Debug.Log( string.Format("didFailToLoadMoreApps: {0} at location: {1}", error, location) );
	}

	// Called when the more apps page has been dismissed. CBLocation is passed in as a parameter.
	void didDismissMoreApps(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didDismissMoreApps at location: {0}", location) );
	}

	// Called when the more apps page has been closed. CBLocation is passed in as a parameter.
	void didCloseMoreApps(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didCloseMoreApps at location: {0}", location) );
	}

	// Called when the more apps page has been clicked. CBLocation is passed in as a parameter.
	void didClickMoreApps(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didClickMoreApps at location: {0}", location) );
	}

	// Called when the more apps has been cached. CBLocation is passed in as a parameter.
	void didCacheMoreApps(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didCacheMoreApps at location: {0}", location) );
	}

	// Called when the more apps page has been displayed. CBLocation is passed in as a parameter.
	void didDisplayMoreApps(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didDisplayMoreApps: {0}", location) );
	}

	// Called when the user attempts to follow a link, but the URI fails to load.
	void didFailToRecordClick(ChartboostSDK.CBLocation location, ChartboostSDK.CBClickError error) {
		Debug.Log( string.Format("didFailToRecordClick: {0} at location: {1}", error, location) );
	}

	// Called when the rewarded video has failed to load. CBLocation and CBImpressionError are passed in as parameters.
	void didFailToLoadRewardedVideo(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {
		Debug.Log( string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location) );
	}

	// Called when the rewarded video has been dismissed. CBLocation is passed in as a parameter.
	void didDismissRewardedVideo(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didDismissRewardedVideo: {0}", location) );
	}

	// Called when the rewarded video has been closed. CBLocation is passed in as a parameter.
	void didCloseRewardedVideo(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didCloseRewardedVideo: {0}", location) );
	}

	// Called when the rewarded video has been clicked. CBLocation is passed in as a parameter.
	void didClickRewardedVideo(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didClickRewardedVideo: {0}", location) );
	}

	// Called when the rewarded video has been cache. CBLocation is passed in as a parameter.
	void didCacheRewardedVideo(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didCacheRewardedVideo: {0}", location) );
	}

	// Called when a rewarded video has been completed and the user should be rewarded. The reward amount is passed in as a parameter.
	void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward) {
		// The SDK's reward argument is only logged. The player always gets a fixed 60 coins.
		Debug.Log( string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location) );

		UserManager.GetInstance().AddCorns(60);
		MessageWindow.GetInstance().ShowWarning("60 coins rewarded! Thanks for watching!");
	}

	// Called when the rewarded video is has been displayed. CBLocation is passed in as a parameter.
	void didDisplayRewardedVideo(ChartboostSDK.CBLocation location) {
		Debug.Log( string.Format("didDisplayRewardedVideo: {0}", location) );
	}

	// Called when a fullscreen view has cached, and is ready to be shown inside of the game.  CBLocation is passed in as a parameter.
	void didCacheInPlay(ChartboostSDK.CBLocation location) {
		Debug.Log( "didCacheInPlay called: " + location );
	}

	// Called when an interstitial has failed to load. CBLocation and CBImpressionError are passed in as parameters.  
	void didFailToLoadInPlay(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {
		Debug.Log( string.Format("didFailToLoadInPlay: {0} at location: {1}", error, location) );
	}

	// Called after a video has completed and the user has clicked to resume gameplay
	void didPauseClickForConfirmation() {
	}

	// Called before playing a video
	void willDisplayVideo(ChartboostSDK.CBLocation location) {
		Debug.Log("willDisplayVideo: "+location);
	}
	#endregion

	// return true if the screen leaves room for the banner beside the 640x960 layout
	public static bool WillDisplayAD()
	{
		int adDisabled = PlayerPrefs.GetInt(RECORD_NAME);
		if ( adDisabled == 1 ) return false;

		// Scales the screen to 640 wide and measures the height left over on each side of a
		// 960-high area. For example, 1080x1920 gives 1920*640/1080 ≈ 1137.8, so (1137.8-960)/2 ≈
		// 88.9, which is at least 85 and returns true. A 768x1024 screen gives a negative margin
		// and returns false.
		if ( (Screen.height * (float)640/Screen.width - (float)960)/2 >= DEFINE_BANNER_HEIGHT )
		{
			return true;
		}
		return false;
	}

	public static AdBannerManager GetInstance()
	{
		return _instance;
	}

	// return true when ads have been disabled
	public static bool IsAdDisabled()
	{
		int adDisabled = 0;

		adDisabled = PlayerPrefs.GetInt(RECORD_NAME);
		
		if ( adDisabled == 1 )
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Persists the disabled flag immediately. The AdMob banner is only hidden, but the Facebook
	/// banner is disposed and set to null.
	/// </summary>
	public void DisableAd()
	{
		adDisabled = 1;
		PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
		PlayerPrefs.Save();
		
		if (bannerView != null) bannerView.Hide();
		if (adBannerView != null) 
		{
			adBannerView.Dispose ();
			adBannerView = null;
		}
	}

	public void EnableAd()
	{
		adDisabled = 0;
		PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
		PlayerPrefs.Save();
		if (bannerView != null) bannerView.Show();
		if (adBannerView != null) 
		{
			// After DisableAd the Facebook banner is null, so this branch shows it again only if
			// it was never disposed. The y position is half the screen height minus 50.
			adBannerView.Show (Screen.height/2-50);
		}
	}


	/// <summary>
	/// Chartboost auto-caching is switched off, so every Chartboost interstitial has to be cached
	/// by hand, here and after each show in ShowInterstitialAD.
	/// </summary>
	private void InterstitialADInit()
	{
		ChartboostSDK.Chartboost.setAutoCacheAds(false);

		// This checks UserManager's flag, not the PlayerPrefs record used by the static helpers.
		if ( ! UserManager.GetInstance().AdDisabled )
		{
			Debug.Log( "MyAdLog" + "   @@@@@@@@@@@@@@@@@@@@@@@@@@@@  Start  call CBBinding init" );
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
			ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
			RequestInterstitial();
		    RequestFacebookInterstitial();
		}

		if ( Advertisement.isSupported ) 
		{
			Advertisement.Initialize(gameId, enableTestMode);
		}
		// Passing CB means that in rotation mode (config 0) the first interstitial is tried from
		// Chartboost. A single-network config overrides that choice.
		interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_CB);

	}


	/// <summary>
	/// Allows an interstitial unless HighestStage is below INTERSTITIAL_LEVEL_START (-1), or the
	/// clock now reads earlier than lastInterstitialTime, for example after the device time was set
	/// back.
	/// </summary>
	public bool IsTimeControlAllowed()
	{
		// if not reach current stage
		if ( StageManager.HighestStage < INTERSTITIAL_LEVEL_START ) return false;

		//  avoid time control in invalid time setting
		if ( DateTime.Now.Subtract( lastInterstitialTime ).TotalSeconds < 0 ) return false;

		return true;
	}

	/// <summary>
	/// Called after a Chartboost, Facebook or Unity Ads show to record the time used by
	/// IsTimeControlAllowed.
	/// </summary>
	public void UpdateTimeControl()
	{
		lastInterstitialTime = DateTime.Now;
	}

	public void ShowInterstitialAD()
	{

		// 4 is INTERSTITIAL_NONE, which turns interstitials off before any cache check or logging.
		if ( interstitialConfig == 4 ) return;
		if ( ! IsTimeControlAllowed() ) return;
		if ( ! UserManager.GetInstance().AdDisabled )
		{
			Debug.Log( "MyAdLog" + " MMMMMMMMMMM  CB cache = " + ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default) );
			Debug.Log( "MyAdLog" + "   MMMMMMMMMMM  Facebook cache =" + isFacebookInterstitialLoaded );
			// interstitial is created in InterstitialADInit only when UserManager reports ads
			// enabled.
			Debug.Log( "MyAdLog" + " MMMMMMMMMMM  Admob cache = " +   interstitial.IsLoaded() );
			if ( Advertisement.isSupported ) 
			{
				Debug.Log( MY_AD_LOG + "MMMMMMMMMMM  Unity ads cache = " +  Advertisement.IsReady() );
			}
			// Tries at most four slots, starting at interstitialNextType and wrapping from 4 back
			// to 1. For example, starting at 3 tries AdMob, Unity Ads, Chartboost, then Facebook.
			// The first slot with a ready ad is shown, and i = 100 ends the loop.
			int loopType = interstitialNextType;
			int showType = INTERSTITIAL_TYPE_NONE;
			for ( int i = 0; i< INTERSTITIAL_TYPE_MAX -1; i++)
			{
				switch( loopType )
				{
				case INTERSTITIAL_TYPE_CB:
					if ( ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default) )
					{
						Debug.Log( MY_AD_LOG + "  ShowInterstitialAD  enter  Displayed Chartboost ==== " );
						i = 100;
						// Sets where the next call starts. In rotation mode that is the following
						// network. With a single-network config it is that network again.
						interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_FACEBOOK);
						ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
						showType = INTERSTITIAL_TYPE_CB;
						UpdateTimeControl();
					}
					break;
				case INTERSTITIAL_TYPE_FACEBOOK:
					if ( facebookAdsAllowedFlag && isFacebookInterstitialLoaded )
					{
						Debug.Log( MY_AD_LOG + "  ShowInterstitialAD  enter  Displayed Facebook Interstitial ==== " );
						
						i = 100;
						interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_ADMOB);
						interstitialFacebookAd.Show();
						// Cleared by hand because the Facebook ad object reports loading only
						// through the callback in RequestFacebookInterstitial.
						isFacebookInterstitialLoaded = false;
						Debug.Log("MyAdLog Has cached facebook ads. Display it");
						showType = INTERSTITIAL_TYPE_FACEBOOK;
						UpdateTimeControl();
					}
					break;
				case INTERSTITIAL_TYPE_ADMOB:
					if ( interstitial.IsLoaded() )
					{
						Debug.Log(MY_AD_LOG + "  ShowInterstitialAD  enter  Displayed AdMob ==== ");
						i = 100;
						interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_UNITYADS);
						interstitial.Show ();
						showType = INTERSTITIAL_TYPE_ADMOB;
					}
					break;
				case INTERSTITIAL_TYPE_UNITYADS:
					if ( Advertisement.IsReady() )
 					{
						Debug.Log(MY_AD_LOG + "  ShowInterstitialAD  enter  Displayed unity ads ==== ");
 						i = 100;
						interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_CB);
 						Advertisement.Show();
						showType = INTERSTITIAL_TYPE_UNITYADS;
						UpdateTimeControl();
					}
					break;
				}
				// Still runs after a show, but the loop has already been ended by i = 100, so the
				// value is not used.
				loopType++;
				if ( loopType >= INTERSTITIAL_TYPE_MAX ) loopType = INTERSTITIAL_TYPE_CB;
			}

			// Refills the caches after the attempt. With nothing shown, it requests AdMob,
			// Facebook and Chartboost. After a show, it refills whichever of them are empty or
			// were just used.
			switch ( showType )
			{
			case INTERSTITIAL_TYPE_NONE:
				Debug.Log(MY_AD_LOG + "  _+_+_+_+_+_+_+_+  start cache all ADS" );
				RequestInterstitial();
				RequestFacebookInterstitial();
				ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				break;
			case INTERSTITIAL_TYPE_CB:
				Debug.Log(MY_AD_LOG + "  MMMMMMMMMMM  start cache CB and unity and Admob");
				if ( !ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
				{
					Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache CB");
					ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				}
				if ( ! interstitial.IsLoaded() )
				{
					Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache Admob");
					RequestInterstitial();
				}
				RequestFacebookInterstitial();
				break;
			case INTERSTITIAL_TYPE_FACEBOOK:
				Debug.Log(MY_AD_LOG + "MMMMMMMMMMM  start cache CB and Admob");
				if ( !ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
				{
					Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache CB");
					ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				}
				if ( ! interstitial.IsLoaded() )
				{
					Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache ADmob");
					RequestInterstitial();
				}
				break;
			case INTERSTITIAL_TYPE_ADMOB:
				Debug.Log(MY_AD_LOG + "MMMMMMMMMMM  start cache CB and Upsight");
				if ( !ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
				{
					Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache CB");
					ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				}
				RequestFacebookInterstitial();
				break;
			case INTERSTITIAL_TYPE_UNITYADS:
				if ( !ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
				{
					Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache CB");
					ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				}
				if ( ! interstitial.IsLoaded() )
				{
					Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache Admob");
					RequestInterstitial();
				}
				RequestFacebookInterstitial();
				break;
			}
		}

	}

	/// <summary>
	/// Maps the stored config to a rotation slot. A single-network config always returns that
	/// network's slot, whatever ccType is. Only config 0 (ALL), or an unknown value, returns
	/// ccType, which keeps the rotation going.
	/// </summary>
	int GetNextInterstitialType( int ccType )
	{
		if ( interstitialConfig == INTERSTITIAL_CHARTBOOST )
		{
			return INTERSTITIAL_TYPE_CB;
		}

		if ( interstitialConfig == INTERSTITIAL_ADMOB )
		{
			return INTERSTITIAL_TYPE_ADMOB;
		}

		if ( interstitialConfig == INTERSTITIAL_UNITYADS )
		{
			return INTERSTITIAL_TYPE_UNITYADS;
		}

		if ( interstitialConfig == INTERSTITIAL_FACEBOOK )
		{
			return INTERSTITIAL_TYPE_FACEBOOK;
		}

		if ( interstitialConfig == INTERSTITIAL_NONE )
		{
			return INTERSTITIAL_TYPE_NONE;
		}

		return ccType;
	}

	/// <summary>
	/// These debug helpers move the Facebook banner up or down by 10 from testY and show a test
	/// text in the UI.
	/// </summary>
	public void TestBannerUp()
	{
		if (adBannerView != null) 
		{
			testY -= 10;
			adBannerView.Show(testY);
		}
		Debug.Log("testY=" + testY);
        MyUIRoot.GetInstance().DisplayTestText();
	}

	public void TestBannerDown()
	{
		if (adBannerView != null) 
		{
			testY+= 10;
			adBannerView.Show(testY);
		}
		Debug.Log("testY=" + testY);
        MyUIRoot.GetInstance().DisplayTestText();
    }


	#region facebook
	/// <summary>
	/// Disposes the old Facebook banner before making a new one. The callbacks below decide where
	/// it is shown and fall back to AdMob if it fails.
	/// </summary>
	private void RequestFacebookBanner()
	{
		Debug.Log( "MyAdLog" + "   RequestFacebookBanner enter---" );
		//	load the new banner without destroy
		if ( adBannerView != null )
		{
			adBannerView.Dispose ();
			adBannerView = null;
		}

		adBannerView = new AudienceNetwork.AdView (facebookBannerId, AudienceNetwork.AdSize.BANNER_HEIGHT_50);

		adBannerView.Register (this.gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		adBannerView.AdViewDidLoad = (() => {
			Debug.Log(MY_AD_LOG + "Ad view loaded. Show y pos=" + (Screen.height/2 - 50));
			Debug.Log(MY_AD_LOG + "Ad view loaded. Show Density=" + DisplayMetricsAndroid.Density);
			Debug.Log(MY_AD_LOG + "Ad view loaded. Show DensityDPI=" + DisplayMetricsAndroid.DensityDPI);
			Debug.Log(MY_AD_LOG + "Ad view loaded. Show WidthPixels=" + DisplayMetricsAndroid.WidthPixels);
			Debug.Log(MY_AD_LOG + "Ad view loaded. Show HeightPixels=" + DisplayMetricsAndroid.HeightPixels);
			Debug.Log(MY_AD_LOG + "Ad view loaded. Show ScaledDensity=" + DisplayMetricsAndroid.ScaledDensity);
			Debug.Log(MY_AD_LOG + "Ad view loaded. Show XDPI=" + DisplayMetricsAndroid.XDPI);
			Debug.Log(MY_AD_LOG + "Ad view loaded. Show YDPI=" + DisplayMetricsAndroid.YDPI);
			// Converts the pixel height by the scaled density and subtracts the banner height. For
			// example, 1920 pixels at density 3 gives 640-50 = 590.
			adBannerView.Show(Screen.height/DisplayMetricsAndroid.ScaledDensity - _facebookBannerHeight);
		});

		adBannerView.AdViewDidFailWithError = ((string error) => {
			Debug.Log(MY_AD_LOG + "Ad view failed to load with error: " + error);
			// A failed Facebook banner switches to an AdMob banner. Both banners stay managed by
			// separate fields.
			RequestAdmobBanner ();
		});

		adBannerView.AdViewWillLogImpression = (() => {
			Debug.Log(MY_AD_LOG + "Ad view logged impression.");
		});
		 
		adBannerView.AdViewDidClick = (() => {
			Debug.Log(MY_AD_LOG + "Ad view clicked.");
		});

		adBannerView.LoadAd();
	}


	/// <summary>
	/// Destroys any existing AdMob banner before making a new one, so only one AdMob banner is
	/// alive at a time. It is shown from HandleAdLoaded.
	/// </summary>
	private void RequestAdmobBanner()
	{
		Debug.Log( "MyAdLog" + "   RequestAdmobBanner enter---" );
		//	load the new banner without destroy
		if ( bannerView != null )
		{
			bannerView.Destroy();
			bannerView = null;
		}

		bannerView = new BannerView (admobBannerId, AdSize.SmartBanner, AdPosition.Bottom);

		// Register for ad events.
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.OnAdOpening += this.HandleAdOpened;
		bannerView.OnAdClosed += this.HandleAdClosed;
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

		// Start load ad
		bannerView.LoadAd(this.createAdRequest());
	}

	/// <summary>
	/// Skipped when Facebook is not allowed. In that case isFacebookInterstitialLoaded stays false,
	/// so the Facebook slot is always passed over.
	/// </summary>
	private void RequestFacebookInterstitial()
	{
		if ( ! facebookAdsAllowedFlag ) return;
		Debug.Log( "MyAdLog" + "   RequestFacebookInterstitial  enter"
			+ "  facebookAdsAllowedFlag=" + facebookAdsAllowedFlag );

		//	load the new interstitial without destroy
		if ( interstitialFacebookAd != null )
		{
			interstitialFacebookAd.Dispose();
			interstitialFacebookAd = null;
		}

		// A fresh ad object is created on each request. The previous one is disposed above.
		interstitialFacebookAd = new AudienceNetwork.InterstitialAd (facebookInterstitialId);
		
		interstitialFacebookAd.Register (this.gameObject);
		
		// Set delegates to get notified on changes or when the user interacts with the ad.
		interstitialFacebookAd.InterstitialAdDidLoad = (() => {
			Debug.Log(MY_AD_LOG + "Facebook Interstitial ad loaded.");
			// Read by ShowInterstitialAD to decide whether the Facebook slot can show. It is reset
			// to false there after a show.
			isFacebookInterstitialLoaded = true;
		});
		 
		interstitialFacebookAd.InterstitialAdDidFailWithError = ((string error) => {
			Debug.Log(MY_AD_LOG + "Facebook Interstitial ad failed to load with error: " + error);
		});
		 
		interstitialFacebookAd.InterstitialAdWillLogImpression = (() => {
			Debug.Log(MY_AD_LOG + "Facebook Interstitial ad logged impression.");
		});
		 
		interstitialFacebookAd.InterstitialAdDidClick = (() => {
			Debug.Log(MY_AD_LOG + "Facebook Interstitial ad clicked.");
		});
		
		interstitialFacebookAd.LoadAd();
		
	}

	#endregion

	/// <summary>
	/// Destroys the previous AdMob interstitial and registers the handlers on a new one. Each
	/// loaded interstitial is shown once and then replaced here.
	/// </summary>
	private void RequestInterstitial()
	{
		Debug.Log( "MyAdLog" + "   RequestInterstitial  enter" );

		//	load the new interstitial without destroy
		if ( interstitial != null )
		{
			interstitial.Destroy();
			interstitial = null;
		}
		interstitial = new InterstitialAd ( admobInterstitialId );

		// Register for ad events.
		interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += this.HandleInterstitialOpened;
		interstitial.OnAdClosed += this.HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

		// Start load interstitial
		interstitial.LoadAd(this.createAdRequest());
	}

	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest()
	{
		// Both banner and interstitial requests share this fixed targeting: a keyword, gender,
		// birthday, not child-directed, plus one extra key.
		return new AdRequest.Builder()
			.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}

	/// <summary>
	/// Shows the AdMob interstitial only if it has finished loading. Otherwise it just prints a
	/// message.
	/// </summary>
	private void ShowInterstitial()
	{
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
		else {
			print("Interstitial is not ready yet.");
		}
	}

	#region Banner callback handlers
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("MyAdLog Admob banner HandleAdLoaded event received.");
		// Checks the PlayerPrefs flag, so a banner that finishes loading after DisableAd stays
		// hidden.
		if ( ! IsAdDisabled() )
		{
			bannerView.Show();
		}
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("MyAdLog Admob banner HandleFailedToReceiveAd event received with message: "
		                    + args.Message);
		// Retries by building a new banner, which destroys the failed one first.
		RequestAdmobBanner();
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("MyAdLog Admob banner HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("MyAdLog Admob banner HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("MyAdLog Admob banner HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("MyAdLog Admob banner HandleAdLeftApplication event received");
	}
	#endregion

	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("MyAdLog" + "   HandleInterstitialLoaded event received.");
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("MyAdLog" + "   HandleInterstitialFailedToLoad event received with message: " + args.Message);
		print("HandleInterstitialFailedToLoad event received with message: "
		                    + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		// Closing the shown interstitial requests a new one, so the AdMob slot can be ready for
		// the next ShowInterstitialAD.
		RequestInterstitial();
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	#endregion
}
