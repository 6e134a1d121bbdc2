/*
 * Connects the game to Facebook through the Facebook Unity SDK and its Graph API: login, the
 * player's own profile and score, the friends list, friends' app scores and link sharing. It also
 * draws friends on the stage map. Start initialises the SDK and reads the stored invite and share
 * times. Once a session exists (restored in FBInitCallback or created in LoginCallback), the panel
 * fetches the player's own score and hands the user id to DataServerManager. The friends list then
 * arrives, from cache or live, and NotifyFriendsLoaded requests app scores. HandleScoresData
 * stores them in friendScores, and DisplayFacebookFriendsOnMap rebuilds the friend icons from
 * them. Raw Graph responses for friends and scores are cached in PlayerPrefs so they can be
 * replayed on the next launch, and other scripts reach the panel through the static instance set
 * in Start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using MiniJSON;

public class FacebookLeaderboardPannel : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so GetInstance returns null for any caller that runs before this
    /// component's Start.
    /// </summary>
    static FacebookLeaderboardPannel _instance;

    #region VARIABLE

	// debugging log prefix
	const string LOG_PREFIX = "MY_Facebook ";
	
    /// <summary>
    /// Parent of the friend icons on the map. DisplayFacebookFriendsOnMap clears and refills its
    /// children, and NotifyFriendsProfileLoaded walks them.
    /// </summary>
    public GameObject facebookFriendsPlayerIconObj;
    public GameObject facebookFriendIconPrefab;

    /// <summary>
    /// Duration of the iTween move in HideWindow, which only applies when _useTweenFlag is true.
    /// </summary>
    private float tweenTime = 1f;


    /// <summary>
    /// Login, loading and no-friends sub-panels. ShowView shows a sub-panel by placing it at the
    /// local origin and hides it by moving it to (10000, 10000).
    /// </summary>
    public GameObject facebookLoginObj;
    public GameObject facebookLoadingObj;
    public GameObject facebookNoFriendsObj;

	public UILabel loadingText;

	public GameObject facebookStageLeaderboardObj;
	public UIGrid facebookStageLeaderboardUIGrid;
    public UIDraggablePanel fStageDraggablePanel;

    public GameObject facebookStageScoreLeaderboardObj;
    public UIGrid facebookStageScoreUIGrid;
    public UIDraggablePanel fStageScoreDraggablePanel;

    public GameObject inviteRewardObj;
    public UILabel inviteRewardButtonLabel;
    public UISprite inviteRewardButton;
    public InviteRewardButton inviteRewardButtonScript;

    public GameObject shareObj;
    public UILabel shareTitleLabel;
    public UILabel shareRewardLabel;
    public UISprite shareCoinsSprite;

	int _currentView = 1;

    public GameObject friendScorePrefab;
    public GameObject friendNoScorePrefab;

    /// <summary>
    /// HideWindow takes the iTween path only when this is true; otherwise it snaps the panel to
    /// HIDE_POS_Y at once.
    /// </summary>
    bool _useTweenFlag = false;

    /// <summary>
    /// When true, ShowView also brings the invite panel on screen in the two leaderboard views.
    /// </summary>
    bool _inviteDisplayFlag = false;

    /// <summary>
    /// Local Y that hides the panel; used by Start and by both branches of HideWindow.
    /// </summary>
    private const int HIDE_POS_Y = -800;
    private const int SHOW_POS_Y = -200;

    /// <summary>
    /// View ids matched by the switch in ShowView.
    /// </summary>
    private const int VIEW_LOGIN = 1;
    private const int VIEW_LOADING = 2;
    private const int VIEW_HIGHEST_STAGE = 3;
    private const int VIEW_STAGE_SCORE = 4;
    private const int VIEW_STAGE_SHARE = 5;
    private const int VIEW_NO_FRIENDS = 6;

    /// <summary>
    /// Used to build the Uri arguments for AppInvite and ShareLink.
    /// </summary>
    public const string GAME_NAME_ON_FACEBOOK = "Toy Crush";
    public const string GAME_NAME_ID = "YOUR_FACEBOOK_APP_ID";
    public const string GAME_SHARE_URL = "https://toycrush.example/play";
    public const string GAME_ICON_PREVIEW_URL = "https://cdn.example/toycrush/180.png";

    private bool _pendingStageLeaderboard;

    /// <summary>
    /// Created empty in Start.
    /// </summary>
    private Dictionary<string, string> profile;
    /// <summary>
    /// Each element is a Graph friend entry dictionary, read by key: "id", "first_name" and
    /// picture.data.url. Start initialises the list to empty so Count is 0 before any load, and
    /// DeserializeJSONFriendsEx replaces it with the response's data array.
    /// </summary>
    private List<object> friends;
    /// <summary>
    /// Stays null until HandleScoresData or RetrieveScoresRecord first fills it, so
    /// DisplayFacebookFriendsOnMap must not be reached earlier. It holds the player's own entry as
    /// well as friends' entries.
    /// </summary>
    private List<object> friendScores;

    /// <summary>
    /// Both times are stored as DateTime.ToString text and read back with DateTime.Parse in Start;
    /// both calls use the current culture.
    /// </summary>
    private const string LAST_INVITE_TIME_RECORD = "LastInviteTimeRecord";
    private System.DateTime _lastInviteTime;
    private const string LAST_SHARE_TIME_RECORD = "LastShareTimeRecord";
    private System.DateTime _lastShareTime;

    /// <summary>
    /// PlayerPrefs keys written by GetPlayerInfoCallback; they are public so other scripts can read
    /// the saved names.
    /// </summary>
    public const string FACEBOOK_NAME_RECORD = "MyFacebookNameRecord";
    public const string FACEBOOK_FIRSTNAME_RECORD = "MyFacebookFirstNameRecord";
    private string _myName;
    private string _myFirstName;
    private bool _gotFacebookNameFlag;

    /// <summary>
    /// Checked in the publish-permission login callback; a score post is started there only while
    /// this is false.
    /// </summary>
    private bool _postScoreToServerFlag;
    private int _postScoreToServerLevel;
    /// <summary>
    /// Set by GetMyScore: true once a /me/scores response contained a data array.
    /// PostMyScoreToFacebook refuses to run until it is true.
    /// </summary>
    private bool _haveGotServerScoreFlag;
    /// <summary>
    /// The player's own score as last read from Facebook; GetMyScore compares it with
    /// StageManager.HighestStage, so it is a stage number.
    /// </summary>
    private int _myServerSideScore;
    private int _yOffset;

    /// <summary>
    /// Canned JSON with the same data-array shape as the /app/scores response; TestScores feeds it
    /// through HandleScoresData without a network call.
    /// </summary>
    private string testScores = "{\"data\":[{\"score\":11,\"user\":{\"name\":\"Alex Brown\",\"id\":\"100000000000001\"}},{\"score\":7,\"user\":{\"name\":\"Jamie  Green\",\"id\":\"100000000000002\"}}]}";
    /// <summary>
    /// Canned JSON with the same shape as the /me/friends response, including the picture.data.url
    /// nesting that NotifyFriendsLoaded reads.
    /// </summary>
    private string testFriends = "{\"data\":[{\"id\":\"100000000000002\",\"first_name\":\"Jamie\",\"picture\":{\"data\":{\"height\":130,\"is_silhouette\":false,\"url\":\"https://images.example/p130x130/friend1.jpg\",\"width\":130}}}],\"paging\":{\"cursors\":{\"before\":\"QVFIUkVKcUs0YjQ4cXdONlFpMDBNWENHME5TRGNBZAl9kR24tSzVEZAWkxeVctakQ4MHpQaFRVQVMxR0E3YjBpdy1YTkZARQUJ4NHRtOV94NXc2YkllZAzJOcmRB\",\"after\":\"QVFIUkVKcUs0YjQ4cXdONlFpMDBNWENHME5TRGNBZAl9kR24tSzVEZAWkxeVctakQ4MHpQaFRVQVMxR0E3YjBpdy1YTkZARQUJ4NHRtOV94NXc2YkllZAzJOcmRB\"}},\"summary\":{\"total_count\":9}}";

    #endregion

    public static FacebookLeaderboardPannel GetInstance()
    {
        return _instance;
    }

    #region UNITY CALLING

	/// <summary>
	/// Runs every frame to refresh the invite button's enabled state and countdown and the share
	/// panel's reward text from the two stored times.
	/// </summary>
	private void Update() {
        //INVITE BUTTON
        System.DateTime t = System.DateTime.Now;
        // The invite is offered again once 24 full hours have passed since the last invite time.
        if (t.Subtract(_lastInviteTime).TotalHours >= 24)
        {
            inviteRewardButtonScript.SetEnable(true);
            inviteRewardButtonLabel.text = "Invite";
        }
        else
        {
            inviteRewardButtonScript.SetEnable(false);
            // The cast happens before %, so each unit is what is left of its own cycle. Example: 1
            // h 30 min 15 s elapsed gives TotalHours 1.5 → 1 → h = 22, TotalMinutes 90.25 → 90 %
            // 60 = 30 → m = 29, and TotalSeconds 5415 % 60 = 15 → s = 45, shown as "22:29:45".
            int h = 23 - (int)(t.Subtract(_lastInviteTime).TotalHours) % 24;
            int m = 59 - (int)(t.Subtract(_lastInviteTime).TotalMinutes) % 60;
            int s = 60 - (int)(t.Subtract(_lastInviteTime).TotalSeconds) % 60;
            inviteRewardButtonLabel.text = h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
        }

        //SHARE
        if (FacebookShareShouldReward())
        {
            // The reward label and coin sprite are faded with alpha rather than deactivated, so
            // the share panel's layout stays the same either way.
            shareRewardLabel.alpha = 1;
            shareCoinsSprite.alpha = 1;
            shareTitleLabel.text = "Share to your facebook to get free coins.";
        }
        else
        {

            shareRewardLabel.alpha = 0;
            shareCoinsSprite.alpha = 0;
            shareTitleLabel.text = "Share to your facebook.";
        }
    }

	#endregion

    /// <summary>
    /// Button handler: plays the click sound, then starts the invite through the singleton.
    /// </summary>
    public void NotifyInviteRewardButtonClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
        GetInstance().InviteFriendsNonPlay();
    }

    #region TOKEN RECORD

    const string FACEBOOK_TOKEN_RECORD = "FacebookTokenRecord";


    /// <summary>
    /// The argument is not read. The stored value is always the SDK's current token string, and
    /// nothing is saved when logged out or when that token is empty.
    /// </summary>
    private void SaveFacebookToken(string t)
    {
        if (!FB.IsLoggedIn)
            return;
        if (AccessToken.CurrentAccessToken.TokenString.Equals(string.Empty))
            return;
        Debug.Log("MY_Facebook SaveFacebookToken  enter");
        PlayerPrefs.SetString(FACEBOOK_TOKEN_RECORD, AccessToken.CurrentAccessToken.TokenString);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Prefers the live session token and falls back to the last saved one. Returns an empty string
    /// if neither exists.
    /// </summary>
    private string RetrieveFacebookToken()
    {

        if (FB.IsLoggedIn && !AccessToken.CurrentAccessToken.TokenString.Equals(string.Empty))
            return AccessToken.CurrentAccessToken.TokenString;
        string t = PlayerPrefs.GetString(FACEBOOK_TOKEN_RECORD, string.Empty);
        Debug.Log("MY_Facebook RetrieveFacebookToken  enter");
        return t;
    }

    #endregion

    #region FRIENDS RECORD
    /// <summary>
    /// Holds the raw /me/friends JSON from the last successful fetch; each new fetch overwrites it.
    /// </summary>
    const string FACEBOOK_FRIENDS_RECORD = "FacebookFriendsRecord";
    private void SaveFriendsRecord(string txt) {
        PlayerPrefs.SetString(FACEBOOK_FRIENDS_RECORD, txt);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Restores the cached friends list and runs NotifyFriendsLoaded, which moves on to the
    /// no-friends view or a live GetScores request. When nothing is cached it returns without
    /// touching friends or the view.
    /// </summary>
    private void RetrieveFriendsRecord() {
        Debug.Log("MY_Facebook RetrieveFriendsRecord  enter");
        string recordString = PlayerPrefs.GetString(FACEBOOK_FRIENDS_RECORD, string.Empty);
        if (recordString.Equals(string.Empty))
            return;
        friends = DeserializeJSONFriendsEx(recordString);
        NotifyFriendsLoaded();
    }


    /// <summary>
    /// Expects a top-level JSON object with a "data" array. If the text is not an object, dict is
    /// null and indexing throws; a missing "data" key throws KeyNotFoundException. Besides
    /// returning the array, it stores it in the friends field.
    /// </summary>
    public List<object> DeserializeJSONFriendsEx(string response)
    {
        Debug.Log("MY_Facebook DeserializeJSONFriendsEx  enter");
        Dictionary<string, object> dict = Json.Deserialize(response) as Dictionary<string, object>;
        friends = new List<object>();
        friends = (List<object>)dict["data"];
        Debug.Log("MY_Facebook DeserializeJSONFriendsEx  friends number=" + friends.Count);
        Debug.Log("MY_Facebook DeserializeJSONFriendsEx  friends=" + friends.ToString());
        return friends;
    }
    #endregion

    #region SCORES RECORD
    const string FACEBOOK_FRIENDS_SCORES_RECORD = "FacebookFriendsScoresRecord";
    private void SaveScoresRecord(string txt) {
        PlayerPrefs.SetString(FACEBOOK_FRIENDS_SCORES_RECORD, txt);
        PlayerPrefs.Save();
    }

    private void RetrieveScoresRecord() {
        Debug.Log("MY_Facebook RetrieveScoresRecord  enter");
        string recordString = PlayerPrefs.GetString(FACEBOOK_FRIENDS_SCORES_RECORD, string.Empty);
        if (recordString.Equals(string.Empty))
            return;
        friendScores = DeserializeJSONScoresEx(recordString);
    }

    /// <summary>
    /// Same parsing rules as DeserializeJSONFriendsEx. It also has the side effect of calling
    /// HandleScoresData, which requests friend images and redraws the map icons.
    /// </summary>
    public List<object> DeserializeJSONScoresEx(string response)
    {
        Debug.Log("MY_Facebook DeserializeJSONFriendsEx  enter");
        Dictionary<string, object> dict = Json.Deserialize(response) as Dictionary<string, object>;
        List<object> tt = new List<object>();
        tt = (List<object>)dict["data"];
        Debug.Log("MY_Facebook DeserializeJSONScoresEx  scores number=" + tt.Count);
        Debug.Log("MY_Facebook DeserializeJSONScoresEx  scores=" + tt.ToString());
        HandleScoresData(tt);
        return tt;
    }

	#endregion


	/// <summary>
	/// Sets the singleton first so SDK callbacks can reach the panel, then starts SDK init and
	/// parks the panel at the hidden Y. It creates the empty dictionary and friends list so Count
	/// checks work before any fetch, then shows the login view.
	/// </summary>
	void Start () {
		Debug.Log("MY_Facebook FacebookLeaderboardPannel  Start  enter!!!!!!!!!!!!!!!");

        _instance = this;


        FB.Init(FBInitCallback, OnHideUnity);
        _inited = false;
        transform.localPosition = new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z);
        profile = new Dictionary<string, string>();
        friends = new List<object>();
        ShowView(VIEW_LOGIN);
        string recordString = PlayerPrefs.GetString(LAST_INVITE_TIME_RECORD, string.Empty);
        if (recordString.Equals(string.Empty))
        {
            // With no saved time, a fixed early date is used so that 24 hours have already passed
            // and the invite is available immediately.
            _lastInviteTime = new System.DateTime(2000, 1, 1);
        }
        else
        {
            _lastInviteTime = System.DateTime.Parse(recordString);
        }
        recordString = PlayerPrefs.GetString(LAST_SHARE_TIME_RECORD, string.Empty);
        if (recordString.Equals(string.Empty))
        {
            // Same default as the invite time, so FacebookShareShouldReward returns true on the
            // first share.
            _lastShareTime = new System.DateTime(2000, 1, 1);
        }
        else
        {
            _lastShareTime = System.DateTime.Parse(recordString);
        }
    }

    /// <summary>
    /// When logged out, it shows a prompt and returns. Otherwise it opens the SDK app invite with
    /// the share and preview URIs, and any exception from that call ends in a generic warning.
    /// </summary>
    public void InviteFriendsNonPlay()
    {
        if (!FB.IsLoggedIn)
        {
            MessageWindow.GetInstance().ShowMessage("Login?", "Login you facebook first, continue?", 10);
            return;
        }
        try { 
        FB.Mobile.AppInvite(new Uri(GAME_SHARE_URL), new Uri(GAME_ICON_PREVIEW_URL), null);
        }
        catch(System.Exception e)
        {
            MessageWindow.GetInstance().ShowWarning("Unkown error!");
        }
    }
    
    bool _inited=false;
    /// <summary>
    /// The _inited guard makes the body run at most once. It only acts when the SDK restored an
    /// existing session. It then starts the live own-score request and registers the user id with
    /// DataServerManager before reading and uploading user data. Friends come from the PlayerPrefs
    /// cache rather than a live GetFriends call.
    /// </summary>
    private void FBInitCallback()
    {
        if (_inited)
            return;
        Debug.Log("MY_Facebook  FBInitCallback   enter");
        _inited = true;
        if (FB.IsLoggedIn)
        {
            Debug.Log("MY_Facebook  FacebookLeaderboardPannel FBInitCallback   IsLoggedIn");
            _pendingStageLeaderboard = true;
            ShowView(VIEW_LOADING);
            loadingText.text = "Loading your friends...";
            Debug.Log("MY_Facebook  FBInitCallback   access token present");
            GetMyScore();
            DataServerManager.GetInstance().Facebook_ID = AccessToken.CurrentAccessToken.UserId;
            DataServerManager.GetInstance().ReadUserDataFromServer();
            DataServerManager.GetInstance().UploadUserData();
            // If cached friends exist, NotifyFriendsLoaded starts a live GetScores request.
            // RetrieveScoresRecord then draws the cached scores at once, and the map is drawn
            // again when the live scores callback arrives. Without cached friends, the view stays
            // on loading.
            RetrieveFriendsRecord();
            RetrieveScoresRecord();
        }
        
    }
    
    public void NotifyStageFinished(int ss)
    {
        if (!FB.IsLoggedIn)
            return;

    }



    /// <summary>
    /// Rebuilds the map icons from friendScores. It skips the player's own entry and any score
    /// outside 1..MapPanel.STAGE_NUM, and if friendScores is empty it returns before clearing,
    /// leaving the old icons in place.
    /// </summary>
    public void DisplayFacebookFriendsOnMap()
    {
        Debug.Log("MY_Facebook DisplayFacebookFriendsOnMap  enter");
        if (friendScores.Count <= 0)
        {
            Debug.Log("MY_Facebook DisplayFacebookFriendsOnMap  friendScores.count<=0");
            return;
        }
		GameObject o;
        //delete all
        for (int i = 0; i < facebookFriendsPlayerIconObj.transform.childCount; i++)
        {
            o = facebookFriendsPlayerIconObj.transform.GetChild(i).gameObject;
            DestroyObject(o);
        }
        // DestroyObject is deferred to the end of the frame, so the children would still be
        // counted. DetachChildren empties the transform now, so only the new icons are children
        // when NotifyFriendsProfileLoaded walks them.
        facebookFriendsPlayerIconObj.transform.DetachChildren();
        //re create
        for (int j = 0; j < friendScores.Count; j++)
        {
            var scoreEntryJson = (Dictionary<string, object>)friendScores[j];
            var level = GraphUtil.GetScoreFromEntry(scoreEntryJson);
            var scoreUser = (Dictionary<string, object>)scoreEntryJson["user"];
            var userId = (string)scoreUser["id"];
            var userName = (string)scoreUser["name"];

            if (userId.Equals(AccessToken.CurrentAccessToken.UserId))
                continue;
            if ( level<=0 ||level> MapPanel.STAGE_NUM)
                continue;
            Debug.Log("MY_Facebook DisplayFacebookFriendsOnMap  display a friend:" + userName + " at Level " + level);

            o = (GameObject)Instantiate(facebookFriendIconPrefab);
            o.transform.parent = facebookFriendsPlayerIconObj.transform;
            o.transform.localScale = new Vector3(1, 1, 1);
			// Like the player's own marker (SetToStagePosIm with score + 1), a friend is placed at
			// stage level + 1. Example: a score of 7 puts the icon at stage 8's position, 82 units
			// lower, at z -1.
			Vector3 temp = MapPanel.GetInstance().GetStagePosition(level + 1);
			o.transform.localPosition = new Vector3(temp.x, temp.y-82, -1);
            // The prefab must have a child named "PlayerName-Label" with a UILabel, or this line
            // throws.
            UILabel nameLabel = (UILabel)o.transform.Find("PlayerName-Label").GetComponent(typeof(UILabel));
            nameLabel.text = userName.ToString();


            FriendIconItemScript sc = (FriendIconItemScript)o.GetComponent(typeof(FriendIconItemScript));
            // Each icon carries its friend's id on its FriendIconItemScript.
            sc.FacebookId = userId;

        }
    }


    #region GetScores
    /// <summary>
    /// Requests this app's scores with the user field, up to 100 entries; the result goes to
    /// GetScoresCallback.
    /// </summary>
    public void GetScores()
    {
        Debug.Log("MY_Facebook GetScores  enter");
        FB.API("/app/scores?fields=score,user.limit(100)", HttpMethod.GET, GetScoresCallback);
    }

    /// <summary>
    /// Offline test path that sends the canned testScores data through the same handling as a live
    /// response.
    /// </summary>
    private void TestScores()
    {
        Debug.Log("MY_Facebook TestScores  enter");
        List<object> scoreEntries;
        var dict = Json.Deserialize(testScores) as Dictionary<string, object>;
        scoreEntries = new List<object>();
        scoreEntries = (List<object>)dict["data"];
        HandleScoresData(scoreEntries);
    }


    /// <summary>
    /// On error, it logs and leaves friendScores and the map unchanged. On success, the raw JSON is
    /// cached first so RetrieveScoresRecord can replay it on the next launch. A response without
    /// "data" yields an empty list, which empties friendScores, but the map keeps its old icons
    /// because DisplayFacebookFriendsOnMap returns early.
    /// </summary>
    private void GetScoresCallback(IGraphResult result)
    {
        Debug.Log("MY_Facebook GetScoresCallback   enter");
        if (result.Error != null)
        {
            Debug.Log("MY_Facebook GetScoresCallback   error");
            Debug.LogError(LOG_PREFIX + result.Error);
            return;
        }
        Debug.Log(LOG_PREFIX + result.RawResult);
        SaveScoresRecord(result.RawResult);
        List<object> scoreEntries = new List<object>();
        object obj;
        if (result.ResultDictionary.TryGetValue("data", out obj))
        {
            scoreEntries = (List<object>)obj;
        }
        HandleScoresData(scoreEntries);
    }

    /// <summary>
    /// Rebuilds friendScores from scratch. Every user's name is recorded, the player's own entry
    /// included, but images are requested only for other users. An entry without "user", "id" or
    /// "name" throws mid-loop, leaving friendScores partly filled and the map not redrawn.
    /// </summary>
    private void HandleScoresData(List<object> scoresResponse)
    {
        Debug.Log("MY_Facebook HandleScoresData   enter");
        friendScores = new List<object>();
        foreach (var score in scoresResponse)
        {
            Debug.Log("MY_Facebook HandleScoresData   start a score item ==================");
            var scoreEntryJson = (Dictionary<string, object>)score;

            var scoreUser = (Dictionary<string, object>)scoreEntryJson["user"];
            var userId = (string)scoreUser["id"];
            var userName = (string)scoreUser["name"];

            UserProfileImageManager.GetInstance().SaveFriendName(userId, userName);


            friendScores.Add(scoreEntryJson);

            if (string.Equals(userId, AccessToken.CurrentAccessToken.UserId))
            {
                continue;
            }
            UserProfileImageManager.GetInstance().LoadFriendImgFromID(userId);
        }
		DisplayFacebookFriendsOnMap();
    }
    #endregion

    /// <summary>
    /// Passed to FB.Init as the hide-Unity callback; it takes no action.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
    }

    /// <summary>
    /// True once 24 full hours have passed since the last rewarded share. Example: last share at
    /// 10:00 gives false at 09:59 the next day (23.98 h) and true at 10:00.
    /// </summary>
    private bool FacebookShareShouldReward()
    {
        System.DateTime t = System.DateTime.Now;
        if (t.Subtract(_lastShareTime).TotalHours >= 24)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Cancelled or failed shares are logged. A result with a PostId is only logged. Only the
    /// remaining case, with no error and no PostId, can stamp a new share time, and only when the
    /// 24 hours have passed.
    /// </summary>
    private void FacebookShareCallback(IShareResult result)
    {
        Debug.Log("FacebookShareCallback  enter  ");
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            Debug.Log(result.PostId);
            // Print post identifier of the shared content
        }
        else
        {
            Debug.Log("ShareLink success!");
            if (FacebookShareShouldReward())
            {

                // Persisting the time right away keeps the share reward countdown in Update
                // correct across restarts.
                _lastShareTime = System.DateTime.Now;
                PlayerPrefs.SetString(LAST_SHARE_TIME_RECORD, _lastShareTime.ToString());
                PlayerPrefs.Save();
                int reward = 30;
            }
        }
    }
    /// <summary>
    /// Prompts for login when logged out; otherwise it shares the game link with the player's
    /// current stage from UserManager in the description.
    /// </summary>
    public void NotifyShareButtonClicked()
    {
        if (!FB.IsLoggedIn)
        {
            MessageWindow.GetInstance().ShowMessage("Login?", "Login you facebook first, continue?", 10);
            return;
        }
        Debug.Log("NotifyShareButtonClicked  enter");
        
        FB.ShareLink(
            new Uri(GAME_SHARE_URL),
            "Super Great Yummy Matching Game!",
            "I am playing in Toy Crush at level "+UserManager.GetInstance().Stage+". Come and play with me!",
            new Uri(GAME_ICON_PREVIEW_URL),
            callback: FacebookShareCallback
        );
    }

    /// <summary>
    /// Same login check as the other share, but its result goes to DailyShareCallback. That
    /// callback refills lives and uses ShareManager's timing rather than _lastShareTime.
    /// </summary>
    public void NotifyShareDailyLife()
    {
        if (!FB.IsLoggedIn)
        {
            MessageWindow.GetInstance().ShowMessage("Login?", "Login you facebook first, continue?", 10);
            return;
        }
        Debug.Log("NotifyShareDailyLife  enter");

        FB.ShareLink(
            new Uri(GAME_SHARE_URL),
            "Super Great Yummy Matching Game!",
            "Daily share refill your lives! Play with me now!",
            new Uri(GAME_ICON_PREVIEW_URL),
            callback: DailyShareCallback
        );
    }

    /// <summary>
    /// Any success, with or without a PostId, refills lives only when ShareManager.IsShareReady
    /// allows it. UpdateShareTime is called right after the refill, so a second success in the same
    /// period gets the already-claimed message instead.
    /// </summary>
    private void DailyShareCallback(IShareResult result) {
        Debug.Log("DailyShareCallback  enter  result=" + result.RawResult);
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error)) {
            Debug.Log("ShareLink Error: " + result.Error);
            MessageWindow.GetInstance().ShowWarning("Share failed. Check again or try later.");
        }
        else if (!String.IsNullOrEmpty(result.PostId)) {
            Debug.Log(result.PostId);
            if (ShareManager.GetInstance().IsShareReady) {
                LifeManager.GetInstance().RefillLives();
                ShareManager.GetInstance().UpdateShareTime();
                MessageWindow.GetInstance().ShowWarning("Share succeed. You lives refilled now. Have FUN!");
            }
            else {
                MessageWindow.GetInstance().ShowWarning("You have claimed you share reward today. Try tomorrow!"); 
            }
        }
        else {
            Debug.Log("ShareLink success!");
            if (ShareManager.GetInstance().IsShareReady) {
                LifeManager.GetInstance().RefillLives();
                ShareManager.GetInstance().UpdateShareTime();
                MessageWindow.GetInstance().ShowWarning("Share succeed. You lives refilled now. Have FUN!");
            }
            else {
                MessageWindow.GetInstance().ShowWarning("You have claimed you share reward today. Try tomorrow!");
            }
        }
    
    }
    #region LOGIN
    /// <summary>
    /// Asks only for read permissions (profile, email, friends); publish permission is requested
    /// separately in LoginCallback. It does nothing when already logged in, and the view stays as
    /// it is until LoginCallback runs.
    /// </summary>
    public void NotifyLoginButtonClicked()
    {

        Debug.Log("MY_Facebook NotifyLoginButtonClicked  enter");
        if (!FB.IsLoggedIn)
        {
            Debug.Log("MY_Facebook NotifyLoginButtonClicked  call login");
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, LoginCallback);
            loadingText.text = "Login to facebook...";
        }

    }

    /// <summary>
    /// Success is judged by FB.IsLoggedIn rather than by fields on result; a failed login returns
    /// to the login view.
    /// </summary>
    private void LoginCallback(ILoginResult result)
    {

        Debug.Log("MY_Facebook LoginCallback  enter  result=" + result.ToString());
        if (!FB.IsLoggedIn)
        {

            Debug.Log("MY_Facebook LoginCallback   login failed error=" + result.RawResult);
            MessageWindow.GetInstance().ShowWarning("Facebook login failed!");
            ShowView(VIEW_LOGIN);
            return;
        }
        Debug.Log("MY_Facebook LoginCallback   login succeed");
        ShowView(VIEW_LOADING);
        // The flag is set before the coins are added, so the one-time reward is granted once per
        // flag state.
        if (!UserRewardManager.GetInstance().FacebookLoginRewarded)
        {
            UserRewardManager.GetInstance().FacebookLoginRewarded = true;
            MessageWindow.GetInstance().ShowWarning("Facebook connection established! Reward 20 gold coins!");
            UserManager.GetInstance().AddDiamonds(20);
        }
        // In view 13 the current stage is moved to StageManager.HighestStage, or to 1 when that is
        // 1 or below on a first launch. The first-launch flag is cleared and UIManager switches to
        // view 1.
        if (UIManager.GetInstance().CurrentView() == 13)
        {
            if (StageManager.GetInstance().IsFirstLaunch())
            {
                if (StageManager.HighestStage > 1)
                {
                    UserManager.GetInstance().Stage = StageManager.HighestStage;
                }
                else
                {
                    UserManager.GetInstance().Stage = 1;
                }
                StageManager.GetInstance().DisableFirstLaunch();
                UIManager.GetInstance().ShowView(1);
            }
            else
            {
                UserManager.GetInstance().Stage = StageManager.HighestStage;
                UIManager.GetInstance().ShowView(1);
            }
        }
        // A second login asks for publish_actions. Its lambda runs later, and the statements after
        // this call run without waiting for that dialog. In the lambda, the local highest stage is
        // posted only if the server score is known, lower than it, and no post is pending.
        var perms = new List<string>() { "publish_actions" };
        FB.LogInWithPublishPermissions(perms, loginResult =>
            {
                Debug.Log("MY_Facebook call another login for publish_actions");
                if (FB.IsLoggedIn)
                {
                    Debug.Log("MY_Facebook Logged in with ID: " + AccessToken.CurrentAccessToken.UserId
                                        + "\nGranted Permissions: "
                                        + Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));
                    if (_haveGotServerScoreFlag && _myServerSideScore < StageManager.HighestStage && !_postScoreToServerFlag)
                    {
                        PostMyScoreToFacebook(StageManager.HighestStage);
                    }
                }
                else
                {

                    if (loginResult.Error != null)
                    {
                        Debug.LogError(LOG_PREFIX + loginResult.Error); ;
                    }
                    Debug.Log("MY_Facebook Not Logged In");
                }
            }
            );
        // Unlike FBInitCallback, this path fetches the profile, own score and friends live instead
        // of replaying the cached records.
        SaveFacebookToken(AccessToken.CurrentAccessToken.TokenString);
        Debug.Log("MY_Facebook LoginCallback  user id=" + AccessToken.CurrentAccessToken.UserId);
        GetPlayerInfo();
        GetMyScore();
        DataServerManager.GetInstance().Facebook_ID = AccessToken.CurrentAccessToken.UserId;
        DataServerManager.GetInstance().ReadUserDataFromServer();
        DataServerManager.GetInstance().UploadUserData();
        GetFriends();
    }


    /// <summary>
    /// True only while logged in and while the current token's permission list contains
    /// publish_actions. The &amp;&amp; short-circuit keeps the token from being read when logged
    /// out.
    /// </summary>
    public bool HavePublishActions
    {
        get
        {
            // permissions: publish_actions
            return FB.IsLoggedIn &&
                (AccessToken.CurrentAccessToken.Permissions as List<string>).Contains("publish_actions");
        }
        private set {; }
    }
    /// <summary>
    /// Becomes true after GetPlayerInfoCallback succeeds and has saved the names to PlayerPrefs.
    /// </summary>
    public bool GotFacebookNameFlag { get { return _gotFacebookNameFlag; } }
    public string MyName { get { return _myName; } }
    public string MyFirstName { get { return _myFirstName; } }
    #endregion



    #region POST SCORES
    /// <summary>
    /// Three guards must pass: logged in, the server score already read, and a score above that
    /// server score. Example: with a server score of 12, posting 12 returns at the third check,
    /// while 13 passes all three.
    /// </summary>
    public void PostMyScoreToFacebook(int score) {
        Debug.Log("MY_Facebook PostMyScoreToFacebook  enter s score="+score);
        if (!FB.IsLoggedIn)
        {
            Debug.Log("MY_Facebook PostMyScoreToFacebook  FB not login. RETURN");
            return;
        }
        if (!_haveGotServerScoreFlag)
        {
            Debug.Log("MY_Facebook PostMyScoreToFacebook  have NOT retreived server score. RETURN");
            return;
        }
        if (score <= _myServerSideScore)
        {
            Debug.Log("MY_Facebook PostMyScoreToFacebook  server side score > local score. RETURN");
            return;
        }

    }
    #endregion

    #region GET SCORES
    /// <summary>
    /// Reads the player's own score entry from /me/scores and reconciles it with local progress.
    /// </summary>
    public void GetMyScore()
    {
        Debug.Log("MY_Facebook GetMyScore  enter");
        FB.API("/me/scores?fields=score,user,application", HttpMethod.GET, (result) =>
        {
            Debug.Log("MY_Facebook GetMyScore Result: " + result.RawResult);

            var scoreEntries = new List<object>();

            object obj;
            if (result.ResultDictionary.TryGetValue("data", out obj))
            {
                // The flag turns true whenever the data array exists, even without an entry for
                // the current user. In that case _myServerSideScore keeps its earlier value, 0 at
                // first.
                _haveGotServerScoreFlag = true;
                scoreEntries = (List<object>)obj;
                // player has recored scores
                List<object> tempList = new List<object>();
                foreach (object s in scoreEntries)
                {
                    var scoreEntryJson = (Dictionary<string, object>)s;
                    var scoreUser = (Dictionary<string, object>)scoreEntryJson["user"];
                    var userId = (string)scoreUser["id"];
                    Debug.Log("MY_Facebook GetMyScore user=" + scoreUser);
                    Debug.Log("MY_Facebook GetMyScore userId=" + userId);
                    
                    // Check if scoreEntry is current player's score
                    if (string.Equals(userId, AccessToken.CurrentAccessToken.UserId))
                    {
                        var score = GraphUtil.GetScoreFromEntry(scoreEntryJson);
                        Debug.Log("MY_Facebook Local players score on server is " + score);
                        _myServerSideScore = score;
                        // Example: a server score of 15 against a local 10 syncs local progress to
                        // 15, refreshes every stage on the map and moves the player marker to
                        // stage 16.
                        if (_myServerSideScore > StageManager.HighestStage)
                        {
                            MessageWindow.GetInstance().ShowWarning("Have synced your game progress to this device! Have Fun!");
                            StageManager.GetInstance().SyncToStageByFacebook(_myServerSideScore);
                            MapPanel.GetInstance().UpdateAllStageStatus();
                            FacebookPlayer.GetInstance().SetToStagePosIm(_myServerSideScore + 1);
                        }
                        else if (_myServerSideScore < StageManager.HighestStage)
                        {
                            Debug.Log("MY_Facebook server side score < high score. Try to upload local score to server later");
                            if (HavePublishActions)
                            {
                                PostMyScoreToFacebook(StageManager.HighestStage);
                            }
                        }
                    }

                }
            }
            else
            {
                // Without a data array, the server score is treated as unknown, so
                // PostMyScoreToFacebook refuses to post.
                _haveGotServerScoreFlag = false;
                _myServerSideScore = 0;
            }
        });
    }

    #endregion


    #region INFO

    /// <summary>
    /// Requests id, first name, full name and a 120×120 picture; the result goes to
    /// GetPlayerInfoCallback.
    /// </summary>
    public void GetPlayerInfo()
    {
        Debug.Log("MY_Facebook GetPlayerInfo  enter");

        string q = "/me?fields=id,first_name,name,picture.width(120).height(120)";
        FB.API(q, HttpMethod.GET, GetPlayerInfoCallback);
    }

    /// <summary>
    /// A failed profile request logs the user out and returns to the login view, so the whole
    /// session ends.
    /// </summary>
    private void GetPlayerInfoCallback(IGraphResult result)
    {
        Debug.Log("MY_Facebook GetPlayerInfoCallback");
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            Debug.Log("MY_Facebook GetPlayerInfoCallback    Retrieve facebook profile failed");   
            loadingText.text = "Retrieve facebook profile failed.";
            FB.LogOut();
            ShowView(VIEW_LOGIN);
        }
        else
        {
            Debug.Log(LOG_PREFIX + result.RawResult);
            //保存我的名字
            string s;
            if (Utilities.TryGetValue<string>(result.ResultDictionary, "first_name", out s))
            {
                _myFirstName = s;
                FacebookPlayer.GetInstance().SetPlayerName(_myFirstName);
                Debug.Log("MY_Facebook GetPlayerInfoCallback  first name=" + s);
            }
            if (Utilities.TryGetValue<string>(result.ResultDictionary, "name", out s))
            {
                _myName = s;
                Debug.Log("MY_Facebook GetPlayerInfoCallback  name=" + s);
            }
            // If a field was missing from the response, its variable keeps its earlier value (null
            // at first), and that value is what gets saved.
            PlayerPrefs.SetString(FACEBOOK_NAME_RECORD, _myName);
            PlayerPrefs.SetString(FACEBOOK_FIRSTNAME_RECORD, _myFirstName);
            PlayerPrefs.Save();
            _gotFacebookNameFlag = true;


            //procide img
            string url = GraphUtil.DeserializePictureURL(result.ResultDictionary);
            Debug.Log("MY_Facebook GetPlayerInfoCallback  player image url=" + url);
            GraphUtil.LoadImgFromURL(url, (Texture2D pictureTexture)=>
            {
                // A null texture from the loader is ignored, so the player keeps the previous
                // picture.
                if (pictureTexture != null)
                {
                    Debug.Log("MY_Facebook GetPlayerInfoCallback  got player image");
                    FacebookPlayer.GetInstance().SetPlayerTexture(pictureTexture);
                }
            });
        }
    }
    #endregion

    #region EVERYONE
    /// <summary>
    /// Requests up to 100 friends with only the fields NotifyFriendsLoaded reads: id, first_name
    /// and picture.data.url.
    /// </summary>
    public void GetFriends()
    {
        Debug.Log("MY_Facebook GetFriends  enter");
        string q = "/me/friends?fields=id,first_name,picture.width(128).height(128)&limit=100";
        FB.API(q, HttpMethod.GET, GetFriendsCallback);
    }


    /// <summary>
    /// Both branches end in NotifyFriendsLoaded, so the panel never stays on the loading view.
    /// After an error it works with whatever friends already holds, either the cache restored at
    /// init or the empty list from Start.
    /// </summary>
    private void GetFriendsCallback(IGraphResult result)
    {
        Debug.Log("MY_Facebook GetFriendsCallback");
        if (result.Error != null)
        {
            Debug.Log("MY_Facebook GetFriendsCallback  error");
            Debug.LogError(result.Error);
            loadingText.text = "Loading your friends...";
            NotifyFriendsLoaded();
        }
        else
        {
            Debug.Log(LOG_PREFIX + result.RawResult);
            // The raw JSON is saved before parsing, so a response that fails to parse is still
            // replayed by RetrieveFriendsRecord on the next launch.
            SaveFriendsRecord(result.RawResult);
            DeserializeJSONFriendsEx(result.RawResult);
            NotifyFriendsLoaded();

        }
    }

    private void CacheFriends(List<object> newFriends)
    {
        Debug.Log("MY_Facebook CacheFriends  enter");

    }




    /// <summary>
    /// Fetches up to 100 invitable friends and hands the data array to CacheFriends.
    /// </summary>
    public void GetInvitableFriends()
    {
        string q = "/me/invitable_friends?fields=id,first_name,picture.width(128).height(128)&limit=100";
        FB.API(q, HttpMethod.GET, GetInvitableFriendsCallback);
    }

    private void GetInvitableFriendsCallback(IGraphResult result)
    {
        Debug.Log("GetInvitableFriendsCallback");
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
        }
        else
        {
            Debug.Log(result.RawResult);
            object o;
            if (result.ResultDictionary.TryGetValue("data", out o))
            {
                var invitables = (List<object>)o;
                CacheFriends(invitables);
            }
        }
    }


    /// <summary>
    /// Performs the same steps as NotifyFriendsLoaded on the current friends list.
    /// </summary>
    public void NotifyLoadFriendsFromRecord() {
        Debug.Log("MY_Facebook NotifyLoadFriendsFromRecord  enter  friends count=" + friends.Count);
        for (int i = 0; i < friends.Count; i++)
        {
            var entry = friends[i] as Dictionary<string, System.Object>;   // type of entry is IDictionary<string, object>
            Debug.Log("MY_Facebook Friend name=" + entry["first_name"].ToString());
            var picture = entry["picture"] as Dictionary<string, System.Object>;
            var pictureData = picture["data"] as Dictionary<string, System.Object>;
            Debug.Log("MY_Facebook Friend picture url=" + pictureData["url"].ToString());
            UserProfileImageManager.GetInstance().LoadFriendImgFromID(entry["id"].ToString());
            UserProfileImageManager.GetInstance().SaveFriendName(entry["id"].ToString(), entry["first_name"].ToString());
        }
        if (friends.Count <= 0)
        {
            Debug.Log("MY_Facebook NotifyFriendsLoaded  No friends loaded...");
            loadingText.text = "No friends loaded...";
            ShowView(VIEW_NO_FRIENDS);
            return;
        }
        GetScores();
        loadingText.text = "Reading your friends score...";
    }

    /// <summary>
    /// For each friend, it passes the image and first name to UserProfileImageManager. Every entry
    /// must have id, first_name and picture.data.url, or the loop throws. It then shows the
    /// no-friends view for an empty list or starts GetScores.
    /// </summary>
    public void NotifyFriendsLoaded()
    {
        Debug.Log("MY_Facebook NotifyFriendsLoaded  enter  friends count=" + friends.Count);
        for (int i = 0; i < friends.Count; i++)
        {
            var entry = friends[i] as Dictionary<string, System.Object>;   // type of entry is IDictionary<string, object>
            Debug.Log("MY_Facebook Friend name=" + entry["first_name"].ToString());
            var picture = entry["picture"] as Dictionary<string, System.Object>;
            var pictureData = picture["data"] as Dictionary<string, System.Object>;
            Debug.Log("MY_Facebook Friend picture url=" + pictureData["url"].ToString());
            UserProfileImageManager.GetInstance().LoadFriendImgFromID(entry["id"].ToString());
            UserProfileImageManager.GetInstance().SaveFriendName(entry["id"].ToString(), entry["first_name"].ToString());
        }
        if (friends.Count <= 0)
        {
            Debug.Log("MY_Facebook NotifyFriendsLoaded  No friends loaded...");
            loadingText.text = "No friends loaded...";
            ShowView(VIEW_NO_FRIENDS);
            return;
        }
        GetScores();
        loadingText.text = "Reading your friends score...";
    }

    /// <summary>
    /// Returns 0 until a friends list has been loaded, because Start creates the list empty.
    /// </summary>
    public int GetFriendsCount()
    {

        return friends.Count;
    }
    /// <summary>
    /// Returned in the same order as GetFriendsIds, so index i refers to the same friend in both
    /// lists.
    /// </summary>
    public List<string> GetFriendsNames()
    {
        List<string> t = new List<string>();
        for (int i = 0; i < friends.Count; i++)
        {
            var entry = friends[i] as Dictionary<string, System.Object>;   // type of entry is IDictionary<string, object>
            t.Add(entry["first_name"].ToString());
            Debug.Log("GetFriendsIds  name=" + entry["first_name"].ToString());
        }
        return t;
    }
    public List<string> GetFriendsIds()
    {
        List<string> t = new List<string>();
        for (int i = 0; i < friends.Count; i++)
        {
            var entry = friends[i] as Dictionary<string, System.Object>;   // type of entry is IDictionary<string, object>
            t.Add(entry["id"].ToString());
            Debug.Log("GetFriendsIds  id=" + entry["id"].ToString());
        }
        return t;
    }

    /// <summary>
    /// Returns null instead of throwing for an index outside 0..Count-1.
    /// </summary>
    public string GetFriendsId(int index)
    {
        if (index < 0 || index >= friends.Count)
            return null;
        var entry = friends[index] as Dictionary<string, System.Object>;   // type of entry is IDictionary<string, object>
        return entry["id"].ToString();
    }
	#endregion
    /// <summary>
    /// Panels are moved rather than deactivated, so their scripts keep running while off screen. An
    /// index with no matching case leaves every sub-panel where it is.
    /// </summary>
    public void ShowView(int viewIndex) {
        switch (viewIndex) {
            case VIEW_LOGIN:
                facebookLoginObj.transform.localPosition = new Vector3(0, 0, 1);
                facebookLoadingObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookStageLeaderboardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookStageScoreLeaderboardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                inviteRewardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                shareObj.transform.localPosition = new Vector3(10000, 10000, 1);
                break;
            case VIEW_LOADING:
                facebookLoginObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookLoadingObj.transform.localPosition = new Vector3(0, 0, 0);
                facebookStageLeaderboardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookStageScoreLeaderboardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                inviteRewardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                shareObj.transform.localPosition = new Vector3(10000, 10000, 1);
                break;
            case VIEW_HIGHEST_STAGE:
                facebookLoginObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookLoadingObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookStageLeaderboardObj.transform.localPosition = new Vector3(0, 0, 0);
                facebookStageScoreLeaderboardObj.transform.localPosition = new Vector3(10000, 10000, 1);

                if (_inviteDisplayFlag)
                {
                    inviteRewardObj.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    inviteRewardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                }
                shareObj.transform.localPosition = new Vector3(10000, 10000, 1);
                break;
            case VIEW_STAGE_SCORE:
                facebookLoginObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookLoadingObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookStageLeaderboardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookStageScoreLeaderboardObj.transform.localPosition = new Vector3(0, 0, 0);
                if (_inviteDisplayFlag)
                {
                    inviteRewardObj.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    inviteRewardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                }
                shareObj.transform.localPosition = new Vector3(10000, 10000, 1);
                break;
		case VIEW_STAGE_SHARE:
                facebookLoginObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookLoadingObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookStageLeaderboardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                facebookStageScoreLeaderboardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                inviteRewardObj.transform.localPosition = new Vector3(10000, 10000, 1);
                shareObj.transform.localPosition = new Vector3(0, 0, 0);
				break;
        }
    }

    /// <summary>
    /// Both paths end with all sub-panels active except the share panel, which is deactivated and
    /// moved off screen. The tween path does this in OnWindowHideComplete after the move finishes.
    /// </summary>
    public void HideWindow() {
        if (_useTweenFlag) {
            Hashtable hash = iTween.Hash("position", new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z),
                "time", tweenTime,
                "islocal", true,
                "onComplete", "OnWindowHideComplete",
                "onCompleteTarget", gameObject);
            iTween.MoveTo(gameObject, hash);
        }
        else {
            gameObject.transform.localPosition = new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z);
            facebookLoginObj.SetActive(true);
            facebookLoadingObj.SetActive(true);
            facebookStageLeaderboardObj.SetActive(true);
            facebookStageScoreLeaderboardObj.SetActive(true);
            inviteRewardObj.SetActive(true);

            shareObj.SetActive(false);
            shareObj.transform.localPosition = new Vector3(10000, 10000, 0);
        }
    }

    /// <summary>
    /// Reached only by name through iTween's onComplete. It repeats the cleanup of HideWindow's
    /// immediate branch.
    /// </summary>
    void OnWindowHideComplete() {
        facebookLoginObj.SetActive(true);
        facebookLoadingObj.SetActive(true);
        facebookStageLeaderboardObj.SetActive(true);
        facebookStageScoreLeaderboardObj.SetActive(true);
        inviteRewardObj.SetActive(true);

        shareObj.SetActive(false);
        shareObj.transform.localPosition = new Vector3(10000, 10000, 0);
    }

    /// <summary>
    /// Forwards to ShowWindow with the y offset and the flag in ShowWindow's parameter order.
    /// </summary>
    public void ShowWindowWithYOffset(bool highestStage, int yO, bool donotConstructLeaderBoard = false)
    {
        ShowWindow(highestStage, donotConstructLeaderBoard, yO);
    }

    public void ShowWindow(bool highestStage, bool donotConstructLeaderBoard = false, int yO = 0) {

    }

    /// <summary>
    /// Hides the window again unless MainView reports that the stage view is showing.
    /// </summary>
    void OnWindowShowComplete() {
        if (!MainView.GetInstance().IsStageViewShow()) {
            HideWindow();
        }
    }

    /// <summary>
    /// Sets the id on every friend whose first name equals fname, so friends sharing a first name
    /// all get the same id. Only the in-memory list changes; the PlayerPrefs record stays as
    /// fetched.
    /// </summary>
    public void NotifyParseFriendLoaded(string fid, string fname) {
        for (int i = 0; i < friends.Count; i++)
        {
            var entry = friends[i] as Dictionary<string, System.Object>;   // type of entry is IDictionary<string, object>
            if (entry["first_name"].ToString().Equals(fname))
            {
                entry["id"] = fid;
            }
        }
    }

    /// <summary>
    /// Returns the first matching friend's first name, or the placeholder "Name?" when no id
    /// matches.
    /// </summary>
    public string GetFriendNameByFacebookId(string id)
    {
        for (int i = 0; i < friends.Count; i++)
        {
            var entry = friends[i] as Dictionary<string, System.Object>;   // type of entry is IDictionary<string, object>
            if (entry["id"].ToString().Equals(id))
            {
                return entry["first_name"].ToString();
            }
        }
        return "Name?";
    }

    const int FRIENDS_LIMIT = 100;

    
    /// <summary>
    /// Returns when logged out. With no friends yet, it shows the loading view and returns.
    /// Otherwise it clears the score grid and shows the score view.
    /// </summary>
    public void ConstructScoresLeaderBoard(int targetStage) {
        Debug.Log("|||||||||||||||||||||||ConstructScoresLeaderBoard  enter");
        if (!FB.IsLoggedIn)
        {

            return;
        }

        const int hs = 1;
        const string hsid = "DeID";
        const string hsname = "DeName";
    
        int key = FRIENDS_LIMIT;
        GameObject o;



        if (friends.Count <= 0)
        {
            ShowView(VIEW_LOADING);
            loadingText.text = "Loading your friends...";
            return;
        }

        for (int i = 0; i < facebookStageScoreUIGrid.transform.childCount; i++)
        {
            o = facebookStageScoreUIGrid.transform.GetChild(i).gameObject;
            DestroyObject(o);
        }
        // Detaching first lets Reposition lay out an empty grid; the destroyed children would
        // otherwise still be counted until the frame ends.
        facebookStageScoreUIGrid.transform.DetachChildren();
        facebookStageScoreUIGrid.Reposition();
        ShowView(VIEW_STAGE_SCORE);

    }
    /// <summary>
    /// Builds the score leaderboard for the player's current stage from UserManager.
    /// </summary>
    public void ConstructStageLeaderBoard() {
        Debug.Log("|||||||||||||||||||||||ConstructStageLeaderBoard  enter");
        if (!FB.IsLoggedIn)
        {

            return;
        }
        
        ConstructScoresLeaderBoard(UserManager.GetInstance().Stage);
    }

    /// <summary>
    /// The fid argument is only logged; every friend icon on the map is told to refresh its
    /// profile. Each child must carry a FriendIconItemScript, or the cast result is null and the
    /// call throws.
    /// </summary>
    public void NotifyFriendsProfileLoaded(string fid)
    {
        Debug.Log("MY_Facebook NotifyFriendsProfileLoaded  enter  fid=" + fid);
        //在玩家头像上的对方头像
        GameObject fob;
        FriendIconItemScript sc;
        for (int i = 0; i < facebookFriendsPlayerIconObj.transform.childCount; i++)
        {
            fob = facebookFriendsPlayerIconObj.transform.GetChild(i).gameObject;
            sc = (FriendIconItemScript)fob.GetComponent(typeof(FriendIconItemScript));
            sc.UpdateFriendProfile();
        }

    }
}
