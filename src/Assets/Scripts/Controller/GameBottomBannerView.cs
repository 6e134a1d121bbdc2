/*
 * Manages the bottom booster bar. It keeps a count and a hint-shown flag for each of five boosters
 * and mirrors both into PlayerPrefs, then pushes counts, lock states and selection highlights into
 * the five KingBoosterItemScript entries through UpdateAllBoosterStatus. Unlocks depend only on
 * the current stage from UserManager compared with fixed thresholds. Start must run first, since
 * it registers the static instance and loads flags and counts before the first refresh. Clicks
 * arrive through NotifyBoosterClicked, which either toggles one of boosters 1 to 4 as the single
 * selection or applies booster 5 at once; ShowWindow and HideWindow slide the bar with iTween.
 */
using UnityEngine;

public class GameBottomBannerView : MonoBehaviour {

	public GameObject boosterBulletPrefab;

	/// <summary>
	/// Set in Start, so GetInstance returns null until the first instance has started and the last
	/// started instance after that.
	/// </summary>
	private static GameBottomBannerView _instance;
	
	/// <summary>
	/// Local Y the bar slides to when hidden; unlike SHOW_POS_Y it is never recomputed.
	/// </summary>
	private float HIDE_POS_Y = -1250;
	
	/// <summary>
	/// Local Y the bar slides to when shown; ShowWindow overwrites it on every call, so its
	/// initializer only matters as the base that Start copies into origShowPosY.
	/// </summary>
	private float SHOW_POS_Y = -945;

	/// <summary>
	/// Holds the initial show position so each ShowWindow call starts from the same base instead of
	/// stacking screen and ad offsets.
	/// </summary>
	private float origShowPosY;

	/// <summary>
	/// Entries 0 to 4 stand for boosters 1 to 5; UpdateAllBoosterStatus and AddBoostByNumber need
	/// all five assigned.
	/// </summary>
	public KingBoosterItemScript[] boosterScripts;
	
	public float tweenTime = 1f;

	//////////unlock strategies////////////////
	public const string BOOST_RECORD_NAME_PREFIX = "BoostRecordNamePrefix";
	public const int BOOST_PRICE_1 = 15;
	public const int BOOST_PRICE_2 = 24;
	public const int BOOST_PRICE_3 = 36;
	public const int BOOST_PRICE_4 = 24;
	public const int BOOST_PRICE_5 = 15;

	/// <summary>
	/// PlayerPrefs keys are this prefix plus the booster number 1 to 5; BOOST_RECORD_NAME_PREFIX
	/// builds the count keys the same way.
	/// </summary>
	public const string BOOST_HINT_RECORD_PREFIX = "BoostHintRecordNamePrefix";

	/// <summary>
	/// 1 once that booster's training hint has been shown, 0 otherwise; stored as int so it maps
	/// directly onto PlayerPrefs.
	/// </summary>
	private int _boost1Hinted = 0;
	private int _boost2Hinted = 0;
	private int _boost3Hinted = 0;
	private int _boost4Hinted = 0;
	private int _boost5Hinted = 0;

	/// <summary>
	/// A booster unlocks when the stage is at least its value, so in stage order they unlock as 1,
	/// 2, 5, 3, 4.
	/// </summary>
	public const int BOOST_1_UNLOCK_LEVEL = 4;
	public const int BOOST_2_UNLOCK_LEVEL = 7;
	public const int BOOST_3_UNLOCK_LEVEL = 16;
	public const int BOOST_4_UNLOCK_LEVEL = 33;
	public const int BOOST_5_UNLOCK_LEVEL = 9;

	/// <summary>
	/// Owned counts; these zeros are replaced by GetBoostsRecord in Start.
	/// </summary>
	private int _boost1Num = 0;
	private int _boost2Num = 0;
	private int _boost3Num = 0;
	private int _boost4Num = 0;
	private int _boost5Num = 0;

	/// <summary>
	/// Selection flags. After a click at most one of boosters 1 to 4 is true, and booster 5's flag
	/// is only ever set to false in this class.
	/// </summary>
	private bool _boost1Pressed;
	private bool _boost2Pressed;
	private bool _boost3Pressed;
	private bool _boost4Pressed;
	private bool _boost5Pressed;

	public bool IsBoostUnlock(int bIndex)
	{
		// Example: at stage 9 the thresholds 4, 7 and 9 are met, so boosters 1, 2 and 5 are
		// unlocked while 3 (16) and 4 (33) stay locked.
		int level = UserManager.GetInstance().Stage;

		switch(bIndex)
		{
			case 1:
				if(level >= BOOST_1_UNLOCK_LEVEL)
				{
					return true;
				}
				else
				{
					return false;
				}

			case 2:
				if(level >= BOOST_2_UNLOCK_LEVEL)
				{
					return true;
				}
				else
				{
					return false;
				}

			case 3:
				if(level >= BOOST_3_UNLOCK_LEVEL)
				{
					return true;
				}
				else
				{
					return false;
				}

			case 4:
				if(level >= BOOST_4_UNLOCK_LEVEL)
				{
					return true;
				}
				else
				{
					return false;
				}

			case 5:
				if(level >= BOOST_5_UNLOCK_LEVEL)
				{
					return true;
				}
				else
				{
					return false;
				}
		}

		// Any index outside 1 to 5 counts as locked.
		return false;
	}

	public bool IsBoostHintted(int bIndex)
	{
		switch(bIndex)
		{
			case 1:
				if(_boost1Hinted == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
				
			case 2:
				if(_boost2Hinted == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
				
			case 3:
				if(_boost3Hinted == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
				
			case 4:
				if(_boost4Hinted == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
				
			case 5:
				if(_boost5Hinted == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
		}
		
		// Unlike IsBoostUnlock, an index outside 1 to 5 counts as already hinted, so the callers
		// here show nothing for it.
		return true;
	}

	/// <summary>
	/// Clears every hint flag, sets the counts to 4, 4, 1, 4 and 3, and writes and saves all ten
	/// keys. Because the keys then exist, later GetBoostsRecord calls return these values rather
	/// than its fallbacks. Selection flags and the item display are left untouched.
	/// </summary>
	public void ResetBoostData()
	{
		_boost1Hinted = 0;
		_boost2Hinted = 0;
		_boost3Hinted = 0;
		_boost4Hinted = 0;
		_boost5Hinted = 0;
		
		PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "1", _boost1Hinted);
		PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "2", _boost2Hinted);
		PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "3", _boost3Hinted);
		PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "4", _boost4Hinted);
		PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "5", _boost5Hinted);
		
		_boost1Num = 4;
		_boost2Num = 4;
		_boost3Num = 1;
		_boost4Num = 4;
		_boost5Num = 3;
		
		PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "1", _boost1Num);
		PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "2", _boost2Num);
		PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "3", _boost3Num);
		PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "4", _boost4Num);
		PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "5", _boost5Num);
		
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Marks one booster's hint as shown and saves immediately, so it stays seen across sessions;
	/// an unknown index changes nothing.
	/// </summary>
	public void SetBoostHintted(int bIndex)
	{
		switch(bIndex)
		{
			case 1:
				_boost1Hinted = 1;
				PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "1", _boost1Hinted);
				PlayerPrefs.Save();

				break;
				
			case 2:
				_boost2Hinted = 1;
				PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "2", _boost2Hinted);
				PlayerPrefs.Save();
				
				break;
				
			case 3:
				_boost3Hinted = 1;
				PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "3", _boost3Hinted);
				PlayerPrefs.Save();
				
				break;
				
			case 4:
				_boost4Hinted = 1;
				PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "4", _boost4Hinted);
				PlayerPrefs.Save();
				
				break;
				
			case 5:
				_boost5Hinted = 1;
				PlayerPrefs.SetInt(BOOST_HINT_RECORD_PREFIX + "5", _boost5Hinted);
				PlayerPrefs.Save();
				
				break;
		}
	}

	/// <summary>
	/// Missing keys read as 0, so on first run no hint counts as shown.
	/// </summary>
	public void ReadBoostHintFlag()
	{
		_boost1Hinted = PlayerPrefs.GetInt(BOOST_HINT_RECORD_PREFIX + "1", 0);
		_boost2Hinted = PlayerPrefs.GetInt(BOOST_HINT_RECORD_PREFIX + "2", 0);
		_boost3Hinted = PlayerPrefs.GetInt(BOOST_HINT_RECORD_PREFIX + "3", 0);
		_boost4Hinted = PlayerPrefs.GetInt(BOOST_HINT_RECORD_PREFIX + "4", 0);
		_boost5Hinted = PlayerPrefs.GetInt(BOOST_HINT_RECORD_PREFIX + "5", 0);
	}

	/// <summary>
	/// The count properties are read-only; counts change only through GetBoostsRecord,
	/// ResetBoostData, AddBoostByNumberEx and UseBoost.
	/// </summary>
	public int Boost1Num
	{
		get
		{
			return _boost1Num;
		}
	}

	public int Boost2Num
	{
		get
		{
			return _boost2Num;
		}
	}

	public int Boost3Num
	{
		get
		{
			return _boost3Num;
		}
	}

	public int Boost4Num
	{
		get
		{
			return _boost4Num;
		}
	}

	public int Boost5Num
	{
		get
		{
			return _boost5Num;
		}
	}
		
	/// <summary>
	/// Opens the unlock announcement only when level equals a threshold exactly and that booster's
	/// flag is still 0, and returns true when a window was opened. The else-if chain opens at most
	/// one window. This method does not set the flag itself.
	/// </summary>
	public bool DisplayBoostUnlockMessage(int level)
	{
		if(level == BOOST_1_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(1))
			{
				MessageWindow.GetInstance().ShowBoostUnlockWindow(1, "Unlock new booster: Magic Stick. Help you collect one charm item.");
				
				return true;
			}
		}
		else if(level == BOOST_2_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(2))
			{
				MessageWindow.GetInstance().ShowBoostUnlockWindow(2, "Unlock new booster: Harvester. Help you collect a row of charm items.");
				
				return true;
			}
		}
		else if(level == BOOST_3_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(3))
			{
				MessageWindow.GetInstance().ShowBoostUnlockWindow(3, "Unlock new booster: Magic Arrow. Help you collect all charm items of a same color.");
				
				return true;
			}
		}
		else if(level == BOOST_4_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(4))
			{
				MessageWindow.GetInstance().ShowBoostUnlockWindow(4, "Unlock new booster: +1 Output. Increase the output of target charm items.");
				
				return true;
			}
		}
		else if(level == BOOST_5_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(5))
			{
				MessageWindow.GetInstance().ShowBoostUnlockWindow(5, "Unlock new booster: +2 Moves. Add 2 extra moves.");
				
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Missing keys fall back to 4, 4, 3, 3 and 3 for boosters 1 to 5.
	/// </summary>
	public void GetBoostsRecord()
	{
		_boost1Num = PlayerPrefs.GetInt(BOOST_RECORD_NAME_PREFIX + "1", 4);
		_boost2Num = PlayerPrefs.GetInt(BOOST_RECORD_NAME_PREFIX + "2", 4);
		_boost3Num = PlayerPrefs.GetInt(BOOST_RECORD_NAME_PREFIX + "3", 3);
		_boost4Num = PlayerPrefs.GetInt(BOOST_RECORD_NAME_PREFIX + "4", 3);
		_boost5Num = PlayerPrefs.GetInt(BOOST_RECORD_NAME_PREFIX + "5", 3);
	}

	/// <summary>
	/// Spawns boostCount bullet objects at startObj, each aimed at the booster item for the 1-based
	/// boostIndex. DelayFrame takes the loop index, so three bullets get 0, 1 and 2. No count is
	/// changed here.
	/// </summary>
	public void AddBoostByNumber(int boostIndex, int boostCount, GameObject startObj)
	{
		for(int i = 0; i < boostCount; i ++)
		{
			GameObject bulletObj = GameObject.Instantiate(boosterBulletPrefab) as GameObject;
			// Parented under the bar first; the position is then set in world space to startObj's
			// position.
			bulletObj.transform.parent = transform;
			bulletObj.transform.position = startObj.transform.position;

			BoosterBulletScript bulletScript = bulletObj.GetComponent(typeof(BoosterBulletScript)) as BoosterBulletScript;
			bulletScript.BoosterIndex = boostIndex;
			bulletScript.DelayFrame = i;
			bulletScript.SetStartEndTarget(startObj, boosterScripts[boostIndex-1].gameObject);
		}
	}

	/// <summary>
	/// Adds boostCount to one booster's count with no upper bound, then saves and refreshes the
	/// items. For an unknown index nothing is added, but the save and refresh still run.
	/// </summary>
	public void AddBoostByNumberEx(int boostIndex, int boostCount)
	{
		switch(boostIndex)
		{
			case 1:
				_boost1Num += boostCount;
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "1", _boost1Num);
				break;

			case 2:
				_boost2Num += boostCount;
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "2", _boost2Num);
				break;

			case 3:
				_boost3Num += boostCount;
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "3", _boost3Num);
				break;

			case 4:
				_boost4Num += boostCount;
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "4", _boost4Num);
				break;

			case 5:
				_boost5Num += boostCount;
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "5", _boost5Num);
				break;
		}

		PlayerPrefs.Save();

		UpdateAllBoosterStatus();
	}

	/// <summary>
	/// Decrements one count, clamped so that a count of 0 stays 0, stores it, and records the use
	/// through Umeng.GA.Use with a per-booster name and values. Save and refresh run even for an
	/// unknown index.
	/// </summary>
	public void UseBoost(int boostIndex)
	{
		switch(boostIndex)
		{
			case 1:
				_boost1Num --;
				if(_boost1Num < 0)
				{
					_boost1Num = 0;
				}
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "1", _boost1Num);
				
				Umeng.GA.Use("boostMove", 1, 5.0);

				break;
				
			case 2:
				_boost2Num --;
				if(_boost2Num < 0)
				{
					_boost2Num = 0;
				}
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "2", _boost2Num);

				Umeng.GA.Use("boostDSingle", 2, 8.0);

				break;
				
			case 3:
				_boost3Num --;
				if(_boost3Num < 0)
				{
					_boost3Num = 0;
				}
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "3", _boost3Num);

				Umeng.GA.Use("boostDRow", 3, 12.0);
				
				break;
				
			case 4:
				_boost4Num --;
				if(_boost4Num < 0)
				{
					_boost4Num = 0;
				}
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "4", _boost4Num);

				Umeng.GA.Use("boostDType", 4, 8.0);
				
				break;
				
			case 5:
				_boost5Num --;
				if(_boost5Num < 0)
				{
					_boost5Num = 0;
				}
				PlayerPrefs.SetInt(BOOST_RECORD_NAME_PREFIX + "5", _boost5Num);

				Umeng.GA.Use("boostOutput", 5, 5.0);
				
				break;
		}

		PlayerPrefs.Save();

		UpdateAllBoosterStatus();
	}

	public bool Boost1Pressed
	{
		get
		{
			return _boost1Pressed;
		}
	}

	public bool Boost2Pressed
	{
		get
		{
			return _boost2Pressed;
		}
	}

	public bool Boost3Pressed
	{
		get
		{
			return _boost3Pressed;
		}
	}

	public bool Boost4Pressed
	{
		get
		{
			return _boost4Pressed;
		}
	}

	public bool Boost5Pressed
	{
		get
		{
			return _boost5Pressed;
		}
	}

	// Use this for initialization
	void Start () {
		_instance = this;
		
		_boost1Pressed = false;
		_boost2Pressed = false;
		_boost3Pressed = false;
		_boost4Pressed = false;
		_boost5Pressed = false;

		// Flags and counts must be loaded before the refresh so the items first appear with stored
		// counts and correct locks.
		ReadBoostHintFlag();

		GetBoostsRecord();

		UpdateAllBoosterStatus();

		// Captured once here, after the field initializer, so ShowWindow always recomputes from
		// the initial show position.
		origShowPosY = SHOW_POS_Y;
	}

	/// <summary>
	/// Deselects every booster without touching counts, then refreshes so no highlight remains.
	/// </summary>
	public void ResetAllBoosters()
	{
		_boost1Pressed = false;
		_boost2Pressed = false;
		_boost3Pressed = false;
		_boost4Pressed = false;
		_boost5Pressed = false;
		
		UpdateAllBoosterStatus();
	}

	/// <summary>
	/// For boosters 1 to 4 the order is: ignore the click while the booster is locked; replace an
	/// open training window with a short instruction banner; open the purchase window when the
	/// count is 0 or less; otherwise toggle the selection. The early returns skip the final
	/// refresh. Selecting does not spend a booster here.
	/// </summary>
	public void NotifyBoosterClicked(int bIndex)
	{
		switch(bIndex)
		{
			case 1:
				if(!IsBoostUnlock(1))
				{
					return;
				}

				if(MessageWindow.GetInstance().IsBoostTrainingWindowShow())
				{
					MessageWindow.GetInstance().CloseBoostTrainingWindow();

					MessageWindow.GetInstance().ShowTrainingBannerEx("Tap a charm block to collect.", true, 1, 1);
				}

				if(Boost1Num <= 0)
				{
					MusicManager.GetInstance().PlayButtonClickSound();
					
					MessageWindow.GetInstance().ShowBoostPurchaseWindow(1);

					return;
				}

				// Selecting clears the other three of boosters 1 to 4 so only one is armed, and it
				// turns on the background particles and the touch-to-use window; deselecting turns
				// the particles off.
				_boost1Pressed = !_boost1Pressed;
				
				if(_boost1Pressed)
				{
					_boost2Pressed = false;
					_boost3Pressed = false;
					_boost4Pressed = false;
					
					GameEngine.GetInstance().ShowGameBackgroundParticle();

					MessageWindow.GetInstance().ShowTouchToUseWindow();
				}
				else
				{
					GameEngine.GetInstance().HideGameBackgroundParticle();
				}
				
				break;

			case 2:
				if(!IsBoostUnlock(2))
				{
					return;
				}
				
				if(MessageWindow.GetInstance().IsBoostTrainingWindowShow())
				{
					MessageWindow.GetInstance().CloseBoostTrainingWindow();

					MessageWindow.GetInstance().ShowTrainingBannerEx("Tap a row to collect.", true, 1, 1);
				}
				
				if(Boost2Num <= 0)
				{
					MusicManager.GetInstance().PlayButtonClickSound();
					
					MessageWindow.GetInstance().ShowBoostPurchaseWindow(2);
					
					return;
				}
				
				_boost2Pressed = !_boost2Pressed;
				
				if(_boost2Pressed)
				{	
					_boost1Pressed = false;
					_boost3Pressed = false;
					_boost4Pressed = false;
					
					GameEngine.GetInstance().ShowGameBackgroundParticle();

					MessageWindow.GetInstance().ShowTouchToUseWindow();
				}
				else
				{
					GameEngine.GetInstance().HideGameBackgroundParticle();
				}
				
				break;

			case 3:
				if(!IsBoostUnlock(3))
				{
					return;
				}
				
				if(MessageWindow.GetInstance().IsBoostTrainingWindowShow())
				{
					MessageWindow.GetInstance().CloseBoostTrainingWindow();

					MessageWindow.GetInstance().ShowTrainingBannerEx("Tap a charm block to collect.", true, 1, 1);
				}

				if(Boost3Num <= 0)
				{
					MusicManager.GetInstance().PlayButtonClickSound();
					
					MessageWindow.GetInstance().ShowBoostPurchaseWindow(3);
					return;
				}

				_boost3Pressed = !_boost3Pressed;
				
				if(_boost3Pressed)
				{
					_boost1Pressed = false;
					_boost2Pressed = false;
					_boost4Pressed = false;
					
					GameEngine.GetInstance().ShowGameBackgroundParticle();

					MessageWindow.GetInstance().ShowTouchToUseWindow();
				}
				else
				{
					GameEngine.GetInstance().HideGameBackgroundParticle();
				}
				
				break;

			case 4:
				if(!IsBoostUnlock(4))
				{
					return;
				}
				
				if(MessageWindow.GetInstance().IsBoostTrainingWindowShow())
				{
					MessageWindow.GetInstance().CloseBoostTrainingWindow();

					MessageWindow.GetInstance().ShowTrainingBannerEx("Tap a colum to collect.", true, 1, 1);
				}

				if(Boost4Num <= 0)
				{
					MusicManager.GetInstance().PlayButtonClickSound();
					
					MessageWindow.GetInstance().ShowBoostPurchaseWindow(4);
					
					return;
				}
				
				_boost4Pressed = !_boost4Pressed;
				
				if(_boost4Pressed)
				{
					_boost1Pressed = false;
					_boost2Pressed = false;
					_boost3Pressed = false;
					
					GameEngine.GetInstance().ShowGameBackgroundParticle();
					
					MessageWindow.GetInstance().ShowTouchToUseWindow();
				}
				else
				{
					GameEngine.GetInstance().HideGameBackgroundParticle();
				}
				
				break;

			case 5:
				if(!IsBoostUnlock(5))
				{
					return;
				}

				//If there is no more moves, disable the booster5.
				if(StageManager.GetInstance().StageMoves <= 0)
				{
					return;
				}
				
				if(Boost5Num <= 0)
				{
					MusicManager.GetInstance().PlayButtonClickSound();
					
					MessageWindow.GetInstance().ShowBoostPurchaseWindow(5);
					
					return;
				}

				// Booster 5 has no selected state. Once it is unlocked, moves remain and its count
				// is positive, it is applied at once and spent through UseBoost.
				GameEngine.GetInstance().InvokeMagicBoosterAt(5, 0, 0, 0);
				UseBoost(5);
				
				break;
		}

		// UseBoost has already refreshed after booster 5, so in that case this is a second
		// refresh.
		UpdateAllBoosterStatus();
	}

	/// <summary>
	/// Shows the training window for boosters 1 to 4 when the current stage equals an unlock
	/// threshold and the hint is unseen, then marks it seen and saved so it appears only once. The
	/// number pairs step by 115 across the boosters (-195, -80, 35, 150) with -345 fixed. Booster 5
	/// has no case here.
	/// </summary>
	public void CheckBoostHint()
	{
		if(UserManager.GetInstance().Stage == BOOST_1_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(1))
			{
				MessageWindow.GetInstance().ShowBoostTrainingWindow("Click new booster: Maigc Stick to use it.", -195, -345);

				SetBoostHintted(1);
			}
		}
		
		if(UserManager.GetInstance().Stage == BOOST_2_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(2))
			{
				MessageWindow.GetInstance().ShowBoostTrainingWindow("Click new booster: Harvester to use it.", -80, -345);
				
				SetBoostHintted(2);
			}
		}
		
		if(UserManager.GetInstance().Stage == BOOST_3_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(3))
			{
				MessageWindow.GetInstance().ShowBoostTrainingWindow("Click new booster: Magic Arrow to use it.", 35, -345);
				
				SetBoostHintted(3);
			}
		}
		
		if(UserManager.GetInstance().Stage == BOOST_4_UNLOCK_LEVEL)
		{
			if(!IsBoostHintted(4))
			{
				MessageWindow.GetInstance().ShowBoostTrainingWindow("Click new booster: +1 Output to use it.", 150, -345);
				
				SetBoostHintted(4);
			}
		}

	}

	/// <summary>
	/// Selection highlights go to items 0 to 3 only, while counts and locks go to all five. State
	/// changed outside this class is not shown until this runs again.
	/// </summary>
	public void UpdateAllBoosterStatus()
	{
		//boost 1
		if(_boost1Pressed)
		{
			boosterScripts[0].SetSelected(true);
		}
		else
		{
			boosterScripts[0].SetSelected(false);
		}
		
		//boost 2
		if(_boost2Pressed)
		{
			boosterScripts[1].SetSelected(true);
		}
		else
		{
			boosterScripts[1].SetSelected(false);
		}
		
		//boost 3
		if(_boost3Pressed)
		{
			boosterScripts[2].SetSelected(true);
		}
		else
		{
			boosterScripts[2].SetSelected(false);
		}
		
		//boost 4
		if(_boost4Pressed)
		{
			boosterScripts[3].SetSelected(true);
		}
		else
		{
			boosterScripts[3].SetSelected(false);
		}
		
		boosterScripts[0].SetNumber(_boost1Num);
		boosterScripts[1].SetNumber(_boost2Num);
		boosterScripts[2].SetNumber(_boost3Num);
		boosterScripts[3].SetNumber(_boost4Num);
		boosterScripts[4].SetNumber(_boost5Num);

		boosterScripts[0].SetLock(!IsBoostUnlock(1));
		boosterScripts[1].SetLock(!IsBoostUnlock(2));
		boosterScripts[2].SetLock(!IsBoostUnlock(3));
		boosterScripts[3].SetLock(!IsBoostUnlock(4));
		boosterScripts[4].SetLock(!IsBoostUnlock(5));
	}

	// Update is called once per frame
	void Update () {
	
	}

	public static GameBottomBannerView GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// Slides the bar in local space to HIDE_POS_Y over tweenTime seconds, keeping x and z.
	/// </summary>
	public void HideWindow()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", 
		                                      new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z),
		                                      "time", tweenTime,
		                                      "islocal", true,
		                                      "onComplete", "OnWindowHideComplete",
		                                      "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Receives the onComplete message named in HideWindow; it does nothing.
	/// </summary>
	void OnWindowHideComplete()
	{
		
	}
	
	public void ShowWindow()
	{
		// Refreshes the items first so counts and locks are current while the bar slides in.
		UpdateAllBoosterStatus();

		// Lowers the target by half of the amount by which the UI height exceeds 960. Example:
		// with Screen.height times UICameraSize at 1136, the offset is (1136 - 960) / 2 = 88,
		// which gives -945 - 88 = -1033.
		SHOW_POS_Y = origShowPosY - (Screen.height * MyUIRoot.GetInstance().UICameraSize() - 960.0f) / 2;

		if(AdBannerManager.WillDisplayAD())
		{
			// Raised by 42 when an ad banner will be displayed, so -1033 becomes -991.
			SHOW_POS_Y += 42.0f;
		}
		
		iTween.MoveTo(gameObject, iTween.Hash("position", 
		                                      new Vector3(transform.localPosition.x, SHOW_POS_Y, transform.localPosition.z),
		                                      "time", tweenTime,
		                                      "islocal", true,
		                                      "onComplete", "OnWindowShowComplete",
		                                      "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Receives the onComplete message named in ShowWindow; it does nothing.
	/// </summary>
	void OnWindowShowComplete()
	{
		
	}
}
