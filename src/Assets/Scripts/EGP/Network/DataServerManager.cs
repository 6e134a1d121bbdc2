/*
 * Syncs player progress with a remote data server using HTTP POST forms. Start restores the cached
 * Facebook id, asks the server for the saved record, and queues a launch report. Each request runs
 * as a coroutine on this component and sends a WWWForm whose action field picks the server
 * operation: add, get, launch or pay. Two flags allow at most one delayed user upload and one read
 * at a time. A read result is merged into local state only when the server's level is not below
 * the local one; coins and diamonds then take the larger of the two values.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using MiniJSON;

public class DataServerManager : MonoBehaviour
{
	/// <summary>
	/// Every request posts to this one endpoint, and GAME_NAME goes with each request as the
	/// game_name field.
	/// </summary>
	public const string DATA_SERVER_URL = "https://www.gamedata.example/DataServer/app.php";//your url
	public const string GAME_NAME = "ToyCrush";//your game name in data server

    public const bool IS_AMAZON = false;

	/// <summary>
	/// UPLOAD_DELAY_SEC is the debounce window used by UploadUserDataCo, and LAUNCH_DELAY_SEC is
	/// the wait before the launch report is built.
	/// </summary>
	public const int UPLOAD_DELAY_SEC = 10;
	public const int LAUNCH_DELAY_SEC = 5;
	public const int READ_DELAY_SEC = 8;


	//... ... Local Data Cached Key
	private const string SERVER_DATA_RETRIEVED = "ServerDataRetrieved";
    private bool _serverDataRetrieved = false;
    /// <summary>
    /// The getter reads the stored int on each access; 1 means true, and a missing key reads as 0.
    /// The setter compares against the in-memory field, which starts false on every run, and writes
    /// only when the value differs from that field.
    /// </summary>
    public bool ServerDataRetrieved
    {
        get
        {
            int getValue = PlayerPrefs.GetInt(SERVER_DATA_RETRIEVED, 0);
			return (getValue == 1);
        }    

        set
        {
            if (_serverDataRetrieved != value)
            {
                _serverDataRetrieved = value;

                PlayerPrefs.SetInt(SERVER_DATA_RETRIEVED, _serverDataRetrieved ? 1 : 0);
                PlayerPrefs.Save();
            }
        }
    }

    //... ... Local Data
    private const string FACEBOOK_ID_STORED = "FacebookIdStored";

	//... ... Runtime Variable

    private bool _serverUploading = false;
	private bool _waitingUpload=false;
	private static DataServerManager _instance;
	private const string LOG_PREFIX = "DataServer ";

	//... ... Facebook ID
    private string facebook_id=string.Empty;
	/// <summary>
	/// The setter also writes the id to PlayerPrefs under FACEBOOK_ID_STORED, so Start can restore
	/// it on the next launch.
	/// </summary>
	public string Facebook_ID
	{
		get{return facebook_id;}
		set{facebook_id=value;
            //... ... Cache Facebook_ID locally
            PlayerPrefs.SetString(FACEBOOK_ID_STORED, facebook_id);
            PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Clears only the stored copy. The in-memory facebook_id keeps its value, so HasFacebookId
	/// goes on returning true until the next Start reloads the stored value.
	/// </summary>
	public void ResetFacebookID()
	{
		PlayerPrefs.SetString(FACEBOOK_ID_STORED, string.Empty);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// UploadUserData and ReadUserDataFromServer refuse to start their requests while this returns
	/// false.
	/// </summary>
	public bool HasFacebookId()
	{
		if(facebook_id.Equals(string.Empty))//no fb id
		{
			return false;
		}
		
		return true;
	}

    /// <summary>
    /// Set while ReadUserDataFromServerCo is running, so a second read started in the meantime
    /// exits at once.
    /// </summary>
    private bool _readServerData = false;

    //test
    private string testJson = "false";

	// Use this for initialization
	void Start ()
    {
        // The instance is registered before any request starts. The read is skipped when no
        // Facebook id was cached, but the launch report is queued either way.
        _instance = this;

        facebook_id = PlayerPrefs.GetString(FACEBOOK_ID_STORED, string.Empty);

        ReadUserDataFromServer();

        UploadLaunchEvent();
	}

	public static DataServerManager GetInstance()
	{
        return _instance;
	}

	/********************************* Upload User Data *********************************/
	public bool UploadUserData()
	{
		// Returning true means only that the upload coroutine was started, not that data reached
		// the server; the coroutine may still exit at once if another upload is already waiting.
		// Starting it by name uses Unity's string overload of StartCoroutine.
		if(!HasFacebookId())//no fb id
		{
			return false;
		}
		
		StartCoroutine("UploadUserDataCo");
		return true;
	}

    /// <summary>
    /// Debounces uploads. The first call sets _waitingUpload and sleeps UPLOAD_DELAY_SEC, and every
    /// call made before that POST returns exits at the guard. The single POST then sends the values
    /// current when it is built; for example, calls at 0 s and 4 s produce one POST at about 10 s.
    /// </summary>
    IEnumerator UploadUserDataCo()
    {
		Debug.Log ("DataServer UploadUserDataCo enter");

		//... ... Wait to stop writing continuously
		if(_waitingUpload)
		{
			Debug.Log ("DataServer UploadUserDataCo break  _waitingUpload");
			yield break;
		}

		_waitingUpload = true;

		//... ... Waiting UPLOAD_DELAY_SEC
		yield return new WaitForSeconds(UPLOAD_DELAY_SEC);

		// The form carries local Corns as coins, Diamonds as money and HighestStage as
		// cur_process. These are the same three fields that ReadUserDataFromServerCo parses back.
		WWWForm form = new WWWForm();

		form.AddField("action", "add");
		form.AddField("game_name", GAME_NAME);
		form.AddField("facebook_id", Facebook_ID);
		form.AddField("coins", UserManager.GetInstance().Corns);//coins
		form.AddField("money", UserManager.GetInstance().Diamonds);//cash
		form.AddField("cur_process", StageManager.HighestStage);//level
		form.AddField("device", SystemInfo.deviceUniqueIdentifier);
		form.AddField("other", "android");
		
		WWW getData = new WWW(DATA_SERVER_URL, form);
		
		yield return getData;

		// WWW reports a failure through a non-empty error string rather than an exception, so a
		// failed upload is only logged and not retried.
		if (!string.IsNullOrEmpty(getData.error)) 
		{
			Debug.Log ("DataServer POST error");
			Debug.Log (LOG_PREFIX + getData.error);
		}
		else 
		{
			Debug.Log ("DataServer POST succees");
			Debug.Log ("DataServer getData=" + getData.text);
		}
		
		// Cleared after both success and error, so the next UploadUserData call starts a new
		// debounce window.
		_waitingUpload = false;
    }

    /// <summary>
    /// Runs the same parse-and-merge steps as ReadUserDataFromServerCo, without the sync message,
    /// on the testJson field instead of a server reply. If the text does not deserialize to a
    /// dictionary, the cast gives null and the resulting exception is caught and logged.
    /// </summary>
    public void TestReadUser()
    {
        Debug.Log("DataServer TestReadUser enter");

        try
        {
            Dictionary<string, object> myPlayer = Json.Deserialize(testJson) as Dictionary<string, object>;
            // Each value goes through ToString before parsing, so a field works whether MiniJSON
            // returns it as a number or as a string.
            int coins = int.Parse(myPlayer["coins"].ToString());
            double cash = double.Parse(myPlayer["money"].ToString());
            int currentLevel = int.Parse(myPlayer["cur_process"].ToString());

            Debug.Log("DataServer ReadUserDataFromServerCo returned  coins=" + coins);
            Debug.Log("DataServer ReadUserDataFromServerCo returned  cash=" + cash);
            Debug.Log("DataServer ReadUserDataFromServerCo returned  currentLevel=" + currentLevel);

            if (currentLevel < StageManager.HighestStage) //local level is high. 
            {
                Debug.Log("DataServer ReadUserDataFromServerCo  server side level < local level");
            }
            else
            {
                if (currentLevel > StageManager.HighestStage) 
                {
                    Debug.Log("DataServer ReadUserDataFromServerCo  sync to level " + currentLevel);
                    StageManager.GetInstance().SyncToStageByFacebook(currentLevel);
                    MapPanel.GetInstance().UpdateAllStageStatus();

                    FacebookPlayer.GetInstance().SetToStagePosIm(currentLevel + 1);
                }

                if (coins > UserManager.GetInstance().Corns)
                {
                    UserManager.GetInstance().Corns = coins;
                }

                if (cash > UserManager.GetInstance().Diamonds)
                {
                    UserManager.GetInstance().Diamonds = (int)cash; 
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("DataServer parse exception : " + e);
        }

    }

	/********************************* Read User Data *********************************/
	public bool ReadUserDataFromServer()
	{
        // Returns false without sending any request when no Facebook id is known. True means only
        // that the coroutine was started.
        Debug.Log("DataServer ReadUserDataFromServer enter");

		if(!HasFacebookId())//no fb id
		{
            Debug.Log("DataServer ReadUserDataFromServer Facebook not login");
			return false;
		}
		
		StartCoroutine("ReadUserDataFromServerCo");

        return true;
	}

    IEnumerator ReadUserDataFromServerCo()
    {
        Debug.Log("DataServer ReadUserDataFromServerCo enter");

        // Only one read runs at a time. A call made while a request is pending ends here and
        // leaves the flag set for the running read to clear.
        if (_readServerData == true)
        {
            yield break;
        }
        else
        {
            _readServerData = true;
        }

		WWWForm form = new WWWForm();
		
		// The get action needs only the game name and the Facebook id. The reply is handled either
		// as the literal text false or as a JSON object holding coins, money and cur_process.
		form.AddField("action", "get");
		form.AddField("game_name", GAME_NAME);
		form.AddField("facebook_id", Facebook_ID);

        WWW getData = new WWW(DATA_SERVER_URL, form);

        yield return getData;

		if (!string.IsNullOrEmpty(getData.error)) 
		{
            Debug.Log("DataServer ReadUserDataFromServerCo  POST error");
            Debug.Log(LOG_PREFIX + getData.error);
        }
		else 
		{
            // A reply of exactly false means no record exists for this id, and local data is left
            // unchanged.
            if (getData.text.Equals("false"))//no record
            {
                Debug.Log("DataServer ReadUserDataFromServerCo  no record");
            }
            else
            {
                Debug.Log("DataServer ReadUserDataFromServerCo  POST succees");
                Debug.Log("DataServer getData=" + getData.text);

                try
                {
                    Dictionary<string, object> myPlayer = Json.Deserialize(getData.text) as Dictionary<string, object>;
                    int coins = int.Parse(myPlayer["coins"].ToString());
                    double cash = double.Parse(myPlayer["money"].ToString());//actually int value
                    int currentLevel = int.Parse(myPlayer["cur_process"].ToString());

                    Debug.Log("DataServer ReadUserDataFromServerCo returned  coins=" + coins);
                    Debug.Log("DataServer ReadUserDataFromServerCo returned  cash=" + cash);
                    Debug.Log("DataServer ReadUserDataFromServerCo returned  currentLevel=" + currentLevel);

                    // Merge rule, taking a local HighestStage of 5. A server level of 3 is ignored
                    // completely, even when the server has more coins. A level of 5 keeps the
                    // local stage but raises Corns and Diamonds to the server values when those
                    // are larger. A level of 8 also syncs the stages, refreshes the map and moves
                    // the player icon before the currency checks.
                    if (currentLevel < StageManager.HighestStage) //local level is high. use local value.
                    {
                        Debug.Log("DataServer ReadUserDataFromServerCo  server side level < local level");
                    }
                    else
                    {
                        if (currentLevel > StageManager.HighestStage) //Sync to level
                        {
                            MessageWindow.GetInstance().ShowWarning("Have synced your game progress to this device! Have Fun!");
                            Debug.Log("DataServer ReadUserDataFromServerCo  sync to level " + currentLevel);
                            // The map is refreshed only after the stage sync, and the icon is then
                            // placed at position currentLevel + 1.
                            StageManager.GetInstance().SyncToStageByFacebook(currentLevel);
                            MapPanel.GetInstance().UpdateAllStageStatus();

                            //update icon position
                            FacebookPlayer.GetInstance().SetToStagePosIm(currentLevel + 1);
                        }

                        if (coins > UserManager.GetInstance().Corns)
                        {
                            UserManager.GetInstance().Corns = coins;
                        }

                        if (cash > UserManager.GetInstance().Diamonds)
                        {
                            // The money value arrives as a double and the int cast truncates it;
                            // for example, 12.9 becomes 12.
                            UserManager.GetInstance().Diamonds = (int)cash; 
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log("DataServer parse exception : " + e);
                }
            }//no record
        }

        // Every path past the guard reaches this line, including request errors, no-record replies
        // and caught parse exceptions, so a later read can run.
        _readServerData = false;
    }
	
	/********************************* Launch *********************************/
	public void UploadLaunchEvent()
	{
		// The launch report is sent whether or not a Facebook id is known, and its form has no
		// facebook_id field.
		Debug.Log ("DataServer UploadLaunchEvent enter");

        StartCoroutine("UploadLaunchEventCo");
    }
    
    /// <summary>
    /// Waits LAUNCH_DELAY_SEC seconds before reading the currency and stage values, so they are
    /// sampled about five seconds after Start rather than at Start itself.
    /// </summary>
    IEnumerator UploadLaunchEventCo()
    {
		Debug.Log ("DataServer UploadLaunchEventCo enter");

		//... ... Waiting LAUNCH_DELAY_SEC
		yield return new WaitForSeconds(LAUNCH_DELAY_SEC);

        //... ... Output
		WWWForm form = new WWWForm();

		form.AddField("action", "launch");
		form.AddField("game_name", GAME_NAME);
		form.AddField("coins", UserManager.GetInstance().Corns);
		form.AddField("money", UserManager.GetInstance().Diamonds);//cash
		form.AddField("cur_process", StageManager.HighestStage);//level
		// This form names its device field device_id and its platform field platform, whereas
		// UploadUserDataCo uses device and other.
		form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("platform", "android");

        WWW getData = new WWW(DATA_SERVER_URL, form);

        yield return getData;

		if (!string.IsNullOrEmpty(getData.error)) 
		{
            Debug.Log("DataServer UploadLaunchEventCo  POST error");
            Debug.Log(LOG_PREFIX + getData.error);
        }
		else 
		{
            Debug.Log("DataServer UploadLaunchEventCo  POST succees");
            Debug.Log("DataServer getData=" + getData.text);
        }
	}

	/********************************* Payment *********************************/
	public void UploadPaymentData(int money)
	{
        // The string overload of StartCoroutine passes money as the coroutine's single argument.
        // The payment POST is sent at once, with no delay, no debounce and no Facebook id check.
        Debug.Log("DataServer UploadPaymentData enter money=" + money);

        StartCoroutine("UploadPaymentDataCo" , money);
    }
    
    IEnumerator UploadPaymentDataCo(int money)
    {
		Debug.Log ("DataServer UploadPaymentDataCo enter");

        WWWForm form = new WWWForm();
		
		form.AddField("action", "pay");
		form.AddField("game_name", GAME_NAME);
		form.AddField("money", money);
		form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("platform", "android");
		
		WWW getData = new WWW(DATA_SERVER_URL, form);
		
		yield return getData;
		
		if (!string.IsNullOrEmpty(getData.error)) 
		{
			Debug.Log ("DataServer UploadPaymentDataCo  POST error");
			Debug.Log (LOG_PREFIX + getData.error);
		}
		else 
		{
			Debug.Log ("DataServer UploadPaymentDataCo  POST succees");
			Debug.Log ("DataServer getData=" + getData.text);
		}
    }
}
