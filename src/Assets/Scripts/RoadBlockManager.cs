/*
 * Manages roadblocks that gate progress after stage 40, one block per 20 stages. Each block is
 * locked, cooling down or unlocked, and its state lives in PlayerPrefs as a start time.
 * ReadRecords re-reads that time and sets each block's tint and timer panel. Passing a gate stage
 * starts a 32-hour cooldown, and Update refreshes the countdowns on every tenth frame. A block
 * unlocks when its cooldown ends or the player pays 20 coins, and the stage after the highest one
 * is then opened. Awake must run first, because it sizes the arrays and finds each block's child
 * objects.
 */
using UnityEngine;

/// <summary>
/// manager for roadblocks.
/// </summary>
public class RoadBlockManager : MonoBehaviour {
	/// <summary>
	/// Entry i is one roadblock. Its position maps to the PlayerPrefs key prefix plus (i + 1) and
	/// to the stage range it gates.
	/// </summary>
	public GameObject[] blocksObjs;
	
	private GameObject[] blocksInnerObj;
	private UILabel[] blocksTimeLabel;
	private UISprite[] blocksBg;
	/// <summary>
	/// Holds a start time only for blocks that have a record. UpdateBlocksStatus reads it only for
	/// blocks in cooldown.
	/// </summary>
	private System.DateTime[] blocksStartTime;
	private int[] blocksStatus;	
	
	private const int UNLOCK_PRICE_COINS = 20;
	
	public const int BLOCK_CD_TIME_BY_HOURS = 32;
	
	public int BLOCK_STATUS_UNLOCKED = 1;
	public int BLOCK_STATUS_CDING = 2;
	public int BLOCK_STATUS_LOCKED = 3;
	
	private static RoadBlockManager _instance;
	
	private const string BLOCK_CD_TIME_RECORD_PREFIX = "BlockCDTimeRecordPrefix";
	
	private int frameIndex = 0;
	private const int UPDATE_FRAME_GAP = 10;
	// Use this for initialization
	void Awake () {
		_instance = this;
		
		blocksInnerObj = new GameObject[blocksObjs.Length];
		blocksBg = new UISprite[blocksObjs.Length];
		blocksTimeLabel = new UILabel[blocksObjs.Length];
		blocksStatus = new int[blocksObjs.Length];
		blocksStartTime = new System.DateTime[blocksObjs.Length];		
				
		for (int i = 0; i < blocksObjs.Length; i++) {
			// The child names must match the block prefab. Find returns null for a missing child,
			// and the next access then throws.
			blocksInnerObj[i] = blocksObjs[i].transform.Find("UnlockOption").gameObject;
			blocksBg[i] = blocksObjs[i].transform.Find("keyBg").GetComponent(typeof(UISprite)) as UISprite;
			blocksTimeLabel[i] = blocksInnerObj[i].transform.Find("UnlockTimeLabel").GetComponent(typeof(UILabel)) as UILabel;
		}
		
		ReadRecords();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// First called method in this class
	/// </summary>
	public void ReadRecords() {
		//read records
		string blockStartTimeString;
		System.DateTime blockStartTime;
		// Keys are 1-based and the arrays are 0-based, hence i - 1. No record means locked; a
		// stored time means cooldown or unlocked, depending on its age.
		for (int i = 1; i < (blocksObjs.Length + 1); i++) {
			blockStartTimeString = PlayerPrefs.GetString(BLOCK_CD_TIME_RECORD_PREFIX + i, string.Empty);
			if (blockStartTimeString.Equals(string.Empty)) {
				blocksStatus[i - 1] = BLOCK_STATUS_LOCKED;
			} else {
				System.DateTime current = System.DateTime.Now;
				// The string is written with DateTime.ToString() in this class, so parsing relies
				// on the same culture date format being in effect.
				blockStartTime = System.DateTime.Parse(blockStartTimeString);
				blocksStartTime[i-1] = blockStartTime;
				if (current.Subtract(blockStartTime).TotalHours >= BLOCK_CD_TIME_BY_HOURS) {
					blocksStatus[i - 1] = BLOCK_STATUS_UNLOCKED;
				} else {
					blocksStatus[i - 1] = BLOCK_STATUS_CDING;
				}
			}
		}
		
		//update status
		for (int i = 0; i < blocksObjs.Length; i++) {
			//unlocked, locked, CDing
			if (blocksStatus[i] == BLOCK_STATUS_UNLOCKED) {
				blocksBg[i].color = new Color(1f, 1f ,1f, 1f);
				blocksInnerObj[i].SetActive(false);
			} else if (blocksStatus[i] == BLOCK_STATUS_LOCKED) {
				blocksBg[i].color = new Color(0.3f, 0.3f ,0.3f, 1f);
				blocksInnerObj[i].SetActive(false);
			} else {
				blocksBg[i].color = new Color(1f, 1f ,1f, 1f);
				blocksInnerObj[i].SetActive(true);
			}
		}
		
		//check status
		UpdateBlocksStatus();
	}
	
	/// <summary>
	/// Second called method in this class
	/// </summary>
	public void UpdateBlocksStatus() {
		System.DateTime current = System.DateTime.Now;
		
		for (int i = 0; i < blocksObjs.Length; i++) {
			if (blocksStatus[i] == BLOCK_STATUS_CDING) {
				if (current.Subtract(blocksStartTime[i]).TotalHours < BLOCK_CD_TIME_BY_HOURS) {
					// Countdown example: 10 h 15 m 20 s elapsed gives 31 - 10 = 21, so 0 days and
					// 21 hours. Minutes are 59 - 615 % 60 = 44 and seconds are 59 - 36920 % 60 =
					// 39, so the label reads "0 days 21:44:39".
					int days = (BLOCK_CD_TIME_BY_HOURS - 1 - (int)current.Subtract(blocksStartTime[i]).TotalHours) / 24;
					int hours = (BLOCK_CD_TIME_BY_HOURS - 1 - (int)current.Subtract(blocksStartTime[i]).TotalHours) % 24;
					int mins = 59 - ((int)current.Subtract(blocksStartTime[i]).TotalMinutes) % 60;
					int secs = 59 - ((int)current.Subtract(blocksStartTime[i]).TotalSeconds) % 60;
					
					blocksTimeLabel[i].text = days.ToString() + " days " + hours.ToString("00") + ":" + mins.ToString("00") + ":" + secs.ToString("00");
				} else {
					blocksBg[i].color = new Color(1f, 1f ,1f, 1f);
					blocksInnerObj[i].SetActive(false);
					blocksStatus[i] = BLOCK_STATUS_UNLOCKED;
					
					//can change to highest stage and open up the path
					ReadRecords();
					StageManager.SetStageLocked(StageManager.HighestStage + 1, false);
					FacebookPlayer.GetInstance().GotoStage(StageManager.HighestStage + 1);
				}
			}
		}
	}
	
	public void NotifyStagePassed(int stage) {
		Debug.Log("NotifyStagePassed  enter  stage=" + stage);
		
		// Stages 40, 60, ..., 180 start the cooldown of blocks 1 to 8, and any other stage does
		// nothing. A block already cooling down or unlocked is left alone, so its start time is
		// not reset. Stage 180 reads blocksStatus[7], so it needs eight blocks.
		if (stage == 40) {
			if (blocksStatus[0] == BLOCK_STATUS_LOCKED) {
				PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + "1", System.DateTime.Now.ToString());
				PlayerPrefs.Save();

				blocksStatus[0] = BLOCK_STATUS_CDING;		
				
				ReadRecords();
			}
		} else if (stage == 60) {
			if (blocksStatus[1] == BLOCK_STATUS_LOCKED) {
				PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + "2", System.DateTime.Now.ToString());
				PlayerPrefs.Save();
				
				blocksStatus[1] = BLOCK_STATUS_CDING;		

				ReadRecords();
			}
		} else if (stage == 80) {
			if (blocksStatus[2] == BLOCK_STATUS_LOCKED) {
				PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + "3", System.DateTime.Now.ToString());
				PlayerPrefs.Save();
				
				blocksStatus[2] = BLOCK_STATUS_CDING;		

				ReadRecords();
			}
		} else if (stage == 100) {
			if (blocksStatus[3] == BLOCK_STATUS_LOCKED) {
				PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + "4", System.DateTime.Now.ToString());
				PlayerPrefs.Save();
				
				blocksStatus[3] = BLOCK_STATUS_CDING;		

				ReadRecords();
			}
		} else if (stage == 120) {
			if (blocksStatus[4] == BLOCK_STATUS_LOCKED) {
				PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + "5", System.DateTime.Now.ToString());
				PlayerPrefs.Save();
				
				blocksStatus[4] = BLOCK_STATUS_CDING;		

				ReadRecords();
			}
		} else if (stage == 140) {
			if (blocksStatus[5] == BLOCK_STATUS_LOCKED) {
				PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + "6", System.DateTime.Now.ToString());
				PlayerPrefs.Save();
				
				blocksStatus[5] = BLOCK_STATUS_CDING;		

				ReadRecords();
			}
		} else if (stage == 160) {
			if (blocksStatus[6] == BLOCK_STATUS_LOCKED) {
				PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + "7", System.DateTime.Now.ToString());
				PlayerPrefs.Save();
				
				blocksStatus[6] = BLOCK_STATUS_CDING;		

				ReadRecords();
			}
		} else if (stage == 180) {
			if (blocksStatus[7] == BLOCK_STATUS_LOCKED) {
				PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + "8", System.DateTime.Now.ToString());
				PlayerPrefs.Save();
				
				blocksStatus[7] = BLOCK_STATUS_CDING;		
				
				ReadRecords();
			}
		}
	}
	
	
	public bool IsStageAllowedToUnlock(int stage) {
		if (stage <= 40) {
			return true;
		}
		
		// Stages 41–60 depend on the first block, 61–80 on the second, and so on. For example,
		// stage 75 gives (75 - 41) / 20 = 1. The stage must not exceed 40 plus 20 times the number
		// of blocks.
		if (blocksStatus[(stage - 41) / 20] == BLOCK_STATUS_UNLOCKED) {
			return true;
		}
		
		return false;
	}
	
	public static RoadBlockManager GetInstance()
	{
		return _instance;
	}
	
	
	// Update is called once per frame
	void Update () {
		frameIndex++;
		if(frameIndex >= UPDATE_FRAME_GAP) {
			frameIndex = 0;
			UpdateBlocksStatus();
		}
	}
	
	public void NotifyBlockItemUnlockButtonClicked(int blockIndex) {
		// The coin check runs before the index check. With fewer than 20 coins, even an
		// out-of-range index opens the purchase prompt.
		if (UserManager.GetInstance().Corns < UNLOCK_PRICE_COINS) {
			MessageWindow.GetInstance().PurchaseDiamonds();
			return;
		}
		
		if (blockIndex < 1 || blockIndex > 8) {
			return;
		}
		
		Debug.Log("NotifyBlockItemUnlockButtonClicked  enter  blockIndex=" + blockIndex);
		
		// A 1970 start time is far more than 32 hours old, so ReadRecords reads this block back as
		// unlocked.
		System.DateTime date1 = new System.DateTime(1970, 1, 1);
		PlayerPrefs.SetString(BLOCK_CD_TIME_RECORD_PREFIX + blockIndex.ToString(), date1.ToString());
		PlayerPrefs.Save();
		
		blocksStatus[blockIndex - 1] = BLOCK_STATUS_UNLOCKED;		
		
		ReadRecords();
		
		UserManager.GetInstance().UseCorns(UNLOCK_PRICE_COINS);
		
		MusicManager.GetInstance().PlaySE(19, 100, 2);

		//can change to highest stage and open up the path
		StageManager.SetStageLocked(StageManager.HighestStage + 1, false);
		MapPanel.GetInstance().UpdateStageStatus(StageManager.HighestStage + 1);
		FacebookPlayer.GetInstance().GotoStage(StageManager.HighestStage + 1);
	}
}
