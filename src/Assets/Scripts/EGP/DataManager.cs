/*
 * Keeps named byte records in PlayerPrefs as Base64 strings and exposes, through GetInstance, the
 * component whose Start ran last. GetInstance returns null until then. InitData returns early when
 * _init is set and otherwise only writes a log line.
 */
using UnityEngine;

//data center
public class DataManager : MonoBehaviour
{
    private static DataManager _instance = null;
    public const string GAMECENTER_DATA = "ArrowsGameCenterData";
    public const string GAME_DATA = "ArrowsGameData";
    public const string USER_DATA = "ArrowsUserData";
    public const string SETTING_DATA = "ArrowsSettingData";
    
    public static bool _init = false;

    // Use this for initialization
    void Start()
    {
        _instance = this;
        InitData();
    }

    public static DataManager GetInstance()
    {
        return _instance;
    }

    public static void InitData()//ShowLogo at first scene call it.
    {
        if (_init)
        {
            return;
        }
        else
        {
            _init = false;
        }

        Debug.Log("DataManager InitData....");
    }    

    /// <summary>
    /// Decodes the string stored under name from Base64. Stored text that is not valid Base64 makes
    /// Convert.FromBase64String throw FormatException to the caller.
    /// </summary>
    public static byte[] loadRecord(string name)
    {
        string encodedString = PlayerPrefs.GetString(name);

        byte[] recordData = System.Convert.FromBase64String(encodedString);
        return recordData;
    }

    public static void saveRecord(string name, byte[] data)
    {
        string encodedString = System.Convert.ToBase64String(data);

        PlayerPrefs.SetString(name, encodedString);
        // Save writes PlayerPrefs to disk right away, instead of leaving the new record until
        // Unity saves on quit.
        PlayerPrefs.Save();
    }  
}
