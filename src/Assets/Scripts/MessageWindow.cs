/*
 * Creates, animates and destroys the game's popup windows, banners and tutorial hints from one
 * component. Each popup kind has an inspector prefab field and a private instance field. A Show
 * method usually returns early if its instance exists, calls Hide to drop the generic message
 * window, instantiates the prefab under this transform at local y 1136, fills its labels or
 * sprites, plays a sound and chains two iTween moves whose onComplete callbacks are methods of
 * this class looked up by name. Close methods destroy the instance and end in CloseDialog, while
 * Update counts frames to close the stage target and splash time banners on its own. Tutorial
 * steps are split between ShowStageTargetBanner, which sets magicStepIndex to 1 and records the
 * stage in PlayerPrefs, and CheckNextTrainingStep, which moves magicStepIndex forward.
 */
using UnityEngine; 

/// <summary>
/// Keeps one reference per popup kind, so at most one window of each kind exists at a time.
/// Different kinds can be open together, because Hide removes only the generic _window and each
/// Show method guards only its own field.
/// </summary>
public class MessageWindow : MonoBehaviour 
{
	/// <summary>
	/// Prefabs assigned in the inspector. Each one is read only by its own Show method, which
	/// clones it with Instantiate and parents the clone under this transform.
	/// </summary>
	public GameObject messageWindowPrefab;
	public GameObject warningWindowPrefab;
	public GameObject purchaseDiamondsWindowPrefab;
	public GameObject purchaseCoinsWindowPrefab;
	public GameObject lifePurchaseWindowPrefab;
	public GameObject stageFailedWindowPrefab;
	public GameObject friendAppRequestWindowPrefab;
	public GameObject settingWindowPrefab;
	public GameObject crossPromitionWindowPrefab;
	public GameObject miikWindowPrefab;
	public GameObject dailySpinWindowPrefab;
	public GameObject limitOfferWindowPrefab;
	public GameObject stageTargetBannerPrefab;
	public GameObject splashTimeBannerPrefab;
	public GameObject pauseWindowPrefab;
	public GameObject reviewWindowPrefab;
	public GameObject purchaseBoosterWindowPrefab;
	public GameObject trainingBoosterPrefab;
	public GameObject boostPurchasePrefab;
	public GameObject emailWindowPrefab;
	public GameObject firstPurchaseWindowPrefab;
	public GameObject fMessageWindowPrefab;
	public GameObject trainingWindowPrefab;
	public GameObject trainingWindowExPrefab;
	public GameObject trainingImageWindowExPrefab;
	public GameObject boostUnlockMessagePrefab;
	public GameObject boostTrainingPrefab;
	public GameObject bossStageSelectorWindowPrefab;
	public GameObject touchToUseWindowPrefab;
	public GameObject OutMovesWindowPrefab;
	public GameObject dailyBonusWindowPrefab;
	public GameObject bonusFlashWindowPrefab;
	public GameObject firstPurchaseFlashWindowPrefab;
	public GameObject christmasPurchaseWindowPrefab;
	public GameObject christmasPurchaseFlashWindowPrefab;
	public GameObject buyBoosterWindowPrefab;

	/// <summary>
	/// Live clones of the prefabs above. Non-null means the window exists, even while it is still
	/// sliding in. Show methods use the field as a re-entry guard, and Close methods set it back to
	/// null right after Destroy so the next Show can build a fresh window in the same frame, before
	/// Unity has actually removed the old object.
	/// </summary>
	GameObject _dialog;
	GameObject _diamondPurchaseWindow;
	GameObject _coinsPurchaseWindow;
	GameObject _lifePurchaseWindow;
	GameObject _stageFailedWindow;
	GameObject _stagePlayDialog;
	GameObject _friendAppRequestWindow;
	GameObject _backupDialog;
	GameObject _settingWindow;
	GameObject _crossPromotionWindow;
	GameObject _miikWindow;
	GameObject _dailySpinWindow;
	GameObject _LimitOfferWindow;
	GameObject _stageTargetBanner;
	GameObject _splashTimeBannerObject;
	GameObject _pauseWindow;

	GameObject _reviewWindow;

	GameObject _boostPurchaseWindow;
	GameObject _purchaseBoosterWindow;
	GameObject _trainingBoosterWindow;
	GameObject _emailWindow;
	GameObject _firstPurchaseWindow;
	GameObject _fMessageWindow;
	GameObject _trainingWindow;
	GameObject _boostUnlockMessageWindow;
	GameObject _boostTrainingWindow;
	GameObject _bossStageSelectorWindow;
	GameObject _touchToUseWindow;
	GameObject _outMovesWindow;
	GameObject _dailyBonusWindow;
	GameObject _bonusFlashWindow;
	GameObject _firstPurchaseFlashWindow;
	GameObject _christmasPurchaseWindow;
	GameObject _christmasPurchaseFlashWindow;
	GameObject _buyBoosterWindow;

	/// <summary>
	/// Every slide has two legs of tweenTime seconds each, so opening takes 0.4 s. Opening first
	/// moves the window to y = -boundValue (-40), overshooting its resting point, then settles at y
	/// 0. Closing dips to -40 and then moves off to y 1400 (or 1136 in CloseDialog).
	/// </summary>
	float tweenTime = 0.2f;
	float boundValue = 40f;


	/// <summary>
	/// _backBoostIndex keeps the boost number last passed to ShowBoostPurchaseWindow and is
	/// readable through BackBoostIndex. purchaseBoosterIndex starts at 1 and is exposed read-only
	/// through PurchaseBoosterIndex.
	/// </summary>
	private int _backBoostIndex = 1;
	private int purchaseBoosterIndex = 1;

	/// <summary>
	/// Local z depth for each window kind. Several values repeat: -56 is shared by
	/// MESSAGE_WINDOW_Z_ORDER_1, email, first purchase, Christmas purchase and Facebook message
	/// windows; -85 by the warning and generic message windows; -80 by the setting and cross
	/// promotion windows. Windows with equal values sit at the same depth.
	/// </summary>
	private const int MESSAGE_WINOW_Z_BASE = -40;
	private const int MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE = -58;
	private const int MESSAGE_WINDOW_Z_ORDER = -60;
	private const int MESSAGE_WINDOW_Z_SETTING_WINDOW = -80;
	private const int MESSAGE_WINDOW_Z_CROSSPROMOTION_WINDOW = -80;
	private const int MESSAGE_WINDOW_Z_ORDER_1 = -56;
	private const int MESSAGE_WINDOW_Z_ORDER_7 = -57;
	private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_BOOSTER = -79;
	private const int MESSAGE_WINDOW_Z_ORDER_8 = -85;
	private const int MESSAGE_WINDOW_Z_ORDER_9 = -59;
	private const int MESSAGE_WINDOW_Z_ORDER_12 = -62;
	private const int MESSAGE_WINDOW_Z_ORDER_WARNING_WINDOW = -85;
	private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_LIFE = -70;
	private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_CORNS = -69;
	private const int MESSAGE_WINDOW_Z_ORDER_EMAIL = -56;
	private const int MESSAGE_WINDOW_Z_ORDER_FIRSTPURCHASE = -56;
	private const int MESSAGE_WINDOW_Z_ORDER_FACEBOOKMESSAGE = -56;
	private const int MESSAGE_WINDOW_Z_ORDER_WARNING = -85;
	private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS = -66;
	private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS = -70;
	private const int MESSAGE_WINDOW_Z_ORDER_BOOST_UNLOCK = -68;
	private const int MESSAGE_WINDOW_Z_ORDER_BOOST_TRAINING = -61;
	private const int MESSAGE_WINDOW_Z_ORDER_BOSS_SELECTOR = -55;
	private const int MESSAGE_WINDOW_Z_ORDER_TOUCH_TO_USE = -54;
	private const int MESSAGE_WINDOW_Z_ORDER_OUT_MOVES = -58;
	private const int MESSAGE_WINDOW_Z_ORDER_TRAINING = -66;
	private const int MESSAGE_WINDOW_Z_DAILY_BONUS = -62;
	private const int MESSAGE_WINDOW_Z_ORDER_BONUS_FLASH = -73;
	private const int MESSAGE_WINDOW_Z_ORDER_FIRST_PURCHASE_SLASH = -73;
	private const int MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE = -56;
	private const int MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE_SLASH = -73;
	private const int MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_BUY_BOOSTER = -72;


	/// <summary>
	/// Public text constants that callers can hand to ShowMessage, ShowWarning,
	/// ShowBoostUnlockWindow or the training banners. No method in this class reads them.
	/// </summary>
	public const string MESSAGE_UNLOCK_BOOSTER_1 = "Unlock new booster: Magic Stick. Help you collect one charm item.";
	public const string MESSAGE_UNLOCK_BOOSTER_2 = "Unlock new booster: Harvester. Help you collect a row of charm items.";
	public const string MESSAGE_UNLOCK_BOOSTER_3 = "Unlock new booster: Magic Arrow. Help you collect all charm items of a same color.";
	public const string MESSAGE_UNLOCK_BOOSTER_4 = "Unlock new booster: +1 Output. Increase the output of target charm items.";
	public const string MESSAGE_UNLOCK_BOOSTER_5 = "Unlock new booster: +2 Moves. Add 2 extra moves.";

	public const string MESSAGE_BUY_BOOSTER_1 = "Add extra 5 moves for the current stage.";
	public const string MESSAGE_BUY_BOOSTER_2 = "Buy 3 Spoon for 600 coins.";
	public const string MESSAGE_BUY_BOOSTER_3 = "Twice the output when matching yummy items.";
	public const string MESSAGE_BUY_BOOSTER_4 = "Reserved";


	public const string MESSAGE_QUIT_LEVEL = "Give up this round? You will lose one life.";

	public const string MESSAGE_QUIT_GAME = "Are your sure to quit game?";

	public const string MESSAGE_ALL_LEVELS_CLEAR = "All levels cleared. New levels will be released soon!";

	public const string MESSAGE_TRAINING_BOOSTER_1 = "Tap a charm block to collect.";
	public const string MESSAGE_TRAINING_BOOSTER_2 = "Tap a row to collect.";
	public const string MESSAGE_TRAINING_BOOSTER_3 = "Tap a charm block to collect.";
	public const string MESSAGE_TRAINING_BOOSTER_4 = "Tap a colum to collect.";

	public const string MESSAGE_TRAINING_BOOSTER_EX_1 = "Click new booster: Maigc Stick to use it.";
	public const string MESSAGE_TRAINING_BOOSTER_EX_2 = "Click new booster: Harvester to use it.";
	public const string MESSAGE_TRAINING_BOOSTER_EX_3 = "Click new booster: Magic Arrow to use it.";
	public const string MESSAGE_TRAINING_BOOSTER_EX_4 = "Click new booster: +1 Output to use it.";

	public const string MESSAGE_SHARE_REWARD = "Share succeed. You lives refilled now. Have FUN!";

	public const string MESSAGE_PROCESSING_PREVIOUS_REQUEST = "Processing the last purchase request. Please wait.";
	public const string MESSAGE_PURCHASE_RESTORE_FAILED = "Restore failed! Try it later!";
	public const string MESSAGE_PURCHASE_FAILED = "Purchase failed! Try it later!";
	public const string MESSAGE_PURCHASE_SUCCEED = "Purchase succeed. Have fun!!";
	public const string MESSAGE_PURCHASE_LIMIT_OFFER_SUCCEED = "Purchase succeed. All items have been added to your game. Have fun!!";
	public const string MESSAGE_LIFE_REFILLED = "Life refilled. Have fun!";
	public const string MESSAGE_LIFE_FULL_NONEED_REFILL = "Your life is full.  You do not need to refill!";
	public const string MESSAGE_LIFE_EXPANDED = "Life expanded and refilled. Have fun!";
	public const string MESSAGE_BUY_COINS_SUCCEED = "Buy coins succeed. Have fun!!";

	/// <summary>
	/// The generic message or warning window. It is the only object Hide destroys, and
	/// IsMessageWindowOn reports whether it exists.
	/// </summary>
	GameObject _window;
	GameObject _purchaseWindow;

	/// <summary>
	/// Static reference returned by GetInstance. It is assigned in Start, so it stays null until
	/// this component's Start has run, and if several instances exist, the last one to run Start is
	/// returned.
	/// </summary>
	static MessageWindow _instance; 

	int bonus;
	/// <summary>
	/// Kind code of the last window that set it, readable through Type. ShowWarning writes
	/// MESSAGE_WINDOW_WARNING, ShowMessage writes the caller's value, and the friend request, stage
	/// failed and purchase windows write MESSAGE_WINDOW_PRUCHASE_CORNS.
	/// </summary>
	int _type;

	/// <summary>
	/// Codes for ShowMessage's type argument. They are stored in _type unchanged and exposed
	/// through Type.
	/// </summary>
	public const int MESSAGE_WINDOW_NEW_GAME_CONFIRM = 1;
	public const int MESSAGE_WINDOW_BUY_CORNS_CONFIRM = 2;
	public const int MESSAGE_WINDOW_WARNING = 3;
	public const int MESSAGE_WINDOW_PRUCHASE_CORNS = 4;
	public const int MESSAGE_WINDOW_PURCHASE_IN_GAME = 5;
	public const int MESSAGE_WINDOW_CUSTOMER_REVIEW = 6;
	public const int MESSAGE_WINDOW_EXIT_GAME_CONFIRM = 7;
	public const int MESSAGE_WINDOW_QUIT_GAME = 8;
	public const int MESSAGE_WINDOW_GIVE_UP_GAME = 9;
	public const int MESSAGE_WINDOW_FACEBOOK_LOGIN = 10;
	/// <summary>
	/// Timer for the splash time banner. OnSplashTimeBannerInComplete2 arms it once the slide-in
	/// ends, and Update counts frames until it closes the banner.
	/// </summary>
	private bool _splashTimeBanner = false;
	private int _splashTimeTannerIndex = 0;

	/// <summary>
	/// Tutorial state. trainingTargetPos holds the adjusted y of the last training banner.
	/// magicStepIndex is the tutorial step of the current stage: ShowStageTargetBanner sets it to
	/// 1, and CheckNextTrainingStep moves it to 2 or 3. _trainingBannerShow must be true for
	/// CloseTrainingBanner to do anything.
	/// </summary>
	private int trainingTargetPos;
	private int magicStepIndex = 0;
	private bool _timedFlag;
	private bool _trainingBannerShow = false;
	/// <summary>
	/// Icon codes for ShowImageTrainingBannerEx's imageType. Code 26 is not defined and has no case
	/// in that switch. Some of these constants are also used as plain numbers elsewhere in this
	/// class: TRAING_IMAGE_SPREAD_ICE as a y offset of 20, TRAING_IMAGE_MUSK as the 11 in a banner
	/// text, and TRAING_IMAGE_BALL as stage 16 in the review check.
	/// </summary>
	private const int TRAING_IMAGE_FLOWER = 1;
	private const int TRAING_IMAGE_EGG = 2;
	private const int TRAING_IMAGE_ENEMY = 3;
	private const int TRAING_IMAGE_KEY = 4;
	private const int TRAING_IMAGE_BUG = 5;
	private const int TRAING_IMAGE_TRAPPED = 6;
	private const int TRAING_IMAGE_TRAPPED_IN_MUD = 7;
	private const int TRAING_IMAGE_FIX_BORDER = 8;
	private const int TRAING_IMAGE_BEANS = 9;
	private const int TRAING_IMAGE_COLOR_MUSK = 10;
	private const int TRAING_IMAGE_MUSK = 11;
	private const int TRAING_IMAGE_BORDER = 12;
	private const int TRAING_IMAGE_SAND = 13;
	private const int TRAING_IMAGE_HONEY = 14;
	private const int TRAING_IMAGE_BUBBLE = 15;
	private const int TRAING_IMAGE_BALL = 16;
	private const int TRAING_IMAGE_PIGGY = 17;
	private const int TRAING_IMAGE_SUPER_BLOCK = 18;
	private const int TRAING_IMAGE_BOMB5 = 19;
	private const int TRAING_IMAGE_SPREAD_ICE = 20;
	private const int TRAING_IMAGE_CANDY_BOX = 21;
	private const int TRAING_IMAGE_HAT = 22;
	private const int TRAING_IMAGE_BALL_POT = 23;
	private const int TRAING_IMAGE_EGGY = 24;
	private const int TRAING_IMAGE_PUMPKIN = 25;
	private const int TRAING_IMAGE_FOAM_FIX = 27;
	private const int TRAING_IMAGE_CANDY_POT = 28;
	private const int TRAING_IMAGE_WASHER = 29;
	private const int TRAING_IMAGE_DIAMOND = 30;
	private const int TRAING_IMAGE_FOAM_NORMAL = 31;
	private const int TRAING_IMAGE_CHAIN = 32;
	private const int TRAING_IMAGE_FOAM_1 = 33;
	private const int TRAING_IMAGE_WINDMILL = 34;
	private const int TRAING_IMAGE_UFO = 35;
	private const int TRAING_IMAGE_MUSHROOM = 36;
	private const int TRAING_IMAGE_EGGY_POT = 37;
	private const int TRAING_IMAGE_BOWLING = 38;

	/// <summary>
	/// Frame timer for the stage target banner. OnBannerInComplete2 arms _showBanner. Update closes
	/// the banner once _bannerIndex passes BANNER_FRAME_MAX. _bannerClosing stays true from the
	/// start of the close tween until its final callback, so the close is not started twice.
	/// </summary>
	private bool _showBanner;
	private int _bannerIndex;
	public const int BANNER_FRAME_MAX = 120;
	private bool _bannerClosing = false;

	/// <summary>
	/// PlayerPrefs key prefix for per-stage tutorial records. The stage number is appended, so
	/// stage 14 uses the key "StageTrainedRecordPrefix14".
	/// </summary>
	private const string STAGE_TRAINED_RECORD_PREFIX = "StageTrainedRecordPrefix";

	/// <summary>
	/// True while the stage target banner is sliding in. CloseStageTargetBanner refuses to run
	/// during that time, so a close cannot overlap the opening tween.
	/// </summary>
	private bool _showingStageTargetBanner = false;

	void Start ()
	{
		// Registers this component as the shared instance. Other scripts that call GetInstance
		// earlier than this, for example in their Awake, receive null.
		_instance = this;
	}

	// Update is called once per frame
	void Update ()
	{
		// Timing counts frames, not seconds, so the banner's on-screen time depends on frame rate:
		// 120 frames is about 2 s at 60 fps and about 4 s at 30 fps. Because the test is
		// greater-than, the close starts on the 121st counted frame. _showBanner is cleared first
		// so the close is requested only once.
		if (_showBanner) {
			_bannerIndex++;
			if (_bannerIndex > BANNER_FRAME_MAX) {
				_showBanner = false;
				CloseStageTargetBanner ();
			}
		}

		// Closes the splash time banner after 61 counted frames, about 1 s at 60 fps. The close
		// tween then ends by notifying GameEngine, so splash time starts only after the banner has
		// left the screen.
		if (_splashTimeBanner) {
			_splashTimeTannerIndex++;
			if (_splashTimeTannerIndex > 60) {
				_splashTimeBanner = false;
				CloseSplashTimeBanner ();
			}
		}
  	}

	public static MessageWindow GetInstance ()
	{
		return _instance;
	}
	
	/// <summary>
	/// Shows a warning in the generic window slot. It replaces any open message or warning (Hide)
	/// and any _dialog. There is no tween: the window appears at once at the centre, at z -85.
	/// Callers can tell it apart from other windows because _type becomes MESSAGE_WINDOW_WARNING.
	/// </summary>
	public void ShowWarning (string message)
	{
		Hide ();
		
		if (_dialog != null) {
			Destroy (_dialog);
			_dialog = null;
		}

		_window = Instantiate (warningWindowPrefab) as GameObject;
		_window.transform.parent = this.transform;
		
		_window.transform.localScale = new Vector3 (1, 1, 1);
		
		_window.transform.localPosition = new Vector3 (0, 0, MESSAGE_WINDOW_Z_ORDER_WARNING_WINDOW);
		
		// The prefab needs a child named exactly "Message-Label" with a UILabel, otherwise Find or
		// GetComponent returns null and setting the text fails.
		UILabel m = _window.transform.Find ("Message-Label").GetComponent (typeof(UILabel)) as UILabel;
		
		m.text = message;
		
		_type = MESSAGE_WINDOW_WARNING;
	}

	/// <summary>
	/// Works like ShowWarning but uses messageWindowPrefab and stores the caller's type, one of the
	/// MESSAGE_WINDOW_* codes, in _type. This lets later code read Type to decide what a
	/// confirmation means. The window appears at once with no slide.
	/// </summary>
	public void ShowMessage (string title, string message, int type)
	{
		Hide ();

		if (_dialog != null) {
			Destroy (_dialog);
			_dialog = null;
		}

		_window = Instantiate (messageWindowPrefab) as GameObject;
		_window.transform.parent = this.transform;

		_window.transform.localScale = new Vector3 (1, 1, 1);

		_window.transform.localPosition = new Vector3 (0, 0, MESSAGE_WINDOW_Z_ORDER_8);

		UILabel m = _window.transform.Find ("Message-Label").GetComponent (typeof(UILabel)) as UILabel;

		m.text = message;

		_type = type;
	}

	/// <summary>
	/// Starts a two-leg exit for _dialog: it dips to y -40 and then moves to y 1136 at a fixed z of
	/// -8, and OnOutComplete2 destroys it. It does nothing when _dialog is null. Every Close method
	/// in this class calls it as its last step.
	/// </summary>
	public void CloseDialog ()
	{
		if (_dialog != null) {
			iTween.MoveTo (_dialog, iTween.Hash ("position", new Vector3 (0f, -boundValue, -8f), "time", tweenTime, "islocal", true, "onComplete", "OnOutComplete1", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// iTween calls this through the "onComplete" name string on this.gameObject. If the method is
	/// renamed without changing that string, the chain stops silently and the dialog is never
	/// destroyed. The same applies to every On...Complete method below.
	/// </summary>
	void OnOutComplete1 ()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo (_dialog, iTween.Hash ("position", new Vector3 (0f, 1136f, -8f), "time", tweenTime, "islocal", true, "onComplete", "OnOutComplete2", "onCompleteTarget", this.gameObject));
	}

	void OnOutComplete2 ()
	{
		Debug.Log ("OnOutComplete2 enter");
		// Checks for null again because _dialog can be destroyed and cleared by ShowWarning or
		// ShowMessage while the 0.4 s exit tween is still running.
		if (_dialog != null) {
      Debug.Log("OnOutComplete2 destroy dialog");
			Destroy (_dialog);
			_dialog = null;
		}
	}

	/// <summary>
	/// Plays the popup sound and slides the boost purchase window out: down to -40, then up to
	/// 1400, and it is destroyed only in the second callback. The window must already be open,
	/// because the tween target is _boostPurchaseWindow.
	/// </summary>
	public void CloseBoostPurchaseWindow ()
	{
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_boostPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE), "time", tweenTime, "islocal", true, "onComplete", "OnCloseBoostPurchaseWindowComplete1", "onCompleteTarget", this.gameObject));
	}

	void OnCloseBoostPurchaseWindowComplete1 ()
	{
		iTween.MoveTo (_boostPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, 1400f, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE), "time", tweenTime, "islocal", true, "onComplete", "OnCloseBoostPurchaseWindowComplete2", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Destroys the window only after both exit legs finish, then calls CloseDialog. Until then,
	/// ShowBoostPurchaseWindow still sees the field as set and will not reopen.
	/// </summary>
	void OnCloseBoostPurchaseWindowComplete2 ()
	{
		if (_boostPurchaseWindow != null) {
			Destroy (_boostPurchaseWindow);
			_boostPurchaseWindow = null;
		}
		
		CloseDialog ();
	}

	/// <summary>
	/// Boost number of the current or last boost purchase window, so scripts on that window can
	/// tell which boost to buy.
	/// </summary>
	public int BackBoostIndex {
		get { return _backBoostIndex; }
	}      

	/// <summary>
	/// Opens the boost purchase window for boostIndex 1 to 5 and sets the icon sprite "PropItem" +
	/// n and a fixed price label. For example, 3 gives "PropItem3" and "36". Any other value skips
	/// the switch and keeps the prefab's own icon and price, but is still stored in
	/// _backBoostIndex.
	/// </summary>
	public void ShowBoostPurchaseWindow (int boostIndex)
	{
		if (_boostPurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		// The index is stored before the prefab is cloned, so the window's scripts can already
		// read BackBoostIndex when they start.
		_backBoostIndex = boostIndex;

		_boostPurchaseWindow = Instantiate (boostPurchasePrefab) as GameObject;
		
		_boostPurchaseWindow.transform.parent = this.transform;
		
		_boostPurchaseWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_boostPurchaseWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE);

		UISprite boostIcon = _boostPurchaseWindow.transform.Find ("boostIcon").GetComponent (typeof(UISprite)) as UISprite;

		UILabel priceLabel= _boostPurchaseWindow.transform.Find ("price-Label").GetComponent (typeof(UILabel)) as UILabel;
		switch (boostIndex) {
		case 1:
			boostIcon.spriteName = "PropItem1";
			priceLabel.text = "15";
			break;
		case 2:
			boostIcon.spriteName = "PropItem2";
			priceLabel.text = "24";
			break;
		case 3:
			boostIcon.spriteName = "PropItem3";
			priceLabel.text = "36";
			break;
		case 4:
			boostIcon.spriteName = "PropItem4";
			priceLabel.text = "24";
			break;
		case 5:
			boostIcon.spriteName = "PropItem5";
			priceLabel.text = "15";
			break;
		}

		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_boostPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE), "time", tweenTime, "islocal", true, "onComplete", "OnBoostPurchaseWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Second opening leg: moves from the -40 overshoot to the resting position y 0, keeping the
	/// same z.
	/// </summary>
	void OnBoostPurchaseWindowInComplete1 ()
	{
		iTween.MoveTo (_boostPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE), "time", tweenTime, "islocal", true, "onComplete", "OnBoostPurchaseWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnBoostPurchaseWindowInComplete2 ()
	{
	}

	/// <summary>
	/// Two-leg exit for the review window, at z -56 (MESSAGE_WINDOW_Z_ORDER_1).
	/// OnCloseReviewWindowComplete2 destroys it and calls CloseDialog.
	/// </summary>
	public void CloseReviewWindow ()
	{
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_reviewWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnCloseReviewWindowComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnCloseReviewWindowComplete1 ()
	{
		iTween.MoveTo (_reviewWindow, iTween.Hash ("position", new Vector3 (0f, 1400f, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnCloseReviewWindowComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnCloseReviewWindowComplete2 ()
	{
		if (_reviewWindow != null) {
			Destroy (_reviewWindow);
			_reviewWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Opens the review request once; a repeat call while it exists is ignored.
	/// OnCloseBannerComplete2 also calls it for stages that meet its review condition. The window
	/// starts at z -56 and, in its second leg, moves to z -60.
	/// </summary>
	public void ShowReviewWindow ()
	{
		if (_reviewWindow != null) {
			return;
		}
		
		Hide ();
		
		_reviewWindow = Instantiate (reviewWindowPrefab) as GameObject;
		
		_reviewWindow.transform.parent = this.transform;
		
		_reviewWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_reviewWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_1);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_reviewWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnReviewWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnReviewWindowInComplete1 ()
	{
		Debug.Log ("OnOutComplete1 enter");
		// The target z here is MESSAGE_WINDOW_Z_ORDER (-60), not the -56 used for the first leg,
		// so the window's depth changes as it settles.
		iTween.MoveTo (_reviewWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnReviewWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnReviewWindowInComplete2 ()
	{
	}

	/// <summary>
	/// Closes the pause window at once with no exit tween, then resumes the engine. This undoes the
	/// GamePause call made in ShowPauseWindow, so the two must stay paired or the game stays
	/// paused.
	/// </summary>
	public void ClosePauseWindow ()
	{
		if (_pauseWindow != null) {
			Destroy (_pauseWindow);
			_pauseWindow = null;
		}
		
		CloseDialog ();
		GameEngine.GetInstance ().GameResume ();
	}
	
	void OnClosePauseWindowComplete1 ()
	{
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_pauseWindow, iTween.Hash ("position", new Vector3 (0f, 1400f, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnClosePauseWindowComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnClosePauseWindowComplete2 ()
	{
		if (_pauseWindow != null) {
			Destroy (_pauseWindow);
			_pauseWindow = null;
		}
		
		CloseDialog ();
		GameEngine.GetInstance ().GameResume ();
	}
	
	/// <summary>
	/// Pauses the engine before the window is created. The early return when the window already
	/// exists keeps GamePause from being called twice for a single ClosePauseWindow.
	/// </summary>
	public void ShowPauseWindow ()
	{
		if (_pauseWindow != null) {
			return;
		}
		
		Hide ();
		GameEngine.GetInstance ().GamePause ();
		
		_pauseWindow = Instantiate (pauseWindowPrefab) as GameObject;
		
		_pauseWindow.transform.parent = this.transform;
		
		_pauseWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_pauseWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_1);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_pauseWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnPauseWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnPauseWindowInComplete1 ()
	{
		iTween.MoveTo (_pauseWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnPauseWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnPauseWindowInComplete2 ()
	{
	}
	
	
	/// <summary>
	/// Starts the splash time banner's exit: dip to -40, then up to 1400. Update normally calls
	/// this after the 60-frame timer, and it can also be called directly.
	/// </summary>
	public void CloseSplashTimeBanner ()
	{
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_splashTimeBannerObject, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnCloseSplashTimeBannerComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnCloseSplashTimeBannerComplete1 ()
	{
    iTween.MoveTo (_splashTimeBannerObject, iTween.Hash ("position", new Vector3 (0f, 1400f, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnCloseSplashTimeBannerComplete2", "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Runs after the banner is off screen: destroys it, calls CloseDialog, and only then tells
	/// GameEngine that splash time starts.
	/// </summary>
	void OnCloseSplashTimeBannerComplete2 ()
	{
		if (_splashTimeBannerObject != null) {
			Destroy (_splashTimeBannerObject);
			_splashTimeBannerObject = null;
		}
		
		CloseDialog ();
		GameEngine.GetInstance ().NotifySplashTimeStart ();
	}

	/// <summary>
	/// Opens the splash time banner. It does not start the auto-close timer here;
	/// OnSplashTimeBannerInComplete2 arms it once the 0.4 s slide-in ends, so the 60 frames count
	/// only while the banner is at rest.
	/// </summary>
	public void ShowSplashTimeBanner ()
	{
		if (_splashTimeBannerObject != null) {
			return;
		}
		
		Hide ();
		
		_splashTimeBannerObject = Instantiate (splashTimeBannerPrefab) as GameObject;
		
		_splashTimeBannerObject.transform.parent = this.transform;
		
		_splashTimeBannerObject.transform.localScale = new Vector3 (1, 1, 1);
		
		_splashTimeBannerObject.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_1);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_splashTimeBannerObject, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnSplashTimeBannerInComplete1", "onCompleteTarget", this.gameObject));
	}

	void OnSplashTimeBannerInComplete1 ()
	{
		// The second leg settles at z -60 (MESSAGE_WINDOW_Z_ORDER), though the first leg used -56.
		iTween.MoveTo (_splashTimeBannerObject, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnSplashTimeBannerInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnSplashTimeBannerInComplete2 ()
	{
		// Arms the timer read by Update. Resetting the index to 0 makes every showing last the
		// full 60 frames.
		_splashTimeBanner = true;
		_splashTimeTannerIndex = 0;
	}
	//training banner
	public bool IsShowTrainingBanner ()
	{
		// True while any of the three training banner variants exists, since all of them share
		// _trainingWindow.
		return _trainingWindow != null;
	}


	/// <summary>
	/// Shows a text training banner at once, with no tween, at (targetX, targetY + 20), plus 42
	/// more when untimed and an ad banner will show. For example, targetY 0 and timed true gives y
	/// 20; timed false with an ad gives y 62. The spawn at y 1136 is replaced by the final position
	/// in the same call.
	/// </summary>
	public void ShowTrainingBannerEx (string text, bool timed, int targetX, int targetY)
	{
		if (_trainingWindow != null) {
			return;
		}
		// The flag is set before any other step; CloseTrainingBanner checks it together with
		// _trainingWindow and returns early when either is missing.
		_trainingBannerShow = true;
		Hide ();
		Debug.Log ("ShowTrainingBannerEx  enter");
		_timedFlag = timed;
	
		// Raises targetY by TRAING_IMAGE_SPREAD_ICE, whose value is 20, so every training banner
		// sits 20 units above the requested y.
		targetY += TRAING_IMAGE_SPREAD_ICE;

		trainingTargetPos = targetY;
		// Only untimed banners move up the extra 42 units, and only when AdBannerManager reports
		// that an ad will display. trainingTargetPos gets the same offset so it matches the final
		// y.
		if (!timed && AdBannerManager.WillDisplayAD ()) {
			trainingTargetPos += 42;
			targetY += 42;
		}
	
		_trainingWindow = Instantiate (trainingWindowExPrefab) as GameObject;
		_trainingWindow.transform.parent = this.transform;
		_trainingWindow.transform.localScale = new Vector3 (1, 1, 1);
		_trainingWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_TRAINING);

		UILabel m = _trainingWindow.transform.Find ("message").GetComponent (typeof(UILabel)) as UILabel;
		m.text = text;
	
		_trainingWindow.transform.localPosition = new Vector3 (targetX, targetY, MESSAGE_WINDOW_Z_ORDER_TRAINING);
	}

	/// <summary>
	/// Same placement rules as ShowTrainingBannerEx, using the image prefab, which also has an
	/// "icon" sprite chosen by imageType. Values with no case, such as 26, 0 or anything above 38,
	/// leave the prefab's default sprite.
	/// </summary>
	public void ShowImageTrainingBannerEx (string text, bool timed, int targetX, int targetY, int imageType)
	{
		if (_trainingWindow != null) {
			return;
		}
		_trainingBannerShow = true;
		Hide ();
		Debug.Log ("ShowImageTrainingBannerEx  enter");
		_timedFlag = timed;
		targetY += TRAING_IMAGE_SPREAD_ICE;
        
		trainingTargetPos = targetY;
		if (!timed && AdBannerManager.WillDisplayAD ()) {
			trainingTargetPos += 42;
			targetY += 42;
		}
		
		_trainingWindow = Instantiate (trainingImageWindowExPrefab) as GameObject;
		_trainingWindow.transform.parent = this.transform;
		_trainingWindow.transform.localScale = new Vector3 (1, 1, 1);
		_trainingWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_TRAINING);

		UISprite icon = _trainingWindow.transform.Find ("icon").GetComponent (typeof(UISprite)) as UISprite;

		// Maps each TRAING_IMAGE_* code to a sprite name. For example, TRAING_IMAGE_SAND (13)
		// gives "CubeSand2", and TRAING_IMAGE_BOWLING (38) gives "CubeBowling-Gather".
		switch (imageType) {
		case 1:
			icon.spriteName="cubeFlower3";
			break;
		case 2:
			icon.spriteName="cubeEgg4";
			break;
		case 3:
			icon.spriteName="FruitE3";
			break;
		case 4:
			icon.spriteName="CubeDiamond";
			break;
		case 5:
			icon.spriteName="CubeBug";
			break;
		case 6:
			icon.spriteName="TrappedAll";
			break;
		case 7:
			icon.spriteName="TrappedMudAll";
			break;
		case 8:
			icon.spriteName="CubeBlockBorderFix";
			break;
		case 9:
			icon.spriteName="cubePumpkin4";
			break;
		case 10:
			icon.spriteName="CubeColorMusk";
			break;
		case 11:
			icon.spriteName="CubeMusk1";
			break;
		case 12:
			icon.spriteName="CubeBlockBorder1";
			break;
		case 13:
			icon.spriteName="CubeSand2";
			break;
		case 14:
			icon.spriteName="CubeHoney";
			break;
		case 15:
			icon.spriteName="CubeMud1";
			break;
		case 16:
			icon.spriteName="CubeBallGather";
			break;
		case 17:
			icon.spriteName="CubePiggyGather";
			break;
		case 18:
			icon.spriteName="CubePowerSuper";
			break;
		case 19:
			icon.spriteName="CubePowerBomb5";
			break;
		case 20:
			icon.spriteName="CubeSpreadIce";
			break;
		case 21:
			icon.spriteName="CubeCandyBox1";
			break;
		case 22:
			icon.spriteName="CubeHatAll";
			break;
		case 23:
			icon.spriteName="CubeBallSpot";
			break;
		case 24:
			icon.spriteName="CubeEggy-1";
			break;
		case 25:
			icon.spriteName="cubePumpkin2";
			break;
		case 27:
			icon.spriteName="CubeFoam_Fix_3";
			break;
		case 28:
			icon.spriteName="CubeCandyPot_1_3";
			break;
		case 29:
			icon.spriteName="CubeWasher";
			break;
		case 30:
			icon.spriteName="CubeDiamondTotalGather";
			break;
		case 31:
			icon.spriteName="CubeFoam_normal_1";
			break;
		case 32:
			icon.spriteName="Chain1-3";
			break;
		case 33:
			icon.spriteName="CubeFoam_1_1";
			break;
		case 34:
			icon.spriteName="CubeWindmill-full";
			break;
		case 35:
			icon.spriteName="CubeUFOGather";
			break;
		case 36:
			icon.spriteName="CubeIce1-3";
			break;
		case 37:
			icon.spriteName="CubeEggyPotTotal";
			break;
		case 38:
			icon.spriteName="CubeBowling-Gather";
			break;

		}

		// Resizes the sprite to the native size of whichever sprite was chosen, so icons of
		// different sizes do not stretch to one fixed box.
		icon.MakePixelPerfect ();
        
		UILabel m = _trainingWindow.transform.Find ("message").GetComponent (typeof(UILabel)) as UILabel;
		m.text = text;
        
		_trainingWindow.transform.localPosition = new Vector3 (targetX, targetY, MESSAGE_WINDOW_Z_ORDER_TRAINING);
        
        
	}
	
	/// <summary>
	/// Same as ShowTrainingBannerEx except for the prefab (trainingWindowPrefab). Tutorial steps
	/// that also cover cubes and show a hint use this form, untimed, so the ad offset applies to
	/// them.
	/// </summary>
	public void ShowTrainingBanner (string text, bool timed, int targetX, int targetY)
	{
		if (_trainingWindow != null) {
			return;
		}
		_trainingBannerShow = true;
		Hide ();

		targetY += TRAING_IMAGE_SPREAD_ICE;

		_timedFlag = timed;

		trainingTargetPos = targetY;
		if (!timed && AdBannerManager.WillDisplayAD ()) {
			trainingTargetPos += 42;
			targetY += 42;
		}

		_trainingWindow = Instantiate (trainingWindowPrefab) as GameObject;
		_trainingWindow.transform.parent = this.transform;
		_trainingWindow.transform.localScale = new Vector3 (1, 1, 1);
		_trainingWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_TRAINING);

		UILabel m = _trainingWindow.transform.Find ("message").GetComponent (typeof(UILabel)) as UILabel;
		m.text = text;

		_trainingWindow.transform.localPosition = new Vector3 (targetX, targetY, MESSAGE_WINDOW_Z_ORDER_TRAINING);
	}

	/// <summary>
	/// Runs only when a training banner exists and _trainingBannerShow is set. It destroys the
	/// banner, uncovers every cube, calls CloseDialog, and asks GameEngine to check for pending
	/// training, so the next tutorial step can follow.
	/// </summary>
	public void CloseTrainingBanner ()
	{
		if (_trainingWindow == null) {
			return;
		}
		if (!_trainingBannerShow) {
			return;
		}
		_trainingBannerShow = false;
		if (_trainingWindow != null) {
			Destroy (_trainingWindow);
			_trainingWindow = null;
			GameEngine.GetInstance ().UnCoverAllCubes ();

		}
		
		CloseDialog ();
		GameEngine.GetInstance ().CheckTrainingPending ();
	}

	public void CheckNextTrainingStepForStage4 ()
	{
	}
	
	public void CheckNextTrainingStepForStage3 ()
	{
	}
	
	/// <summary>
	/// Moves the tutorial forward after ShowStageTargetBanner set magicStepIndex to 1. It picks the
	/// branch from the current stage and step. Most listed stages go from 1 to 2 with a timed
	/// banner and uncover all cubes. Stages 4 and 121 take three steps: step 1 shows another
	/// covered hint, and step 2 shows the closing banner. The Show call returns early if a training
	/// banner is still open, but magicStepIndex still advances. Stages not listed are ignored.
	/// </summary>
	public void CheckNextTrainingStep ()
	{
		if (UserManager.GetInstance ().Stage == 1 && magicStepIndex == 1) {
			Debug.Log ("Check this line???");
			ShowTrainingBannerEx ("Good job! Go on and collect required blocks to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			magicStepIndex = 2;
		} else if (UserManager.GetInstance ().Stage == 2 && magicStepIndex == 1) {
			ShowTrainingBannerEx ("Good job! You can click the rocket to invoke power!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			magicStepIndex = 2;
		} else if (UserManager.GetInstance ().Stage == 3 && magicStepIndex == 1) {
			ShowTrainingBannerEx ("Good job! You can click the bomb to invoke power!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			magicStepIndex = 2;
		} else if (UserManager.GetInstance ().Stage == 4 && magicStepIndex == 1) {
			// Stage 4's middle step is untimed and covers every cube except the ones passed in,
			// with a swap hint (second argument true), before stage 4's final step.
			ShowTrainingBanner ("Swap this super block with a normal block will collect all the target blocks!", false, 10, -130);
			magicStepIndex = 2;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,4,2,5});
			GameHint.GetInstance ().Show (new int[]{2,4,2,5}, true);
		} else if (UserManager.GetInstance ().Stage == 4 && magicStepIndex == 2) {
			ShowTrainingBannerEx ("Good job! Collect required block to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			magicStepIndex = 3;
		} else if (UserManager.GetInstance ().Stage == 5 && magicStepIndex == 1) {
			ShowTrainingBannerEx ("Good job! You can click the bomb to invoke power!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			magicStepIndex = 2;
		} else if (UserManager.GetInstance ().Stage == 6 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowTrainingBannerEx ("Great! Break all ice blocks and collect required blocks to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 7 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowTrainingBannerEx ("Great! Go on and collect required blocks to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 14 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowTrainingBannerEx ("Great! Collect required blocks to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 21 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowImageTrainingBannerEx ("Great! Collect sprouts and other required blocks to finish this level!", true, 0, 0, 1);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 27 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowImageTrainingBannerEx ("Great! Collect birds and other required blocks to finish this level!", true, 0, 0, 2);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 34 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowTrainingBannerEx ("Great! Collect required blocks to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 42 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowTrainingBannerEx ("Great! Collect required blocks to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 68 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowTrainingBannerEx ("Great! Collect required blocks to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 82 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowTrainingBannerEx ("Great! Collect required blocks to finish this level!", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 121 && magicStepIndex == 1) {
			// Stage 121's middle step reuses the same position and cube list as its first step in
			// ShowStageTargetBanner.
			ShowTrainingBanner ("Make again to collect a UFO!", false, 80, -175);
			magicStepIndex = 2;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,4,2,5,1,4});
			GameHint.GetInstance ().Show (new int[]{2,5,2,5}, false);
		} else if (UserManager.GetInstance ().Stage == 121 && magicStepIndex == 2) {
			magicStepIndex = 3;
			ShowTrainingBannerEx ("Great! Collect required items to finish this level.", true, 0, 0);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 211 && magicStepIndex == 1) {
			magicStepIndex = 2;
			// Passes the named constant instead of a literal. It goes through the same switch as
			// the literal 1 and 2 used for stages 21 and 27.
			ShowImageTrainingBannerEx ("Great! Clear all the sand!", true, 0, 0, TRAING_IMAGE_SAND);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		} else if (UserManager.GetInstance ().Stage == 251 && magicStepIndex == 1) {
			magicStepIndex = 2;
			ShowImageTrainingBannerEx ("Great! Match related cubes to gather honey.", true, 0, 0, TRAING_IMAGE_HONEY);
			GameEngine.GetInstance ().UnCoverAllCubes ();
		}
	}

	public bool IsShowStargetTargetBanner ()
	{
		return _stageTargetBanner != null;
	}

	/// <summary>
	/// Closes the stage target banner at once. It skips the guards and the tween and runs the final
	/// close callback directly, which destroys the banner and runs the review check, boost hint and
	/// startup view move. _showBanner is left as it was, so a running Update timer may later call
	/// CloseStageTargetBanner, which then returns because the banner is null.
	/// </summary>
	public void CloseStageTargetBannerIm ()
	{
		OnCloseBannerComplete2 ();
	}
	
	/// <summary>
	/// Starts the animated close only when the banner exists, has finished sliding in, and is not
	/// already closing. This keeps the Update timer and any direct call from starting a second
	/// close tween.
	/// </summary>
	public void CloseStageTargetBanner ()
	{
		if (_stageTargetBanner == null) {
			return;
		}
		if (_showingStageTargetBanner) {
			return;
		}
		if (_bannerClosing) {
			return;
		}
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		_bannerClosing = true;
		iTween.MoveTo (_stageTargetBanner, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnCloseBannerComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnCloseBannerComplete1 ()
	{
		iTween.MoveTo (_stageTargetBanner, iTween.Hash ("position", new Vector3 (0f, 1400f, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnCloseBannerComplete2", "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// After the banner leaves, this may open the review window. It needs a stage that is a
	/// multiple of 4, above 9, not 16 (the value of TRAING_IMAGE_BALL), and a review reward not yet
	/// given. For example, stage 12 qualifies, while 8 and 16 do not. The boost hint check and the
	/// startup view move run in every case.
	/// </summary>
	void OnCloseBannerComplete2 ()
	{
		_bannerClosing = false;
		if (_stageTargetBanner != null) {
			Destroy (_stageTargetBanner);
			_stageTargetBanner = null;
		}

		CloseDialog ();
		if ( UserManager.GetInstance().Stage % 4 == 0 &&  UserManager.GetInstance().Stage > 9 && UserManager.GetInstance().Stage != TRAING_IMAGE_BALL &&  UserRewardManager.GetInstance().ReviewRewarded == false)
    {
        ShowReviewWindow();
    }

    GameBottomBannerView.GetInstance().CheckBoostHint();
    GameEngine.GetInstance().StartupViewWindowMove();
	}

	/// <summary>
	/// Reads the per-stage record. A missing key defaults to 0, so a stage that was never recorded
	/// counts as untrained.
	/// </summary>
	public bool IsStageTrained (int t)
	{
		int ret = PlayerPrefs.GetInt (STAGE_TRAINED_RECORD_PREFIX + t, 0);
		return ret == 1;
	}

	/// <summary>
	/// Writes 1 and saves PlayerPrefs at once, so the record survives even if the app is closed
	/// before its next save.
	/// </summary>
	public void SetStageTrained (int t)
	{
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + t, 1);
		PlayerPrefs.Save ();
      
	}

	/// <summary>
	/// Writes 0 for a fixed list of stages only. Other stages that SetStageTrained records, such as
	/// 68 or 121, keep their value. The keys stay in PlayerPrefs, and IsStageTrained reads 0 as
	/// untrained.
	/// </summary>
	public void ResetStageTrainFlag ()
	{
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix1", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix2", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix3", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix4", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix5", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix6", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix7", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix10", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix13", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix14", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix21", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix27", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix34", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix42", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix43", 0);
		PlayerPrefs.SetInt ("StageTrainedRecordPrefix202", 0);
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// Either starts a tutorial or shows the stage goal. On a stage with a tutorial branch whose
	/// record is not set, it shows a training banner and returns without the goal banner.
	/// Covered-hint branches set magicStepIndex to 1 and record the stage. Image-only branches,
	/// such as 10, 20 and 30, neither set magicStepIndex nor record the stage, so IsStageTrained
	/// stays false for them and their banner shows on every entry.
	/// </summary>
	public void ShowStageTargetBanner ()
	{      
		
		if (UserManager.GetInstance ().Stage == 1 && !IsStageTrained (1)) {
			ShowTrainingBanner ("Press 2 or more blocks to destory!", false, -40, -50);
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,3,3,3,3,4,3,5});
			GameHint.GetInstance ().Show (new int[]{3,3,3,3}, false);
	        
			magicStepIndex = 1;
			SetStageTrained (1);
			return;
		} else if (UserManager.GetInstance ().Stage == 2 && !IsStageTrained (2)) {
			// String concatenation puts the number into the text: "Click 5 or more blocks will
			// generate a row/colum rocket!".
			ShowTrainingBanner ("Click " + 5 + " or more blocks will generate a row/colum rocket!", false, 0, -60);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,3,2,4,2,5,3,3,3,4,3,5});
			GameHint.GetInstance ().Show (new int[]{2,4,2,4}, false);
			SetStageTrained (2);
			return;
		} else if (UserManager.GetInstance ().Stage == 3 && !IsStageTrained (3)) {
			ShowTrainingBanner ("Click " + 7 + " or more blocks will generate a 3x3 bomb block!", false, 0, -120);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,3,2,4,2,5,2,6,3,3,3,4,3,5,3,6});
			GameHint.GetInstance ().Show (new int[]{2,4,2,4}, false);
			SetStageTrained (3);
			return;
		} else if (UserManager.GetInstance ().Stage == 4 && !IsStageTrained (4)) {
			ShowTrainingBanner ("Click " + 9 + " or more blocks will generate a super block!", false, 40, -100);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,3,2,4,2,5,2,6,3,3,3,4,3,5,3,6,4,3,4,4});
			// Stage 4 makes two covering calls in order: first covering all cubes except the ones
			// listed, then CoverCubesEx with a second list.
			GameEngine.GetInstance ().CoverCubesEx (new int[]{2,3,2,5,2,6,3,3,3,4,3,5,3,6,4,3,4,4,4,5,4,6});
			GameHint.GetInstance ().Show (new int[]{2,4,2,4}, false);
			SetStageTrained (4);
			return;
		} else if (UserManager.GetInstance ().Stage == 5 && !IsStageTrained (5)) {
			// The number in this text comes from TRAING_IMAGE_MUSK, whose value is 11, so the
			// banner reads "Click 11 or more blocks...".
			ShowTrainingBanner ("Click " + TRAING_IMAGE_MUSK + " or more blocks will generate a 5x5 bomb block!", false, 10, -90);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,3,2,4,2,5,2,6,3,3,3,4,3,5,3,6,4,3,4,4,4,5,4,6});
			GameHint.GetInstance ().Show (new int[]{2,4,2,4}, false);
			SetStageTrained (5);
			return;
		} else if (UserManager.GetInstance ().Stage == 6 && !IsStageTrained (6)) {
			ShowTrainingBanner ("Match blocks will break the ice block nearby!", false, -30, -130);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,3,2,4,3,3,3,4});
			GameHint.GetInstance ().Show (new int[]{2,4,2,4}, false);
			SetStageTrained (6);
			return;
		} else if (UserManager.GetInstance ().Stage == 7 && !IsStageTrained (7)) {
			ShowTrainingBanner ("Swap tow power blocks will generate super power!", false, 10, -160);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,3,2,4});
			GameHint.GetInstance ().Show (new int[]{2,3,2,4}, true);
			SetStageTrained (7);
			return;
		} else if (UserManager.GetInstance ().Stage == 10 && !IsStageTrained (10)) {
			ShowImageTrainingBannerEx ("Collect bubbles by matching blocks!", true, 0, 0, 15);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 14 && !IsStageTrained (14)) {
			ShowTrainingBanner ("Match blocks to break iron frames!", false, 40, -120);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,3,2,4,2,5,3,4});
			GameHint.GetInstance ().Show (new int[]{2,4,2,4}, false);
			SetStageTrained (14);
			return;
		} else if (UserManager.GetInstance ().Stage == 20 && !IsStageTrained (20)) {
			ShowImageTrainingBannerEx ("Collect balls by matching blocks nearby!", true, 0, 0, 16);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 30 && !IsStageTrained (30)) {
			ShowImageTrainingBannerEx ("Collect piggy by power!", true, 0, 0, 17);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 36 && !IsStageTrained (36)) {
			ShowImageTrainingBannerEx ("You need generate and collect 2 super blocks for this level!", true, 0, 0, TRAING_IMAGE_SUPER_BLOCK);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 42 && !IsStageTrained (42)) {
			ShowTrainingBanner ("Match blocks to collect the foam block nearby!", false, 40, -160);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{1,3,1,4,2,3,2,4});
			GameHint.GetInstance ().Show (new int[]{2,3,2,3}, false);
			SetStageTrained (42);
			return;
		} else if (UserManager.GetInstance ().Stage == 49 && !IsStageTrained (49)) {
			ShowImageTrainingBannerEx ("Generate and collect 1 Explosives Barrel for this level!", true, 0, 0, TRAING_IMAGE_BOMB5);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 62 && !IsStageTrained (62)) {
			ShowImageTrainingBannerEx ("Destroy this ice ASAP or it will spread out!", true, 0, 0, TRAING_IMAGE_SPREAD_ICE);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 68 && !IsStageTrained (68)) {
			ShowTrainingBanner ("Match purple blocks to collect the purple foam block!", false, 140, 180);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{7,5,7,6,6,5,6,6});
			GameHint.GetInstance ().Show (new int[]{7,5,7,6}, false);
			SetStageTrained (68);
			return;
		} else if (UserManager.GetInstance ().Stage == 80 && !IsStageTrained (80)) {
			ShowImageTrainingBannerEx ("Collect candies from the candy box!", true, 0, 0, 21);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 90 && !IsStageTrained (90)) {
			ShowImageTrainingBannerEx ("Collet hat by matching nearby!", true, 0, 0, 22);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 97 && !IsStageTrained (97)) {
			ShowImageTrainingBannerEx ("Collect flowers by matching nearby three times", true, 0, 0, 1);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 121 && !IsStageTrained (121)) {
			ShowTrainingBanner ("Make a match nearby to light the UFO!", false, 80, -175);
			magicStepIndex = 1;
			GameEngine.GetInstance ().CoverCubesExceptPos (new int[]{2,4,2,5,1,4});
			GameHint.GetInstance ().Show (new int[]{2,5,2,5}, false);
			SetStageTrained (121);
			return;
		}       
      	else if (UserManager.GetInstance ().Stage == 135 && !IsStageTrained (135)) {
			ShowImageTrainingBannerEx ("Match neaby a \"Ball Barrel\" to generate color balls to collect!", true, 0, 0, 23);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 150 && !IsStageTrained (150)) {
			ShowImageTrainingBannerEx ("Match neaby an \"Egg\" to make it bird and collect it!", true, 0, 0, 24);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 165 && !IsStageTrained (165)) {
			ShowImageTrainingBannerEx ("This iron block only can be destroyed by rocket or bomb power!", true, 0, 0, 27);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 201 && !IsStageTrained (201)) {
			ShowImageTrainingBannerEx ("Candy Pot can be destroyed by matching same color nearby or a rocket/bomb!", true, 0, 0, 28);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 225 && !IsStageTrained (225)) {
			ShowImageTrainingBannerEx ("Candy Pot can be destroyed by matching same color nearby or a rocket/bomb!", true, 0, 0, 29);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 276 && !IsStageTrained (276)) {
			ShowImageTrainingBannerEx ("Egg Generator can make eggs by matching nearby!", true, 0, 0, 37);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 301 && !IsStageTrained (301)) {
			ShowImageTrainingBannerEx ("Knock all bowling bottles out by matching nearby!", true, 0, 0, 38);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		} else if (UserManager.GetInstance ().Stage == 309 && !IsStageTrained (309)) {
			ShowImageTrainingBannerEx ("Matching nearby a windmill will color it's leave. Color all leaves to collect the windmill!", true, 0, 0, 34);
			GameEngine.GetInstance ().UnCoverAllCubes ();
			return;
		}
		// This guard comes after the tutorial branches, so a tutorial is always checked before a
		// second goal banner is refused.
		if (_stageTargetBanner != null) {
			return;
		}
		
		Hide ();
		
		_stageTargetBanner = Instantiate (stageTargetBannerPrefab) as GameObject;
		
		_stageTargetBanner.transform.parent = this.transform;
		
		_stageTargetBanner.transform.localScale = new Vector3 (1, 1, 1);
		
		_stageTargetBanner.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_1);
		
		// The banner prefab's StageTargetGatherObj shows boss content for stage mode 13 and gather
		// content for any other mode.
		StageTargetGatherObj g = _stageTargetBanner.GetComponent (typeof(StageTargetGatherObj)) as StageTargetGatherObj;
		if (StageManager.GetInstance ().StageMode == 13) {
			g.ShowBoss ();
		} else {
			g.ShowGather ();
		}
		
		UILabel m = _stageTargetBanner.transform.Find ("Label").GetComponent (typeof(UILabel)) as UILabel;
		
		// Only modes 3 and 13 replace the label; other modes keep the prefab's text. In mode 3 the
		// move count is added only when positive. For example, 25 moves gives "Gather required
		// blocks\nYou have 25 moves", and 0 moves gives only the first line.
		switch (StageManager.GetInstance ().StageMode) {
		case 3:
			m.text = "Gather required blocks";
			if (StageManager.GetInstance ().StageMoves > 0) {
				m.text = m.text + "\nYou have " + StageManager.GetInstance ().StageMoves + " moves";
			}
			break;

		case 13:
			m.text = "Beat the gummy boss!";
			break;
		}
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_stageTargetBanner, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true, "onComplete", "OnBannerInComplete1", "onCompleteTarget", this.gameObject));
		// The flag is set after the tween starts and is cleared in OnBannerInComplete2. Until
		// then, CloseStageTargetBanner returns early.
		_showingStageTargetBanner = true;
	}
	
	void OnBannerInComplete1 ()
	{
		iTween.MoveTo (_stageTargetBanner, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnBannerInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnBannerInComplete2 ()
	{
		// Arms Update's 120-frame auto-close from the moment the banner settles, and from then on
		// allows CloseStageTargetBanner to run.
		_showBanner = true;
		_bannerIndex = 0;
		_showingStageTargetBanner = false;
	}
	
	//cross promotion banner
	private int _crossPromotionIndex = 0;
	
	/// <summary>
	/// Index of the promotion being shown. ShowCrossPromotionWindow sets it and builds the snapshot
	/// sprite name from it; for example, 2 gives "CP_2".
	/// </summary>
	public int CrossPromotionIndex {
		get{ return _crossPromotionIndex; }
		set{ _crossPromotionIndex = value; }
	}
	
	/// <summary>
	/// Destroys the window at once with no exit tween, then calls CloseDialog. The setting, daily
	/// spin, limit offer, friend request and purchase windows close the same way.
	/// </summary>
	public void CloseCrossPromotionWindow ()
	{
		if (_crossPromotionWindow != null) {
			Destroy (_crossPromotionWindow);
			_crossPromotionWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Unlike most Show methods, this one plays no sound before the slide-in. The window uses the
	/// -80 depth that it shares with the setting window.
	/// </summary>
	public void ShowCrossPromotionWindow (int cIndex)
	{
		if (_crossPromotionWindow != null) {
			return;
		}
		
		Hide ();
		
		CrossPromotionIndex = cIndex;
		
		_crossPromotionWindow = Instantiate (crossPromitionWindowPrefab) as GameObject;
		
		_crossPromotionWindow.transform.parent = this.transform;
		
		_crossPromotionWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_crossPromotionWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_CROSSPROMOTION_WINDOW);
		
		UISprite s = _crossPromotionWindow.transform.Find ("snapshot").GetComponent (typeof(UISprite)) as UISprite;
		s.spriteName = "CP_" + CrossPromotionIndex;
		
		iTween.MoveTo (_crossPromotionWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_CROSSPROMOTION_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnCrossPromotionWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnCrossPromotionWindowInComplete1 ()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo (_crossPromotionWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_CROSSPROMOTION_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnCrossPromotionWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnCrossPromotionWindowInComplete2 ()
	{
	}
	
	//settingwindow
	public void CloseSettingWindow ()
	{
		if (_settingWindow != null) {
			Destroy (_settingWindow);
			_settingWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowSettingWindow ()
	{
		if (_settingWindow != null) {
			return;
		}
		
		Hide ();
		
		_settingWindow = Instantiate (settingWindowPrefab) as GameObject;
		
		_settingWindow.transform.parent = this.transform;
		
		_settingWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_settingWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_SETTING_WINDOW);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_settingWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_SETTING_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnSettingWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnSettingWindowInComplete1 ()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo (_settingWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_SETTING_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnSettingWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnSettingWindowInComplete2 ()
	{
	}
	
	//miikwindow
	public void CloseMiikWindow ()
	{
		if (_miikWindow != null) {
			Destroy (_miikWindow);
			_miikWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowMiikWindow ()
	{
		if (_miikWindow != null) {
			return;
		}
		
		Hide ();
		
		_miikWindow = Instantiate (miikWindowPrefab) as GameObject;
		
		_miikWindow.transform.parent = this.transform;
		
		_miikWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_miikWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_miikWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnMiikWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnMiikWindowInComplete1 ()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo (_miikWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnMiikWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnMiikWindowInComplete2 ()
	{
	}

	//daily spin
	public void CloseDailySpinWindow ()
	{
		if (_dailySpinWindow != null) {
			Destroy (_dailySpinWindow);
			_dailySpinWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowDailySpinWindow ()
	{
		if (_dailySpinWindow != null) {
			return;
		}
		
		Hide ();
		
		_dailySpinWindow = Instantiate (dailySpinWindowPrefab) as GameObject;
		
		_dailySpinWindow.transform.parent = this.transform;
		
		_dailySpinWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_dailySpinWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_dailySpinWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnDailySpinWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnDailySpinWindowInComplete1 ()
	{
		iTween.MoveTo (_dailySpinWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnDailySpinWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnDailySpinWindowInComplete2 ()
	{
	}
	
	//LimitOffer window
	public void CloseLimitOfferWindow ()
	{
		if (_LimitOfferWindow != null) {
			Destroy (_LimitOfferWindow);
			_LimitOfferWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Does nothing unless the limit-time offer is enabled. OfferNotifyed is set to true before the
	/// window is built, so the offer counts as notified as soon as this passes its guards.
	/// </summary>
	public void ShowLimitOfferWindow ()
	{
		if (!LimitTimeProductManager.GetInstance ().IsOfferEnable ()) {
			return;
		}
		
		if (_LimitOfferWindow != null) {
			return;
		}
		
		Hide ();
		
		LimitTimeProductManager.GetInstance ().OfferNotifyed = true;
		
		_LimitOfferWindow = Instantiate (limitOfferWindowPrefab) as GameObject;
		
		_LimitOfferWindow.transform.parent = this.transform;
		
		_LimitOfferWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_LimitOfferWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_LimitOfferWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnLimitOfferWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnLimitOfferWindowInComplete1 ()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo (_LimitOfferWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnLimitOfferWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnLimitOfferWindowInComplete2 ()
	{
	}

	//friend application window
	public const int FRIEND_APP_REQUEST_TYPE_NONE = 0;
	/// <summary>
	/// Request kinds for the friend request window. ShowFriendAppRequest stores the caller's value
	/// in friendAppRequestType; friendId and appRequestMessage hold that request's id and text.
	/// </summary>
	public const int FRIEND_APP_REQUEST_TYPE_LIFE = 1;
	public const int FRIEND_APP_REQUEST_TYPE_LIFE_CONFIRM = 2;
	private int friendAppRequestType = FRIEND_APP_REQUEST_TYPE_NONE;
	private string friendId;
	private string appRequestMessage;

	public void ConfirmFriendAppRequest ()
	{
	}
	
	public void CloseFriendAppRequest ()
	{
		if (_friendAppRequestWindow != null) {
			Destroy (_friendAppRequestWindow);
			_friendAppRequestWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// A null message keeps the text stored by the previous request, so a later request without a
	/// message shows the old text. A null friendName is looked up from the leaderboard panel by
	/// fid. _type becomes MESSAGE_WINDOW_PRUCHASE_CORNS.
	/// </summary>
	public void ShowFriendAppRequest (string fid, string friendName, string message, int requestType)
	{
		if (_friendAppRequestWindow != null) {
			return;
		}
		
		Hide ();
		
		if (message != null) {
			appRequestMessage = message;
		}
		
		friendId = fid;
		
		Debug.Log ("ShowFriendAppRequest  request type=" + requestType);
		if (friendName == null) {
			friendName = FacebookLeaderboardPannel.GetInstance ().GetFriendNameByFacebookId (fid);
		}
		
		_friendAppRequestWindow = Instantiate (friendAppRequestWindowPrefab) as GameObject;
		
		_friendAppRequestWindow.transform.parent = this.transform;
		
		_friendAppRequestWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_friendAppRequestWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER);
		
		UILabel m;
		UILabel fnLabel = _friendAppRequestWindow.transform.Find ("FriendName-Label").GetComponent (typeof(UILabel)) as UILabel;
		m = _friendAppRequestWindow.transform.Find ("Message-Label").GetComponent (typeof(UILabel)) as UILabel;
		
		UITexture pt = _friendAppRequestWindow.transform.Find ("FriendProfile-Texture").GetComponent (typeof(UITexture)) as UITexture;
		
		fnLabel.text = friendName;
		m.text = appRequestMessage;
		
		Texture2D t = UserProfileImageManager.GetInstance ().GetProfile (fid);
		// Unity objects convert to false when null or destroyed. If a profile texture is cached, a
		// new material with the "Unlit/Transparent Colored" shader is made on every call;
		// otherwise the player's default material is used.
		if (t) {
			pt.material = new Material (Shader.Find ("Unlit/Transparent Colored"));
			pt.material.mainTexture = t;
		} else {
			pt.material = FacebookPlayer.GetInstance ()._playerMDefault;
		}
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		friendAppRequestType = requestType;
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		
		iTween.MoveTo (_friendAppRequestWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnFriendAppRequestInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnFriendAppRequestInComplete1 ()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo (_friendAppRequestWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true, "onComplete", "OnFriendAppRequestInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnFriendAppRequestInComplete2 ()
	{
		
	}
	
	public void StageFailedClose ()
	{
		if (_stageFailedWindow != null) {
			Destroy (_stageFailedWindow);
			_stageFailedWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Shows the stage failed window only when neither it nor the out-of-moves window is open.
	/// Unless userExit is true, moves must also be used up. For example, with 3 moves left and
	/// userExit false nothing happens; with userExit true the window appears. ShowOutMovesWindow
	/// checks for this window in the same way.
	/// </summary>
	public void StageFailed (bool userExit = false)
	{
		if (_stageFailedWindow != null) {
			return;
		}

		if (_outMovesWindow != null) {
			return;
		}

		if (!userExit && StageManager.GetInstance ().StageMoves > 0) {
			return;
		}
		
		Hide ();
		
		_stageFailedWindow = Instantiate (stageFailedWindowPrefab) as GameObject;
		
		_stageFailedWindow.transform.parent = this.transform;
		
		_stageFailedWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_stageFailedWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_7);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_stageFailedWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_7), "time", tweenTime, "islocal", true, "onComplete", "OnStageFailedInComplete", "onCompleteTarget", this.gameObject));
	}
	
	void OnStageFailedInComplete ()
	{
		iTween.MoveTo (_stageFailedWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_7), "time", tweenTime, "islocal", true, "onComplete", "OnStageFailedOutComplete", "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Runs when the slide-in ends. LifeManager hears about the failure only once the window is
	/// visible. The first-failure training banner then shows, and SetFirstFailedTrained records it
	/// so the banner does not repeat.
	/// </summary>
	void OnStageFailedOutComplete ()
	{
		LifeManager.GetInstance ().NotifyStageFailed ();
		if (LifeManager.GetInstance ().IsFirstFailling () && !LifeManager.GetInstance ().IsFirstFailedTrained ()) {
			ShowTrainingBannerEx ("You Failed! Don't worry! You will not lose you life in the first one hour!", true, 0, 0);
			LifeManager.GetInstance ().SetFirstFailedTrained ();
		}
	}
	
	public int PurchaseBoosterIndex {
		get{ return purchaseBoosterIndex; }
	}
	
	public void PurchaseLifeClose ()
	{
		if (_lifePurchaseWindow != null) {
			Destroy (_lifePurchaseWindow);
			_lifePurchaseWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// The life purchase window starts at local (0, -70, 0), not at y 1136. The short tween goes
	/// from -70 to -40, then to 0, while z moves to -70.
	/// </summary>
	public void PurchaseLife ()
	{
		if (_lifePurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		_lifePurchaseWindow = Instantiate (lifePurchaseWindowPrefab) as GameObject;
		
		_lifePurchaseWindow.transform.parent = this.transform;
		
		_lifePurchaseWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_lifePurchaseWindow.transform.localPosition = new Vector3 (0, -70);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_lifePurchaseWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_PURCHASE_LIFE), "time", tweenTime, "islocal", true, "onComplete", "OnPurchaseLifeInComplete", "onCompleteTarget", this.gameObject));
	}
	
	void OnPurchaseLifeInComplete ()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo (_lifePurchaseWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_PURCHASE_LIFE), "time", tweenTime, "islocal", true, "onComplete", "OnPurchaseLifeOutComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnPurchaseLifeOutComplete2 ()
	{
	}

	public const int PURCHASE_DIAMOND_POS_Y = 0;
	
	public void PurchaseDiamondsClose ()
	{
		if (_diamondPurchaseWindow != null) {
			Destroy (_diamondPurchaseWindow);
			_diamondPurchaseWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Closes the life purchase window (PurchaseLifeClose, which also calls CloseDialog) before
	/// opening, so the diamond window replaces it rather than stacking on it.
	/// </summary>
	public void PurchaseDiamonds ()
	{
		if (_diamondPurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		PurchaseLifeClose ();
		
		_diamondPurchaseWindow = Instantiate (purchaseDiamondsWindowPrefab) as GameObject;
		
		_diamondPurchaseWindow.transform.parent = this.transform;
		
		_diamondPurchaseWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_diamondPurchaseWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_diamondPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, 0 - boundValue, MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS), "time", tweenTime, "islocal", true, "onComplete", "OnPurchaseDiamondsInComplete", "onCompleteTarget", this.gameObject));
	}
	
	void OnPurchaseDiamondsInComplete ()
	{
		iTween.MoveTo (_diamondPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS), "time", tweenTime, "islocal", true, "onComplete", "OnPurchaseDiamondsOutComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnPurchaseDiamondsOutComplete2 ()
	{
	}
	
	public void PurchaseCoinsClose ()
	{
		if (_coinsPurchaseWindow != null) {
			Destroy (_coinsPurchaseWindow);
			_coinsPurchaseWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Also replaces the life purchase window first. The coins window uses
	/// MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS (-70), the same depth as the diamond window.
	/// </summary>
	public void PurchaseCoins ()
	{
		if (_coinsPurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		PurchaseLifeClose ();
		
		_coinsPurchaseWindow = Instantiate (purchaseCoinsWindowPrefab) as GameObject;
		
		_coinsPurchaseWindow.transform.parent = this.transform;
		
		_coinsPurchaseWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_coinsPurchaseWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_coinsPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS), "time", tweenTime, "islocal", true, "onComplete", "OnPurchaseCoinsInComplete", "onCompleteTarget", this.gameObject));
	}
	
	void OnPurchaseCoinsInComplete ()
	{
		iTween.MoveTo (_coinsPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS), "time", tweenTime, "islocal", true, "onComplete", "OnPurchaseCoinsOutComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnPurchaseCoinsOutComplete2 ()
	{
	}
	
	public void CloseEmailWindow ()
	{
		if (_emailWindow != null) {
			Destroy (_emailWindow);
			_emailWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowEmailWindow ()
	{
		if (_emailWindow != null) {
			return;
		}
		
		Hide ();
		
		_emailWindow = Instantiate (emailWindowPrefab) as GameObject;
		
		_emailWindow.transform.parent = this.transform;
		
		_emailWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_emailWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_EMAIL);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_emailWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_EMAIL), "time", tweenTime, "islocal", true, "onComplete", "OnEmailWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnEmailWindowInComplete1 ()
	{
		iTween.MoveTo (_emailWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_EMAIL), "time", tweenTime, "islocal", true, "onComplete", "OnEmailWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnEmailWindowInComplete2 ()
	{
	}

	//first purchase window
	public void CloseFirstPurchaseSplashWindow ()
	{
		if (_firstPurchaseFlashWindow != null) {
			Destroy (_firstPurchaseFlashWindow);
			_firstPurchaseFlashWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowFirstPurchaseSplashWindow ()
	{
		if (_firstPurchaseFlashWindow != null) {
			return;
		}
		
		Hide ();
		
		_firstPurchaseFlashWindow = Instantiate (firstPurchaseFlashWindowPrefab) as GameObject;
		
		_firstPurchaseFlashWindow.transform.parent = this.transform;
		
		_firstPurchaseFlashWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_firstPurchaseFlashWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_FIRST_PURCHASE_SLASH);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_firstPurchaseFlashWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_FIRST_PURCHASE_SLASH), "time", tweenTime, "islocal", true, "onComplete", "OnFirstPurchaseSplashWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnFirstPurchaseSplashWindowInComplete1 ()
	{
		iTween.MoveTo (_firstPurchaseFlashWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_FIRST_PURCHASE_SLASH), "time", tweenTime, "islocal", true, "onComplete", "OnFirstPurchaseSplashWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnFirstPurchaseSplashWindowInComplete2 ()
	{
	}

	//christmas purchase window
	public void CloseChristmasPurchaseSplashWindow ()
	{
		if (_christmasPurchaseFlashWindow != null) {
			Destroy (_christmasPurchaseFlashWindow);
			_christmasPurchaseFlashWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Shows the amount with a plus sign, so 500 becomes "+500".
	/// </summary>
	public void ShowChristmasPurchaseSplashWindow (int amt)
	{
		if (_christmasPurchaseFlashWindow != null) {
			return;
		}
		
		Hide ();
		
		_christmasPurchaseFlashWindow = Instantiate (christmasPurchaseFlashWindowPrefab) as GameObject;
		
		_christmasPurchaseFlashWindow.transform.parent = this.transform;
		
		_christmasPurchaseFlashWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_christmasPurchaseFlashWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE_SLASH);
		
		UILabel amtLabel = _christmasPurchaseFlashWindow.transform.Find ("AmtLabel").GetComponent (typeof(UILabel)) as UILabel;

		amtLabel.text = "+" + amt;
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_christmasPurchaseFlashWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE_SLASH), "time", tweenTime, "islocal", true, "onComplete", "OnChristmasPurchaseSplashWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnChristmasPurchaseSplashWindowInComplete1 ()
	{
		iTween.MoveTo (_christmasPurchaseFlashWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE_SLASH), "time", tweenTime, "islocal", true, "onComplete", "OnChristmasPurchaseSplashWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnChristmasPurchaseSplashWindowInComplete2 ()
	{
	}

	//bonus flash window
	public const int BONUS_TYPE_COINS = 1;
	public const int BONUS_TYPE_DIAMOND = 2;
	public const int BONUS_TYPE_PROP1 = 3;
	public const int BONUS_TYPE_PROP2 = 4;
	public const int BONUS_TYPE_PROP3 = 5;
	public const int BONUS_TYPE_PROP4 = 6;
	public const int BONUS_TYPE_LIFE = 7;

	public void CloseBonusFlashWindow ()
	{
		if (_bonusFlashWindow != null) {
			Destroy (_bonusFlashWindow);
			_bonusFlashWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// bonusType 1 to 7 (the BONUS_TYPE_* codes) chooses the icon sprite and sets its local scale
	/// to fixed values per type. Any other type keeps the prefab's icon. The title changes only
	/// when spinBonus is true. The amount label gets a space: 5 gives "+ 5".
	/// </summary>
	public void ShowBonusFlashWindow (int bonusType, int bonusAmount, bool spinBonus = false)
	{
		if (_bonusFlashWindow != null) {
			return;
		}
		
		Hide ();
		
		_bonusFlashWindow = Instantiate (bonusFlashWindowPrefab) as GameObject;
		
		_bonusFlashWindow.transform.parent = this.transform;
		
		_bonusFlashWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_bonusFlashWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_BONUS_FLASH);
		
		UISprite bonusIcon = _bonusFlashWindow.transform.Find ("bonusIcon").GetComponent (typeof(UISprite)) as UISprite;
		UILabel bonusAmountLabel = _bonusFlashWindow.transform.Find ("bonusAmount").GetComponent (typeof(UILabel)) as UILabel;
		UILabel titleLabel = _bonusFlashWindow.transform.Find ("TitleLabel").GetComponent (typeof(UILabel)) as UILabel;
		if (spinBonus) {
			titleLabel.text = "Spin Bonus";
		}
		
		switch (bonusType) {
		case BONUS_TYPE_COINS:
			bonusIcon.spriteName = "PopWindowCoins";
			bonusIcon.transform.localScale = new Vector3 (130, 108, 1);
			break;
		case BONUS_TYPE_DIAMOND:
			bonusIcon.spriteName = "PopWindowCash";
			bonusIcon.transform.localScale = new Vector3 (133, 113, 1);
			break;
		case BONUS_TYPE_PROP1:
			bonusIcon.spriteName = "PropItem1";
			bonusIcon.transform.localScale = new Vector3 (150, 150, 1);
			break;
		case BONUS_TYPE_PROP2:
			bonusIcon.spriteName = "PropItem2";
			bonusIcon.transform.localScale = new Vector3 (150, 150, 1);
			break;
		case BONUS_TYPE_PROP3:
			bonusIcon.spriteName = "PropItem3";
			bonusIcon.transform.localScale = new Vector3 (150, 150, 1);
			break;
		case BONUS_TYPE_PROP4:
			bonusIcon.spriteName = "PropItem4";
			bonusIcon.transform.localScale = new Vector3 (150, 150, 1);
			break;
		case BONUS_TYPE_LIFE:
			bonusIcon.spriteName = "PopWindowLifeHeart";
			bonusIcon.transform.localScale = new Vector3 (144, 154, 1);
			break;
		}
		bonusAmountLabel.text = "+ " + bonusAmount;
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_bonusFlashWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_BONUS_FLASH), "time", tweenTime, "islocal", true, "onComplete", "OnBonusFlashWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnBonusFlashWindowInComplete1 ()
	{
		iTween.MoveTo (_bonusFlashWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_BONUS_FLASH), "time", tweenTime, "islocal", true, "onComplete", "OnBonusFlashWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnBonusFlashWindowInComplete2 ()
	{
	}

	//dailybonus window
	public void CloseDailyBonusWindow ()
	{
		if (_dailyBonusWindow != null) {
			Destroy (_dailyBonusWindow);
			_dailyBonusWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// When the next unchecked item's index is above 9, the "bonusPanel" content is moved up 275
	/// units and its clip centre down 275. The clipped area therefore stays in the same place while
	/// later items scroll into view. Index 10 triggers the shift; index 9 does not.
	/// </summary>
	public void ShowDailyBonusWindow ()
	{
		if (_dailyBonusWindow != null) {
			return;
		}
		
		Hide ();
		_dailyBonusWindow = Instantiate (dailyBonusWindowPrefab) as GameObject;

		_dailyBonusWindow.transform.parent = this.transform;

		_dailyBonusWindow.transform.localScale = new Vector3 (1, 1, 1);

		_dailyBonusWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_DAILY_BONUS);
      
		int nextUIIndex = DailyBonusManager.GetInstance ().GetNextUnCheckedItem ();
		if (nextUIIndex > 9) {
			UIPanel p = _dailyBonusWindow.transform.Find ("bonusPanel").GetComponent (typeof(UIPanel)) as UIPanel;
         
			p.transform.localPosition = new Vector3 (p.transform.localPosition.x, p.transform.localPosition.y + 275, p.transform.localPosition.z);
			p.clipRange = new Vector4 (p.clipRange.x, p.clipRange.y - 275, p.clipRange.z, p.clipRange.w);
		}
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_dailyBonusWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_DAILY_BONUS), "time", tweenTime, "islocal", true, "onComplete", "OnDailyBonusWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnDailyBonusWindowInComplete1 ()
	{
		iTween.MoveTo (_dailyBonusWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_DAILY_BONUS), "time", tweenTime, "islocal", true, "onComplete", "OnDailyBonusWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnDailyBonusWindowInComplete2 ()
	{
	}

	//out moves window
	public void CloseOutMovesWindow ()
	{
		if (_outMovesWindow != null) {
			Destroy (_outMovesWindow);
			_outMovesWindow = null;
		}
		
		CloseDialog ();
	}
	
	public bool IsShowOutMovesWindow ()
	{
		return _outMovesWindow != null;
	}
	
	/// <summary>
	/// Refuses to open while the stage failed window exists, so only one of the two end-of-moves
	/// windows appears.
	/// </summary>
	public void ShowOutMovesWindow ()
	{
		if (_outMovesWindow != null) {
			return;
		}

		if (_stageFailedWindow != null) {
			return;
		}

		Hide ();
		
		_outMovesWindow = Instantiate (OutMovesWindowPrefab) as GameObject;
		
		_outMovesWindow.transform.parent = this.transform;
		
		_outMovesWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_outMovesWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_OUT_MOVES);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_outMovesWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_OUT_MOVES), "time", tweenTime, "islocal", true, "onComplete", "OnOutMovesWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnOutMovesWindowInComplete1 ()
	{
		iTween.MoveTo (_outMovesWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_OUT_MOVES), "time", tweenTime, "islocal", true, "onComplete", "OnOutMovesWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnOutMovesWindowInComplete2 ()
	{
	}

	//touchtouser window
	public void CloseTouchToUseWindow ()
	{
		if (_touchToUseWindow != null) {
			Destroy (_touchToUseWindow);
			_touchToUseWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowTouchToUseWindow ()
	{
		if (_touchToUseWindow != null) {
			return;
		}
		
		Hide ();
		
		_touchToUseWindow = Instantiate (touchToUseWindowPrefab) as GameObject;
		
		_touchToUseWindow.transform.parent = this.transform;
		
		_touchToUseWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_touchToUseWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_TOUCH_TO_USE);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_touchToUseWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_TOUCH_TO_USE), "time", tweenTime, "islocal", true, "onComplete", "OnTouchToUseWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnTouchToUseWindowInComplete1 ()
	{
		iTween.MoveTo (_touchToUseWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_TOUCH_TO_USE), "time", tweenTime, "islocal", true, "onComplete", "OnTouchToUseWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnTouchToUseWindowInComplete2 ()
	{
	}

	//boss selector window
	public void CloseBossSelectorWindow ()
	{
		if (_bossStageSelectorWindow != null) {
			Destroy (_bossStageSelectorWindow);
			_bossStageSelectorWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowBossSelectorWindow ()
	{
		if (_bossStageSelectorWindow != null) {
			return;
		}
		
		Hide ();
		
		_bossStageSelectorWindow = Instantiate (bossStageSelectorWindowPrefab) as GameObject;
		
		_bossStageSelectorWindow.transform.parent = this.transform;
		
		_bossStageSelectorWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_bossStageSelectorWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_BOSS_SELECTOR);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_bossStageSelectorWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_BOSS_SELECTOR), "time", tweenTime, "islocal", true, "onComplete", "OnBossSelectorWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnBossSelectorWindowInComplete1 ()
	{
		iTween.MoveTo (_bossStageSelectorWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_BOSS_SELECTOR), "time", tweenTime, "islocal", true, "onComplete", "OnBossSelectorWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnBossSelectorWindowInComplete2 ()
	{
	}

	//boost unlock message window
	public void CloseBoostUnlockWindow ()
	{
		if (_boostUnlockMessageWindow != null) {
			Destroy (_boostUnlockMessageWindow);
			_boostUnlockMessageWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// The icon sprite is "PropItem" + bIndex, so bIndex 2 uses "PropItem2"; the message replaces
	/// the prefab's label text.
	/// </summary>
	public void ShowBoostUnlockWindow (int bIndex, string message)
	{
		if (_boostUnlockMessageWindow != null) {
			return;
		}
		
		Hide ();
		
		_boostUnlockMessageWindow = Instantiate (boostUnlockMessagePrefab) as GameObject;
		
		_boostUnlockMessageWindow.transform.parent = this.transform;
		
		_boostUnlockMessageWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_boostUnlockMessageWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_BOOST_UNLOCK);
		
		UILabel l = _boostUnlockMessageWindow.transform.Find ("Message-Label").GetComponent (typeof(UILabel)) as UILabel;
		
		l.text = message;
		
		UISprite boostIcon = _boostUnlockMessageWindow.transform.Find ("propIcon").GetComponent (typeof(UISprite)) as UISprite;
		boostIcon.spriteName = "PropItem" + bIndex;
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_boostUnlockMessageWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_BOOST_UNLOCK), "time", tweenTime, "islocal", true, "onComplete", "OnBoostUnlockWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnBoostUnlockWindowInComplete1 ()
	{
		iTween.MoveTo (_boostUnlockMessageWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_BOOST_UNLOCK), "time", tweenTime, "islocal", true, "onComplete", "OnBoostUnlockWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnBoostUnlockWindowInComplete2 ()
	{
	}

	//boost trainning window
	public bool IsBoostTrainingWindowShow ()
	{
		return _boostTrainingWindow != null;
	}
	
	public void CloseBoostTrainingWindow ()
	{
		if (_boostTrainingWindow != null) {
			Destroy (_boostTrainingWindow);
			_boostTrainingWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Places the boost training window directly, with no tween. fy is lowered by GetMagicHeight
	/// and raised by 42 when an ad will display. For example, fy 100 with a height of 30 gives 112
	/// with an ad and 70 without one.
	/// </summary>
	public void ShowBoostTrainingWindow (string message, int fx, int fy)
	{
		if (_boostTrainingWindow != null) {
			return;
		}
		
		Hide ();
		
		if (AdBannerManager.WillDisplayAD ()) {
			fy = fy + 42 - MyUIRoot.GetInstance ().GetMagicHeight ();
		} else {
			fy = fy - MyUIRoot.GetInstance ().GetMagicHeight ();
		}
		_boostTrainingWindow = Instantiate (boostTrainingPrefab) as GameObject;
		
		_boostTrainingWindow.transform.parent = this.transform;
		
		_boostTrainingWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_boostTrainingWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_BOOST_TRAINING);
		
		UILabel m;

		GameObject cObj = _boostTrainingWindow.transform.Find ("cObjs").gameObject;

		m = cObj.transform.Find ("message").GetComponent (typeof(UILabel)) as UILabel;
		
		m.text = message;
		
		_boostTrainingWindow.transform.localPosition = new Vector3 (fx, fy, MESSAGE_WINDOW_Z_ORDER_BOOST_TRAINING);

		// Sets the "cObjs" child's x to minus the window's x, minus 80. With fx 200 the child sits
		// at -280, so the content ends up 80 units left of this transform's origin whatever fx is,
		// given the unit scale set above.
		cObj.transform.localPosition = new Vector3 (-cObj.transform.parent.localPosition.x - 80, cObj.transform.localPosition.y, cObj.transform.localPosition.z);		
	}

	//first purchase window
	public void CloseFirstPurchaseWindow ()
	{
		if (_firstPurchaseWindow != null) {
			Destroy (_firstPurchaseWindow);
			_firstPurchaseWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowFirstPurchaseWindow ()
	{
		if (_firstPurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		_firstPurchaseWindow = Instantiate (firstPurchaseWindowPrefab) as GameObject;
		
		_firstPurchaseWindow.transform.parent = this.transform;
		
		_firstPurchaseWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_firstPurchaseWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_FIRSTPURCHASE);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_firstPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_FIRSTPURCHASE), "time", tweenTime, "islocal", true, "onComplete", "OnFirstPurchaseWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnFirstPurchaseWindowInComplete1 ()
	{
		iTween.MoveTo (_firstPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_FIRSTPURCHASE), "time", tweenTime, "islocal", true, "onComplete", "OnFirstPurchaseWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnFirstPurchaseWindowInComplete2 ()
	{
	}

	//buy booster window
	public void CloseBuyBoosterWindow ()
	{
		if (_buyBoosterWindow != null) {
			Destroy (_buyBoosterWindow);
			_buyBoosterWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Passes bIndex to the prefab's JMBuyBoosterWindow component before the slide-in starts, so
	/// the window shows the chosen booster from its first visible frame.
	/// </summary>
	public void ShowBuyBoosterWindow (int bIndex)
	{
		if (_buyBoosterWindow != null) {
			return;
		}
		
		Hide ();
		
		_buyBoosterWindow = Instantiate (buyBoosterWindowPrefab) as GameObject;
		
		_buyBoosterWindow.transform.parent = this.transform;
		
		_buyBoosterWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_buyBoosterWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_BUY_BOOSTER);
		
		JMBuyBoosterWindow bw = _buyBoosterWindow.GetComponent (typeof(JMBuyBoosterWindow)) as JMBuyBoosterWindow;
		bw.SetBoosterIndex (bIndex);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_buyBoosterWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_BUY_BOOSTER), "time", tweenTime, "islocal", true, "onComplete", "OnBuyBoosterWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnBuyBoosterWindowInComplete1 ()
	{
		iTween.MoveTo (_buyBoosterWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_BUY_BOOSTER), "time", tweenTime, "islocal", true, "onComplete", "OnBuyBoosterWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnBuyBoosterWindowInComplete2 ()
	{
	}

	//christmas purchase window
	public void CloseChristmasPurchaseWindow ()
	{
		if (_christmasPurchaseWindow != null) {
			Destroy (_christmasPurchaseWindow);
			_christmasPurchaseWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowChristmasPurchaseWindow ()
	{
		if (_christmasPurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		_christmasPurchaseWindow = Instantiate (christmasPurchaseWindowPrefab) as GameObject;
		
		_christmasPurchaseWindow.transform.parent = this.transform;
		
		_christmasPurchaseWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_christmasPurchaseWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_christmasPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE), "time", tweenTime, "islocal", true, "onComplete", "OnChristmasPurchaseWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnChristmasPurchaseWindowInComplete1 ()
	{
		iTween.MoveTo (_christmasPurchaseWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE), "time", tweenTime, "islocal", true, "onComplete", "OnChristmasPurchaseWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnChristmasPurchaseWindowInComplete2 ()
	{
	}
	
	//facebook message window
	public void CloseFacebookMessageWindow ()
	{
		if (_fMessageWindow != null) {
			Destroy (_fMessageWindow);
			_fMessageWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowFacebookMessageWindow ()
	{
		if (_fMessageWindow != null) {
			return;
		}
		
		Hide ();
		
		_fMessageWindow = Instantiate (fMessageWindowPrefab) as GameObject;
		
		_fMessageWindow.transform.parent = this.transform;
		
		_fMessageWindow.transform.localScale = new Vector3 (1, 1, 1);
		
		_fMessageWindow.transform.localPosition = new Vector3 (0, 1136, MESSAGE_WINDOW_Z_ORDER_FACEBOOKMESSAGE);
		
		MusicManager.GetInstance ().PlaySE (46, 100, 4);
		iTween.MoveTo (_fMessageWindow, iTween.Hash ("position", new Vector3 (0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_FACEBOOKMESSAGE), "time", tweenTime, "islocal", true, "onComplete", "OnFacebookMessageWindowInComplete1", "onCompleteTarget", this.gameObject));
	}
	
	void OnFacebookMessageWindowInComplete1 ()
	{
		iTween.MoveTo (_fMessageWindow, iTween.Hash ("position", new Vector3 (0f, 0f, MESSAGE_WINDOW_Z_ORDER_FACEBOOKMESSAGE), "time", tweenTime, "islocal", true, "onComplete", "OnFacebookMessageWindowInComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnFacebookMessageWindowInComplete2 ()
	{
	}
	
	/// <summary>
	/// Removes only the generic message or warning window. Every Show method calls it first, while
	/// the other popup kinds remain open.
	/// </summary>
	public void Hide ()
	{
		if (_window != null) {
			Destroy (_window);
			_window = null;
		}
	}
	
	public int Type {
		get{ return _type; }
	}
	
	public bool DialogOn {
		// True while _dialog exists, which is the same condition CloseDialog checks before
		// starting its exit tween.
		get{ return _dialog != null; }
	}
	
	/// <summary>
	/// True only for the generic message or warning window held in _window; the other popup kinds
	/// are not counted.
	/// </summary>
	public bool IsMessageWindowOn ()
	{
		if (_window != null) {
			return true;
		}

		return false;
	}
}
