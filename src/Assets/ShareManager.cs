/*
 * Tracks two time gates stored in PlayerPrefs. The daily share is ready once the calendar day
 * differs from the last share. The free continue stays active for 30 minutes after
 * StartFreeContinue. Start registers the instance and loads both timestamps through
 * ReadTimeRecord. UpdateShareTime and StartFreeContinue stamp the current time and save it, and
 * ResetTimeRecord sets both stamps to a date in 2000. Each frame, Update recomputes both flags
 * from the stored times and fills the hour, minute and second fields that the two string getters
 * format.
 */
using UnityEngine;
using P31;
using System;

public class ShareManager : MonoBehaviour {

	private static ShareManager _instance;
	
	/// <summary>
	/// Length of the free-continue window, in minutes.
	/// </summary>
	public const int FREE_CONTINUE_REWARD_TIME = 30;
	
	public const string DAILY_SHARE_TIME_PREFIX = "DailyShareTimePrefix";
	public const string FREE_CONTINUE_TIME_PREFIX = "FreeContinueTimePrefix";
	
	private bool isShareReady = false;
	private bool isFreeContinue = false;
	
	private DateTime shareTime;
	
	private DateTime freeContinueStartTime;
	
	private int nextTimeH, nextTimeM, nextTimeS;
	
	private int nextFREECTimeH, nextFREECTimeM, nextFREECTimeS;
	
    public bool IsShareReady
    {
        get
        {
            return isShareReady;
        }
    }


    public bool IsFreeContinue
    {
        get
        {
            return isFreeContinue;
        }
    }


    public string GetFreeContinueTimeString()
    {
        // Formats the cached fields as HH:MM:SS. They change only in Update and StartFreeContinue.
        return string.Empty + nextFREECTimeH.ToString("00") + ":" + nextFREECTimeM.ToString("00") + ":" + nextFREECTimeS.ToString("00");
    }


    public string GetLeftTimeString()
    {
        return string.Empty + nextTimeH.ToString("00") + ":" + nextTimeM.ToString("00") + ":" + nextTimeS.ToString("00");
    }

    public void ResetTimeRecord()
    {
        // A date in 2000 makes the share ready and the free continue expired on the next Update.
        shareTime = new DateTime(2000, 1, 1);
        freeContinueStartTime = new DateTime(2000, 1, 1);
        PlayerPrefs.SetString(DAILY_SHARE_TIME_PREFIX, shareTime.ToString());
        PlayerPrefs.SetString(FREE_CONTINUE_TIME_PREFIX, freeContinueStartTime.ToString());
        PlayerPrefs.Save();
    }

    public void ReadTimeRecord()
    {
        string str = PlayerPrefs.GetString(DAILY_SHARE_TIME_PREFIX, string.Empty);
        // No stored record gives an empty string, which falls back to the date in 2000.
        if (str.Equals(string.Empty))
        {
            shareTime = new DateTime(2000, 1, 1);
        }
        else
        {
            shareTime = DateTime.Parse(str);
        }
        str = PlayerPrefs.GetString(FREE_CONTINUE_TIME_PREFIX, string.Empty);
        if (str.Equals(string.Empty))
        {
            freeContinueStartTime = new DateTime(2000, 1, 1);
        }
        else
        {
            freeContinueStartTime = DateTime.Parse(str);
        }

	}

	public void StartFreeContinue()
	{
		DateTime now = DateTime.Now;
		
        freeContinueStartTime = now;
		
		PlayerPrefs.SetString(FREE_CONTINUE_TIME_PREFIX, freeContinueStartTime.ToString());
        PlayerPrefs.Save();
				
		isFreeContinue = true;
		// Shows 00:30:00 until the next Update recomputes the countdown from the stored start.
		nextFREECTimeH = 0;
		nextFREECTimeM = 30;
		nextFREECTimeS = 0;
	}

    public void UpdateShareTime()
    {
        DateTime now = DateTime.Now;

        shareTime = now;

        PlayerPrefs.SetString(DAILY_SHARE_TIME_PREFIX, shareTime.ToString());
        PlayerPrefs.Save();

        // shareTime was just set to now, so this comparison holds and the first branch runs.
        // Update fills in the countdown on the next frame.
        if (now.Year == shareTime.Year &&
            now.Month == shareTime.Month &&
            now.Day == shareTime.Day)
        {
            isShareReady = false;
            nextTimeH = nextTimeM = nextTimeS = 0;
        }
        else
        {
            isShareReady = true;

	        nextTimeH = 23 - now.Hour;
            nextTimeM = 59 - now.Minute;
            nextTimeS = 60 - now.Second;
        }
    }

	public static ShareManager GetInstance()
	{
		return _instance;
	}
	
	// Use this for initialization
	void Start () {
		
		_instance = this;
		
		ReadTimeRecord();
	}
	
	public void ShareDailyLife()
	{
		FacebookLeaderboardPannel.GetInstance().NotifyShareDailyLife();
	}
	
	// Update is called once per frame
	void Update () {
		
		DateTime now = DateTime.Now;


        // On the same calendar day as the last share, the share is not ready and the fields count
        // down to midnight. For example, 22:15:40 gives 1, 44 and 20, shown as "01:44:20".
        if (now.Year == shareTime.Year &&
            now.Month == shareTime.Month &&
            now.Day == shareTime.Day)
        {
            isShareReady = false;

	        nextTimeH = 23 - now.Hour;
            nextTimeM = 59 - now.Minute;
            nextTimeS = 60 - now.Second;
        }
        else
        {
            isShareReady = true;
			
			nextTimeH = nextTimeM = nextTimeS = 0;
        }
		
		// For example, 12 minutes 20 seconds after the start: 29 - 12 = 17 minutes and 60 - 20 =
		// 40 seconds, shown as "00:17:40".
		if (now.Subtract(freeContinueStartTime).TotalMinutes >= FREE_CONTINUE_REWARD_TIME)
		{
			isFreeContinue = false;
		}
		else
		{
			isFreeContinue = true;
			nextFREECTimeH = 0;
			nextFREECTimeM = 29 - (int)now.Subtract(freeContinueStartTime).TotalMinutes;
			nextFREECTimeS = 60 - (int)(now.Subtract(freeContinueStartTime).TotalSeconds % 60);
		}
	}
}
