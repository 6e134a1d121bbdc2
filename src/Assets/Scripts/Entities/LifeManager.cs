/*
 * Tracks the player's lives and regrows one life every 30 minutes up to a maximum. Every count and
 * timestamp is kept in PlayerPrefs, so regrowth continues across sessions. Start and resume from
 * pause both call ReadRecords, which restores the counts and credits the whole intervals that
 * passed while the app was closed; Update then grants lives live while the count is below the
 * maximum. Spending a life from full starts the regrowth clock. A separate one-time grace window
 * opens on the first stage failure, and for 60 minutes it reports lives as full and blocks
 * UseLife.
 */
using System;
using UnityEngine;

public class LifeManager : MonoBehaviour {
    //Global
    static private LifeManager _instance = null;

    //Constant
    private const int LIFE_GROW_TIME_MINUTE = 30;
    /// <summary>
    /// Length of the grace window after the first failure; the countdown methods also use it as 60
    /// seconds per minute.
    /// </summary>
    private const int FIRST_FAILED_TIME_MINUTE = 60;

    //records
    private const string FIRST_FAILED_TRAINED = "FirstFailedTraindRecord";
    private const string FIRST_FAILED_RECORD = "FirstFailedRecord";
    private const string FIRST_FAILED_TIME_RECORD = "FirstFailedTimeRecord";

    private const string LAST_LIFE_TIME_RECORD = "LastLifeTimeRecord";
    private const string LIFE_COUNT_RECORD = "LifeCountRecord";
    private const string LIFE_MAX_COUNT_RECORD = "LifeMaxCountRecord";
    private const string NO_LIFE_LIMIT_RECORD = "NoLifeLimitRecord";



    // local
    private int maxLivesCount;
    private int currentLives;
    private int noLifeLimit;

    /// <summary>
    /// Start of the current regrowth interval; it is only advanced or compared while lives are
    /// below the maximum.
    /// </summary>
    private DateTime lastLifeTime;
    private DateTime currentTime;
    private DateTime firstFailedTime;

    /// <summary>
    /// Becomes 1 on the first failure and is persisted, so the grace window opens only once until
    /// ResetRecords clears it.
    /// </summary>
    private int firstFailed;
    /// <summary>
    /// Recomputed every Update from firstFailed and firstFailedTime, so it turns off by itself once
    /// 60 minutes have passed.
    /// </summary>
    private bool firstFailling;
    private int firstFailedTraind;

    // Use this for initialization
    void Start() {
        _instance = this;

        ReadRecords();
    }

    /// <summary>
    /// Clears only the PlayerPrefs keys, without Save and without touching the fields, so the
    /// in-memory state changes only after the next ReadRecords.
    /// </summary>
    public void ResetRecords() {
        PlayerPrefs.SetInt(FIRST_FAILED_TRAINED, 0);
        PlayerPrefs.SetInt(FIRST_FAILED_RECORD, 0);
        PlayerPrefs.SetString(FIRST_FAILED_TIME_RECORD, string.Empty);
    }

    void OnApplicationPause(bool pause) {
        if (pause) {

        }
        else {
            ReadRecords();
        }
    }

    // Update is called once per frame
    void Update() {
        currentTime = DateTime.Now;

        //count since last grow time
        if (currentLives < maxLivesCount && (currentTime.Subtract(lastLifeTime)).TotalMinutes >= LIFE_GROW_TIME_MINUTE) {
            currentLives++;
            lastLifeTime = currentTime;

            PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
            PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD, lastLifeTime.ToString());
            PlayerPrefs.Save();
        }

        //count since first  game  failed
        if (firstFailed == 1 && (currentTime.Subtract(firstFailedTime)).TotalMinutes < FIRST_FAILED_TIME_MINUTE) {
            firstFailling = true;
        }
        else {
            firstFailling = false;
        }

    }

    // interfaces
    public static LifeManager GetInstance() {
        return _instance;
    }


    public void GetTimeSinceLastGame(out int m, out int s) {
        if (currentLives >= maxLivesCount) {
            m = s = 0;
            return;
        }

        currentTime = DateTime.Now;

        m = (int)((currentTime.Subtract(lastLifeTime)).TotalMinutes);
        // The seconds are taken modulo 60. For example, 125 s elapsed gives m = 2 and s = 5, which
        // become 27 and 55 below; s ranges from 1 to 60.
        s = (int)((currentTime.Subtract(lastLifeTime)).TotalSeconds) % FIRST_FAILED_TIME_MINUTE;

        m = LIFE_GROW_TIME_MINUTE - m - 1;
        s = FIRST_FAILED_TIME_MINUTE - s;

    }

    public string GetTimeSinceLastGameEx() {

        // During the grace window this counts down the 60 minutes instead. For example, 10 min 20
        // s after the failure gives 60-10-1 = 49 and 60-20 = 40, so it shows "49:40".
        if (IsFirstFailling()) {
            currentTime = DateTime.Now;

            int fm, fs;
            fm = (int)((currentTime.Subtract(firstFailedTime)).TotalMinutes);
            fs = (int)((currentTime.Subtract(firstFailedTime)).TotalSeconds) % FIRST_FAILED_TIME_MINUTE;
            return (FIRST_FAILED_TIME_MINUTE - (int)fm - 1).ToString("00") + ":" + (FIRST_FAILED_TIME_MINUTE - fs).ToString("00");
        }


        // Checked only after the grace branch, so a full count still shows the grace countdown
        // while that window is open.
        if (currentLives >= maxLivesCount) {
            return "Full";
        }

        currentTime = DateTime.Now;

        int m, s;
        m = (int)((currentTime.Subtract(lastLifeTime)).TotalMinutes);
        s = (int)((currentTime.Subtract(lastLifeTime)).TotalSeconds) % FIRST_FAILED_TIME_MINUTE;

        m = LIFE_GROW_TIME_MINUTE - m - 1;
        s = FIRST_FAILED_TIME_MINUTE - s;

        return m.ToString("00") + ":" + s.ToString("00");


    }



    public string GetTimeSinceLastGame() {
        if (currentLives >= maxLivesCount) {
            return "Life is full!";
        }

        currentTime = DateTime.Now;

        int m, s;
        m = (int)((currentTime.Subtract(lastLifeTime)).TotalMinutes);
        s = (int)((currentTime.Subtract(lastLifeTime)).TotalSeconds) % FIRST_FAILED_TIME_MINUTE;

        m = LIFE_GROW_TIME_MINUTE - m - 1;
        s = FIRST_FAILED_TIME_MINUTE - s;



        return "New life in:" + m.ToString("00") + ":" + s.ToString("00");



    }




    /// <summary>
    /// Reports full during the grace window, whatever the real count is.
    /// </summary>
    public bool LifeFull {
        get {
            if (IsFirstFailling()) {
                return true;
            }

            return (currentLives >= maxLivesCount);
        }
    }

    public int CurrentLives {
        get {
            if (IsFirstFailling()) {
                // A fixed display value during the grace window; the stored currentLives is
                // unchanged.
                return 99;
            }

            return currentLives;
        }
    }

    public int MaxLives {
        get {
            return maxLivesCount;
        }
    }



    /// <summary>
    /// Overwrites both the maximum and the count, so lives are full afterwards, even when t is
    /// lower than before.
    /// </summary>
    public void SetMaxLivesTo(int t) {
        maxLivesCount = t;
        currentLives = t;

        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.SetInt(LIFE_MAX_COUNT_RECORD, maxLivesCount);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// A value that is not larger is ignored. A full count stays full; otherwise the count gains
    /// the difference, so 7 of 10 expanded to 12 becomes 9 of 12.
    /// </summary>
    public void ExpandMaxLivesTo(int t) {
        if (t <= maxLivesCount) {
            return;
        }

        if (currentLives == maxLivesCount) {
            maxLivesCount = t;
            currentLives = maxLivesCount;

        }
        else {
            int ax = t - maxLivesCount;

            maxLivesCount = t;
            currentLives += ax;
        }
        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.SetInt(LIFE_MAX_COUNT_RECORD, maxLivesCount);
        PlayerPrefs.Save();

        SetLifeFullLocalNotification();
    }

    private void SetLifeFullLocalNotification() {
    }

    public void RefillLives() {
        if (currentLives < maxLivesCount) {
            currentLives = maxLivesCount;
        }
        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.Save();


        SetLifeFullLocalNotification();
    }

    public void AddLife(int n) {
        Debug.Log("AddLife  enter  ========= ");

        currentLives += n;

        if (currentLives > 999) {
            currentLives = 0;
        }

        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.Save();

        // The notification hook runs only while the count is still below the maximum.
        if (currentLives >= maxLivesCount) {
            return;
        }

        SetLifeFullLocalNotification();

    }

    public void IncreaseMaxLifeByOne() {
        ExpandMaxLivesTo(maxLivesCount + 1);



    }


    /// <summary>
    /// Does nothing when already full; unlike RefillLives, it does not call the notification hook.
    /// </summary>
    public void AddLifeToFull() {
        if (currentLives >= maxLivesCount) {
            return;
        }
        Debug.Log("AddLife  enter  ========= ");

        currentLives = maxLivesCount;

        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.Save();



    }
    /// <summary>
    /// Adds one life but never goes past the maximum; lastLifeTime is left as it is.
    /// </summary>
    public void AddLife() {
        if (currentLives >= maxLivesCount) {
            return;
        }

        Debug.Log("AddLife  enter  ========= ");

        currentLives++;

        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.Save();

        SetLifeFullLocalNotification();

    }

    public void TestSetLiveEmpty() {
        currentLives = 0;

        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.Save();



    }


    public void SetFirstFailedTrained() {
        firstFailedTraind = 1;

        PlayerPrefs.SetInt(FIRST_FAILED_TRAINED, 1);
        PlayerPrefs.Save();

    }

    public bool IsFirstFailedTrained() {
        return (firstFailedTraind == 1);
    }

    public bool IsFirstFailling() {
        return firstFailling;
    }

    /// <summary>
    /// Only the very first failure opens the window; later failures leave the saved time alone.
    /// </summary>
    public void NotifyStageFailed() {
        if (firstFailed == 0) {
            firstFailed = 1;
            firstFailling = true;
            firstFailedTime = DateTime.Now;

            PlayerPrefs.SetInt(FIRST_FAILED_RECORD, firstFailed);
            PlayerPrefs.SetString(FIRST_FAILED_TIME_RECORD, firstFailedTime.ToString());
            PlayerPrefs.Save();
        }
    }

    public void UseLife() {
        Debug.Log("LifeManager  UseLife   noLifeLimit=" + noLifeLimit);
        // Checked in order: no-limit mode, the grace window, then an empty count; any of these
        // leaves lives untouched.
        if (noLifeLimit == 1) {
            return;
        }

        if (IsFirstFailling()) {
            return;
        }

        if (currentLives <= 0) {
            return;
        }

        // Spending from full starts the regrowth clock, because Update only times regrowth while
        // below the maximum.
        if (currentLives == maxLivesCount) {
            currentLives--;
            SaveLastLifeTime();
        }
        else {
            currentLives--;
        }

        Debug.Log("UseLife  enter  ========= ");

        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.Save();

        SetLifeFullLocalNotification();
    }

    private void SaveLastLifeTime() {
        lastLifeTime = DateTime.Now;

        PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD, lastLifeTime.ToString());
        PlayerPrefs.Save();
    }

    public void ReadRecords() {
        maxLivesCount = PlayerPrefs.GetInt(LIFE_MAX_COUNT_RECORD, 0);

        // A missing or non-positive maximum means there is no save yet. Defaults are written and
        // the method returns before noLifeLimit and the first-failure records are read.
        if (maxLivesCount <= 0) {
            Debug.Log("LifeManager   ReadRecords  use default");
            InitDefaultRecords();
            return;
        }
        currentLives = PlayerPrefs.GetInt(LIFE_COUNT_RECORD);
        // At or above the maximum, no regrowth is credited and lastLifeTime is not reloaded from
        // PlayerPrefs.
        if (currentLives > maxLivesCount) {

        }
        else if (currentLives == maxLivesCount) {

        }
        else {
            currentLives += GetAndUpdateLifeGrowSinceLastGame();

            // Clamps the offline regrowth. For example, 8 of 10 with 5 intervals elapsed becomes
            // 10, not 13.
            if (currentLives > maxLivesCount) {
                currentLives = maxLivesCount;

            }
        }
        noLifeLimit = PlayerPrefs.GetInt(NO_LIFE_LIMIT_RECORD, 0);

        firstFailed = PlayerPrefs.GetInt(FIRST_FAILED_RECORD, 0);

        string tTimeT = PlayerPrefs.GetString(FIRST_FAILED_TIME_RECORD, string.Empty);
        if (tTimeT.Equals(string.Empty)) {

            // A far-past default keeps the grace check false until a real failure time is saved.
            firstFailedTime = new DateTime(1970, 1, 1);
        }
        else {

            firstFailedTime = DateTime.Parse(tTimeT);



        }

        firstFailedTraind = PlayerPrefs.GetInt(FIRST_FAILED_TRAINED, 0);
    }

    /// <summary>
    /// Also fills the count in memory, but only the no-limit flag is saved here.
    /// </summary>
    public void EnableNoLifeLimit() {
        noLifeLimit = 1;
        PlayerPrefs.SetInt(NO_LIFE_LIMIT_RECORD, noLifeLimit);
        PlayerPrefs.Save();

        currentLives = maxLivesCount;
    }

    /// <summary>
    /// Counts whole 30-minute intervals since lastLifeTime and advances the saved time by exactly
    /// those intervals, so the remainder carries over. For example, 75 minutes gives 2 lives and
    /// moves lastLifeTime 60 minutes on, leaving 15 minutes toward the next life.
    /// </summary>
    private int GetAndUpdateLifeGrowSinceLastGame() {
        string tTime = PlayerPrefs.GetString(LAST_LIFE_TIME_RECORD, string.Empty);
        if (tTime.Equals(string.Empty)) {

            // If no regrowth time was ever saved, nothing is credited and lastLifeTime keeps its
            // current value.
            return 0;
        }
        lastLifeTime = DateTime.Parse(tTime);


        DateTime currentTime = DateTime.Now;


        int gap = (int)((currentTime.Subtract(lastLifeTime)).TotalMinutes);
        int lifeGrowTimes = gap / LIFE_GROW_TIME_MINUTE;

        if (lifeGrowTimes > 0) {
            lastLifeTime = lastLifeTime.AddMinutes(lifeGrowTimes * LIFE_GROW_TIME_MINUTE);

            PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD, lastLifeTime.ToString());
            PlayerPrefs.Save();
        }

        return lifeGrowTimes;

    }

    /// <summary>
    /// The first-run state is 10 of 10 lives, saved at once so the next ReadRecords finds a
    /// positive maximum.
    /// </summary>
    private void InitDefaultRecords() {
        maxLivesCount = 10;
        currentLives = maxLivesCount;

        PlayerPrefs.SetInt(LIFE_MAX_COUNT_RECORD, maxLivesCount);
        PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
        PlayerPrefs.Save();
    }
}
