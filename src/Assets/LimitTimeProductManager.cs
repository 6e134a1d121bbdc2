/*
 * Runs a timed offer that lasts eight hours from its start time. Start restores the start time and
 * offer index from PlayerPrefs. CheckLimitOffer or EnalbeOfferWithIndex starts a new offer and
 * saves it, and DisalbeCurrentOffer moves the start time far into the past. Each frame, Update
 * compares the clock with the start time, sets offerValid, and shows or hides iconObj with a
 * countdown in timeLabel. GetOfferNums derives seven quantities from the current offer index.
 * GetInstance returns the instance set in Start, so it returns null before any Start has run.
 */
using UnityEngine;
using System;
using P31;

public class LimitTimeProductManager : MonoBehaviour {

    public GameObject iconObj;
	
    public UILabel timeLabel;
	

    public const string LIMIT_OFFER_RECORD_TYPE = "LimitOfferRecordType";
    public const string LIMIT_OFFER_RECORD_TIME = "LimitOfferRecordTime";
	
	
    private static LimitTimeProductManager _instance;
	
    private DateTime offerStartTime;
    private int offerIndex;
	
	
    /// <summary>
    /// Stage numbers that start an offer. A match at position i starts offer index i + 1, so the
    /// indices run from 1 to 16.
    /// </summary>
    private int [] offerTriggerLevel = new int[16] {10 , 18 , 26 , 39 , 52, 78 , 91, 114 , 137 , 160 , 183, 206, 229, 242, 265, 290};

	
    /// <summary>
    /// 8 * 3600 = 28800 seconds.
    /// </summary>
    public const int OFFER_LAST_TIME = 8 * 3600; //second
	
    private bool offerNotified = false;
    private bool offerValid = false;
	
    public bool OfferNotifyed
    {
        get
        {
            return offerNotified;
        }
        set
        {
            offerNotified = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        _instance = this;

        offerNotified = false;

        string dateTime = PlayerPrefs.GetString(LIMIT_OFFER_RECORD_TIME, string.Empty);
        // With no stored record, the start falls back to a date in 2000, far more than eight hours
        // ago, so Update treats the offer as expired.
        if (dateTime.Equals(string.Empty))
        {
            offerStartTime = new DateTime(2000, 1, 1);
        }
        else
        {
            offerStartTime = DateTime.Parse(dateTime);
        }

        // The offer index defaults to 1 when nothing is stored.
        offerIndex = PlayerPrefs.GetInt(LIMIT_OFFER_RECORD_TYPE, 1);
    }

    public void EnalbeOfferWithIndex(int iii)
    {
        offerStartTime = DateTime.Now;
        offerIndex = iii;
		
        // The start time is saved as text so that Start can resume a running offer after a
        // restart.
        PlayerPrefs.SetString(LIMIT_OFFER_RECORD_TIME, offerStartTime.ToString());
        PlayerPrefs.SetInt(LIMIT_OFFER_RECORD_TYPE, offerIndex);
        PlayerPrefs.Save();

        offerNotified = false;
    }

    public void DisalbeCurrentOffer()
    {
        // The start is moved to a date in 2000, so the next Update sees the offer as expired. The
        // index is saved unchanged.
        offerStartTime = new DateTime(2000, 1, 1);;

        PlayerPrefs.SetString(LIMIT_OFFER_RECORD_TIME, offerStartTime.ToString());
        PlayerPrefs.SetInt(LIMIT_OFFER_RECORD_TYPE, offerIndex);
        PlayerPrefs.Save();

        offerNotified = false;
    }

    public bool IsOfferEnable()
    {
        return offerValid;
    }

    public static LimitTimeProductManager GetInstance()
    {
        return _instance;

    }
	
    double _offerTimeLeft;

    public string GetTimeLeftString()
    {
	    // Splits the remaining seconds into hours, minutes and seconds. For example, 3725 seconds
	    // gives 1 hour, (3725 / 60) % 60 = 2 minutes and 5 seconds, shown as "01:02:05".
	    int Hour = (int)(_offerTimeLeft / 3600);
        int Minute = (int)((_offerTimeLeft / 60) % 60);
        int Second = (int)(_offerTimeLeft % 60);
	
        return Hour.ToString("00") + ":" + Minute.ToString("00") + ":" + Second.ToString("00");
    }

    // Update is called once per frame
    void Update()
    {
	    DateTime now = DateTime.Now;

        // Despite its name, this holds the seconds elapsed since the offer started, not the
        // seconds left.
        double leftTime = now.Subtract(offerStartTime).TotalSeconds;
		
        if (leftTime >= OFFER_LAST_TIME)
        {
            offerValid = false;
        }
        else
        {
            offerValid = true;
            // For example, one hour after the start: 28800 - 3600 = 25200 seconds, shown as
            // 07:00:00.
            _offerTimeLeft = OFFER_LAST_TIME - leftTime;
        }
		
        if (offerValid)
        {
            iconObj.SetActive(true);
		
            timeLabel.text = GetTimeLeftString();
        }
        else
        {
            iconObj.SetActive(false);
        }
		
    }
	
    public void GetOfferNums(out int n1, out int n2, out int n3, out int n4, out int n5, out int n6, out int n7)
    {
        n1 = n2 = n3 = n4 = n5 = n6 = n7 = 0;

        // Integer division makes the later values rise in steps. With offerIndex 3: n1 = 11, n2 =
        // 350, n3 = 4, n4 = 4, n5 = 2, n6 = 1, n7 = 3.
        n1 = 8 + offerIndex;
        n2 = 200 + offerIndex * 50;
        n3 = 1 + offerIndex;
        n4 = 3 + offerIndex / 3;
        n5 = 2 + offerIndex / 4;
        n6 = 1 + offerIndex / 5;
        n7 = 2 + offerIndex / 3;
    }
	
    public void CheckLimitOffer(int stage)
    {
	    // Only the first matching entry starts an offer. A stage not in the table leaves the
	    // current offer unchanged.
	    for (int i = 0 ; i < offerTriggerLevel.Length ; i++ )
	    {
		    if (stage == offerTriggerLevel[i])
		    {
			    EnalbeOfferWithIndex(i + 1);
			    break;		
		    }
	    }
    }
}
