/*
 * Supplies localized text loaded from resource files whose entries are separated by '&'. The
 * private constructor, reached through GetInstance, picks a language index from PlayerPrefs and
 * calls ReInit, which loads four string tables for that index. The getters index those tables
 * directly and return an empty string for any id outside the table. The level, hero and
 * achievement tables each hold several consecutive blocks, and the type argument selects a block
 * by adding multiples of the matching manager's count to the id.
 */
using UnityEngine;
using System;

public class LangManager
{
    /// <summary>
    /// Each STR_ID constant is an index into the split UI string table. Entries in the file must
    /// therefore follow this order, starting with entry 0 for STR_ID_NONE.
    /// </summary>
    public const int STR_ID_NONE = 0;
    public const int STR_ID_PLAY = 1;
    public const int STR_ID_MY_HEROS = 2;
    public const int STR_ID_ACHIEVEMENT = 3;
    public const int STR_ID_THE_CHARTS = 4;
    public const int STR_ID_THE_OPTIONS = 5;
    public const int STR_ID_THE_ABOUT = 6;
    public const int STR_ID_OK = 7;
    public const int STR_ID_BACK = 8;
    public const int STR_ID_VERSION = 9;
    public const int STR_ID_IGAME = 10;
    public const int STR_ID_DEVELOPER = 11;
    public const int STR_ID_TESTER = 12;  
    public const int STR_ID_MAGIC_EFFECT = 13;
    public const int STR_ID_BGM = 14;
    public const int STR_ID_SE = 15;
    public const int STR_ID_PLAY_AGAIN = 16;
    public const int STR_ID_NEXT_LEVEL = 17;
    public const int STR_ID_EXP = 18;
    public const int STR_ID_CORNS = 19;
    public const int STR_ID_AWARD = 20;
    public const int STR_ID_WIN = 21;
    public const int STR_ID_LOSE = 22;
    public const int STR_ID_HERO_TYPE_METAL = 23;
    public const int STR_ID_HERO_TYPE_WOOD = 24;
    public const int STR_ID_HERO_TYPE_WATER = 25;
    public const int STR_ID_HERO_TYPE_FIRE = 26;
    public const int STR_ID_HERO_TYPE_STONE = 27;
    public const int STR_ID_HERO_TYPE_BLACK = 28;
    public const int STR_ID_HERO_TYPE_LIGHT = 29;
    public const int STR_ID_GAME_END_PROMPT = 30;
    public const int STR_ID_CONTINUE_GAME = 31;
    public const int STR_ID_BACK_MAIN_MENU = 32;
    public const int STR_ID_LEVEL = 33;
    public const int STR_ID_ATTACK_AMT = 34;
    public const int STR_ID_LIFE = 35;
    public const int STR_ID_ATTACK_TYPE = 36;
    public const int STR_ID_SPECIAL_SKILL = 37;
    public const int STR_ID_HERO_TIP = 38;
    public const int STR_ID_ATTACK_TYPE_SINGLE = 39;
    public const int STR_ID_ATTACK_TYPE_ALL = 40;
    public const int STR_ID_COMBO = 41;
    public const int STR_ID_SYSTEM_MENU = 42;
    public const int STR_ID_NEW_GAME = 43;
    public const int STR_ID_HEAL_AMT = 44;
    public const int STR_ID_HERO_TYPE = 45;
    public const int STR_ID_HELP = 46;     
    public const int STR_ID_HELP_CONTENT = 47;
    public const int STR_ID_DODGE = 48;
    public const int STR_ID_CRITICAL = 49;
    public const int STR_ID_VAMPIRE = 50;    

    public const int STR_ID_DIAOCHAN_SPECIAL_SKILL = 51;
    public const int STR_ID_ZHANGJIAO_SPECIAL_SKILL = 52;
    public const int STR_ID_ZHAOYUN_SPECIAL_SKILL = 53;

    public const int STR_ID_AT_LEAST_ONE_HERO = 54;
    public const int STR_ID_AT_MOST_FIVE_HERO = 55;

    public const int STR_ID_NO_ENOUGH_CORNS = 56;

    public const int STR_ID_LEVEL_LOCK = 57;
    public const int STR_ID_CANCEL = 58;
    public const int STR_ID_GET_CORNS = 59;

    /// <summary>
    /// These two ids bound the block of game-tip entries, so the purchase messages continue from
    /// 89.
    /// </summary>
    public const int STR_ID_GAME_TIP_START = 60;
    public const int STR_ID_GAME_TIP_END = 88;

    public const int STR_ID_PURCHASE_OK = 89;
    public const int STR_ID_PURCHASE_FAIL = 90;

	public const int STR_ID_PURCHASE_RESTORE = 91;

    public const int STR_ID_LOSE_AGAIN_PICK_HEROS = 92;

    public const int STR_ID_PICK_HEROS = 93;

    public const int STR_ID_ENABLE_IA_SETTING = 94;

    public const int STR_ID_REQUEST_PRODUCT_INFO = 95;
    public const int STR_ID_BUY_PRODUCT = 96;
    public const int STR_ID_TIME_OUT = 97;

    private static LangManager _instance;

    /// <summary>
    /// These are the values _currentLangIndex can hold. ReInit loads the simplified Chinese files
    /// for LANG_NONE, the same as for LANG_S_CHINESE.
    /// </summary>
    public const int LANG_NONE = 0;
    public const int LANG_ENGLISH = 1;
    public const int LANG_S_CHINESE = 2;
    public const int LANG_T_CHINESE = 3;

    private int _currentLangIndex;

    private string[] _strings;
	private string[] _levelStrings;
	private string[] _heroStrings;
	private string[] _achievementStrings;

    private LangManager()
    {
        // Every branch below selects LANG_ENGLISH, and _currentLangIndex is assigned nowhere else.
        // The stored key therefore only affects the log line, ReInit loads the _en files, and
        // IsChinese returns false.
        string currentLang = PlayerPrefs.GetString("YourLanguageKey");
        Debug.Log("GetCurrentLanguage  lang=" + currentLang);
        if (currentLang.Equals("en"))
        {
            _currentLangIndex = LANG_ENGLISH;
        }
        else if (currentLang.Equals("zh-Hant"))
        {
            _currentLangIndex = LANG_ENGLISH;//Chinese is not availabel now
        }
        else if (currentLang.Equals("zh-Hans"))//simple chinese
        {
            _currentLangIndex = LANG_ENGLISH;//Chinese is not availabel now
        }
        else
        {
            _currentLangIndex = LANG_ENGLISH;//Default Language:ENGLISH
        }

        ReInit();
    }   

    /// <summary>
    /// The first call reads PlayerPrefs and loads all four tables synchronously, so that cost falls
    /// on whichever caller asks first.
    /// </summary>
    public static LangManager GetInstance()
	{
        if (_instance == null)
        {
            _instance = new LangManager();
        }

		return _instance;
	}
   
    public bool IsChinese()
    {
        if (_currentLangIndex == LANG_S_CHINESE || _currentLangIndex == LANG_T_CHINESE)
            return true;
        else
            return false;
    }

    public string GetString(int id)
	{
        // Guards against a table that was never loaded and against ids outside the split array;
        // for example, with 98 entries, id 98 returns an empty string.
        if (_strings == null || id < 0 || id >= _strings.Length)
        {
            return string.Empty;
        }
        
        return _strings[id];
    }

	/// <summary>
	/// Type 1 reads the first block, indexed by level. Type 2 reads the second block, which starts
	/// at GetTotalLevels(); with 40 levels, level 3 of type 2 reads entry 43. Type 3 and any other
	/// value return an empty string.
	/// </summary>
	public string GetLevelString(int level , int type)
	{
		switch (type)
		{
		case 1:
			if (_levelStrings == null || level < 0 || level >= _levelStrings.Length)
			{
				return string.Empty;
			}
			
			return _levelStrings[level];
		case 2:
			// The bounds check uses the shifted index, so a level beyond the end of the second
			// block also returns an empty string.
			if (_levelStrings == null || (level + LevelManager.GetInstance().GetTotalLevels()) < 0 || (level + LevelManager.GetInstance().GetTotalLevels())>= _levelStrings.Length)
			{
				return string.Empty;
			}
			
			return _levelStrings[level + LevelManager.GetInstance().GetTotalLevels()];
		case 3:
			break;
		}

		return string.Empty ;
	}

	/// <summary>
	/// The hero table holds three blocks of GetHeroCount() entries each, and types 1, 2 and 3 add
	/// zero, one and two counts to id. With 10 heroes, id 4 of type 3 reads entry 24. Any other
	/// type returns an empty string.
	/// </summary>
	public string GetHeroString(int id , int type)
	{
        switch (type)
        {
            case 1:
			if (_heroStrings == null || id < 0 || id >= _heroStrings.Length)
			{
				return string.Empty;
			}
			
			return _heroStrings[id];
		
            case 2:
			if (_heroStrings == null || (id + HeroManager.GetInstance().GetHeroCount()) < 0 ||
			    (id + HeroManager.GetInstance().GetHeroCount())>= _heroStrings.Length)
			{
				return string.Empty;
			}
			
			return _heroStrings[id + HeroManager.GetInstance().GetHeroCount()];
		
            case 3:
                if (_heroStrings == null || (id + HeroManager.GetInstance().GetHeroCount() * 2) < 0 ||
                (id + HeroManager.GetInstance().GetHeroCount() * 2) >= _heroStrings.Length)
			{
				return string.Empty;
			}
			
			return _heroStrings[id + HeroManager.GetInstance().GetHeroCount()*2];
		}
		
		return string.Empty ;
	}

	/// <summary>
	/// The achievement table holds two blocks of GetArchievementCount() entries. Type 1 reads entry
	/// id, type 2 reads entry id plus that count, and type 3 or any other value returns an empty
	/// string.
	/// </summary>
	public string GetAchievementString(int id , int type)
	{
		switch (type)
		{
		case 1:
			if (_achievementStrings == null || id < 0 || id >= _achievementStrings.Length)
			{
				return string.Empty;
			}
			
			return _achievementStrings[id];
		case 2:
			if (_achievementStrings == null || (id + AchievementManagr.GetInstance().GetArchievementCount()) < 0 ||
			    (id + AchievementManagr.GetInstance().GetArchievementCount())>= _achievementStrings.Length)
			{
				return string.Empty;
			}
			
			return _achievementStrings[id + AchievementManagr.GetInstance().GetArchievementCount()];
		case 3:
			break;
		}

		return string.Empty ;
	}

    /// <summary>
    /// Reloads all four tables for the current index, and each read replaces its whole array.
    /// Simplified Chinese, LANG_NONE and any unknown index all share the _cn files.
    /// </summary>
    public void ReInit()
    {
        switch (_currentLangIndex)
        {
            case LANG_ENGLISH:
                readStr("uiStr_en.txt");
                readLevelStr("levelStr_en.txt");
                readHeroStr("heroStr_en.txt");
			    readAchievementStr("achievementStr_en.txt");
                break;
        
            case LANG_NONE:
            case LANG_S_CHINESE:
                readStr("uiStr_cn.txt");
                readLevelStr("levelStr_cn.txt");
                readHeroStr("heroStr_cn.txt");
			    readAchievementStr("achievementStr_cn.txt");
                break;
        
            case LANG_T_CHINESE:
                readStr("uiStr_tn.txt");
                readLevelStr("levelStr_tn.txt");
                readHeroStr("heroStr_tn.txt");
			    readAchievementStr("achievementStr_tn.txt");
                break;
        
            default://if language is not english and chinese,we set it to chinese
                readStr("uiStr_cn.txt");
                readLevelStr("levelStr_cn.txt");
                readHeroStr("heroStr_cn.txt");
			    readAchievementStr("achievementStr_cn.txt");
                break;
        }
    }
	
	private void readAchievementStr(string filename)
	{
		// Resources.Load takes a path without its extension, which is why .txt is removed before
		// the lookup.
		TextAsset mapAsset = Resources.Load(filename.Replace(".txt", "")) as TextAsset;
		string fileContent = (string)mapAsset.text;
		if (fileContent != null)
		{
			// Split keeps every piece between separators, including empty pieces and any line
			// breaks around them; for example, A&&B yields three entries, the middle one empty.
			_achievementStrings = fileContent.Split(new char[] { '&' });
		}
	}

	/// <summary>
	/// Same loading steps as readAchievementStr, but the result fills _heroStrings.
	/// </summary>
	private void readHeroStr(string filename)
	{
		TextAsset mapAsset = Resources.Load(filename.Replace(".txt", "")) as TextAsset;
		string fileContent = (string)mapAsset.text;
		if (fileContent != null)
		{
			_heroStrings = fileContent.Split(new char[] { '&' });
		}
	}

	private void readLevelStr(string filename)
	{
		TextAsset mapAsset = Resources.Load(filename.Replace(".txt", "")) as TextAsset;
		string fileContent = (string)mapAsset.text;
		if (fileContent != null)
		{
			_levelStrings = fileContent.Split(new char[] { '&' });
		}
	}	

    private void readStr(string filename)
    {
        TextAsset mapAsset = Resources.Load(filename.Replace(".txt", "")) as TextAsset;
        string fileContent = (string)mapAsset.text;
        if (fileContent != null)
        {
            _strings = fileContent.Split(new char[] { '&' });
        }
    }

}
