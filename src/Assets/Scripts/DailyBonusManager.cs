/*
 * Tracks a daily reward streak of bonusItemsCount steps (15 by default). Each item's status and
 * claim time are kept in PlayerPrefs under prefix-plus-index keys, loaded in Start and then
 * checked against today's date. UpdateAllItemsStatusSinceLastTime makes the next item claimable
 * when the last claim was yesterday, and resets everything when the streak is complete or broken.
 * NotifyBonusItemClicked claims a claimable item, saves it and grants that step's fixed reward.
 */
using UnityEngine;


public class DailyBonusManager : MonoBehaviour {
	private static DailyBonusManager _instance;
	public int bonusItemsCount = 15;
	private int[] bonusItemsStatus;
	private System.DateTime[] bonusItemsCheckTime;

	public const string BONUS_ITEM_STATUS_RECORD_PREFIX = "BonusItemStatusRecordPrefix";
	public const string BONUS_ITEM_CHECK_TIME_PREFIX = "BonusItemCheckTimePrefix";

	public const int BONUS_ITEM_STATUS_UNCHECK = 0;
	public const int BONUS_ITEM_STATUS_CHECKED = 1;
	public const int BONUS_ITEM_STATUS_CAN_CHECK = 2;

	// Use this for initialization
	void Start () {
		_instance = this;
		// The arrays have one spare slot so items are indexed from 1 to bonusItemsCount; slot 0 is
		// not used.
		bonusItemsStatus = new int[bonusItemsCount + 1];
		bonusItemsCheckTime = new System.DateTime[bonusItemsCount + 1];
		this.ReadRecords();
		
		this.UpdateAllItemsStatusSinceLastTime();
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The instance is set only in Start, so callers get null before this component has started.
	/// </summary>
	public static DailyBonusManager GetInstance(){
		return _instance;
	}
	
	public void ReadRecords(){
		for(int i = 1; i <= bonusItemsCount; i ++){
			bonusItemsStatus[i] = PlayerPrefs.GetInt(BONUS_ITEM_STATUS_RECORD_PREFIX + i, BONUS_ITEM_STATUS_UNCHECK);
			// An empty stored date leaves the item's time at the DateTime default; dates are
			// written with ToString and read back here with Parse.
			string dateStr = PlayerPrefs.GetString(BONUS_ITEM_CHECK_TIME_PREFIX + i, string.Empty);
			if(dateStr.Equals(string.Empty)){
				continue;
			}
			bonusItemsCheckTime[i] = System.DateTime.Parse(dateStr);
		}
	}

	/// <summary>
	/// Rewrites the saved records as if the first dIndex items had been claimed on one fixed day
	/// and the rest never, then saves; it does not change the in-memory claim times.
	/// </summary>
	public void TestToDay(int dIndex){
		System.DateTime thisDay = new System.DateTime (2014, 12, 1);
		for (int i = 1; i <= dIndex; i ++) {
			bonusItemsStatus[i] = BONUS_ITEM_STATUS_CHECKED;
			PlayerPrefs.SetInt(BONUS_ITEM_STATUS_RECORD_PREFIX + i, bonusItemsStatus[i]);
			PlayerPrefs.SetString(BONUS_ITEM_CHECK_TIME_PREFIX + i, thisDay.ToString());
		}
		for (int i = dIndex + 1; i <= bonusItemsCount; i ++) {
			bonusItemsStatus[i] = BONUS_ITEM_STATUS_UNCHECK;
			PlayerPrefs.SetInt(BONUS_ITEM_STATUS_RECORD_PREFIX + i, bonusItemsStatus[i]);
			PlayerPrefs.SetString(BONUS_ITEM_CHECK_TIME_PREFIX + i, string.Empty);
		}
		PlayerPrefs.Save();
	}
	
	//根据现有的情况更新每项的状态
	public void UpdateAllItemsStatusSinceLastTime(){
		//1、找到第一个没领取的奖励
		int i;
		// i stops at the first item not yet claimed, or reaches bonusItemsCount + 1 when every
		// item is claimed.
		for(i = 1; i <= bonusItemsCount; i ++){
			if(bonusItemsStatus[i] != BONUS_ITEM_STATUS_CHECKED){
				break;
			}
		}
		
		//2、看有没有全部领完，如果全部领完，则全部重置
		if(i == 1){
			//全部是0，所以需要把第一个置为2
			bonusItemsStatus[1] = BONUS_ITEM_STATUS_CAN_CHECK;
		}else if(i == bonusItemsCount + 1){
			// Resetting calls back into this method, which then finds nothing claimed and takes
			// the i == 1 branch, so the recursion stops after one level.
			this.ResetAllRecords();
		}else{
			//3、有没领完的，需要看是不是断了
			System.DateTime now = System.DateTime.Now;
			// Only month and day are compared, not year. If item 3 was claimed yesterday, item 4
			// becomes claimable today; a claim two days ago resets the streak.
			System.DateTime nextDay = bonusItemsCheckTime[i - 1].AddDays(1);
			if(bonusItemsCheckTime[i - 1].Month == now.Month
				&& bonusItemsCheckTime[i - 1].Day == now.Day){
				//上次领取是今天，说明这个位置已经是领取过的了
			}else if(nextDay.Month == now.Month
				&& nextDay.Day == now.Day){
				//上次领取是前一天，说明可以领取了
				bonusItemsStatus[i] = BONUS_ITEM_STATUS_CAN_CHECK;
			}else{
				//上次领取是之前，说明已经断了，全部重置
				this.ResetAllRecords();
			}
		}
	}
	
	/// <summary>
	/// Only UNCHECK and CHECKED are ever saved; the claimable state lives in memory and is rebuilt
	/// by UpdateAllItemsStatusSinceLastTime.
	/// </summary>
	public void ResetAllRecords(){
		for(int i = 1; i <= bonusItemsCount; i ++){
			bonusItemsStatus[i] = BONUS_ITEM_STATUS_UNCHECK;
			
			PlayerPrefs.SetInt(BONUS_ITEM_STATUS_RECORD_PREFIX + i, bonusItemsStatus[i]);
			PlayerPrefs.SetString(BONUS_ITEM_CHECK_TIME_PREFIX + i, string.Empty);
		}
		
		PlayerPrefs.Save();
		
		this.UpdateAllItemsStatusSinceLastTime();
	}
	
	public int GetNextUnCheckedItem(){
		for(int i = 1; i <= bonusItemsCount; i ++){
			if(bonusItemsStatus[i] != BONUS_ITEM_STATUS_CHECKED){
				return i;
			}
		}
		// Falls back to item 1 when every item is claimed.
		return 1;
	}
	
	public bool HaveBonusItemCanCheck(){
		for(int i = 1; i <= bonusItemsCount; i ++){
			if(bonusItemsStatus[i] == BONUS_ITEM_STATUS_CAN_CHECK){
				return true;
			}
		}
		return false;
	}
	
	public int GetBonusItemStatus(int bIndex){
		if(bIndex < 1 || bIndex > bonusItemsCount){
			// -1 marks an index outside 1..bonusItemsCount.
			return -1;
		}
		return bonusItemsStatus[bIndex];
	}

	public void NotifyBonusItemClicked(int bIndex, JMDailyBonusItemScript itemScript){
		// Clicks on items that are not claimable are ignored, so an item cannot be claimed twice.
		if(this.bonusItemsStatus[bIndex] != BONUS_ITEM_STATUS_CAN_CHECK){
			return;
		}

		// The claim and its time are saved before the reward is granted.
		this.bonusItemsStatus[bIndex] = BONUS_ITEM_STATUS_CHECKED;
		
		PlayerPrefs.SetInt(BONUS_ITEM_STATUS_RECORD_PREFIX + bIndex, this.bonusItemsStatus[bIndex]);
		this.bonusItemsCheckTime[bIndex] = System.DateTime.Now;
		PlayerPrefs.SetString(BONUS_ITEM_CHECK_TIME_PREFIX + bIndex, this.bonusItemsCheckTime[bIndex].ToString());

		PlayerPrefs.Save();

		MusicManager.GetInstance().PlayButtonClickSound();

		itemScript.UpdateStatus();
		
		// Each step grants coins through AddCorns, diamonds or boosts. The first
		// ShowBonusFlashWindow argument matches the reward kind and the second gives its amount,
		// e.g. step 7 gives 4 diamonds with kind 2.
		switch(bIndex){
			case 1:
				UserManager.GetInstance().AddCorns(50);
				MessageWindow.GetInstance().ShowBonusFlashWindow(1, 50, false);
				break;
			case 2:
				UserManager.GetInstance().AddCorns(100);
				MessageWindow.GetInstance().ShowBonusFlashWindow(1, 100, false);
				break;
			case 3:
				UserManager.GetInstance().AddCorns(150);
				MessageWindow.GetInstance().ShowBonusFlashWindow(1, 150, false);
				break;
			case 4:
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 1);
				MessageWindow.GetInstance().ShowBonusFlashWindow(3, 1, false);
				break;
			case 5:
				UserManager.GetInstance().AddCorns(200);
				MessageWindow.GetInstance().ShowBonusFlashWindow(1, 200, false);
				break;
			case 6:
				UserManager.GetInstance().AddCorns(300);
				MessageWindow.GetInstance().ShowBonusFlashWindow(1, 300, false);
				break;
			case 7:
				UserManager.GetInstance().AddDiamonds(4);
				MessageWindow.GetInstance().ShowBonusFlashWindow(2, 4, false);
				break;
			case 8:
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 2);
				MessageWindow.GetInstance().ShowBonusFlashWindow(3, 2, false);
				break;
			case 9:
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(2, 1);
				MessageWindow.GetInstance().ShowBonusFlashWindow(4, 1, false);
				break;
			case 10:
				UserManager.GetInstance().AddCorns(400);
				MessageWindow.GetInstance().ShowBonusFlashWindow(1, 400, false);
				break;
			case 11:
				UserManager.GetInstance().AddCorns(500);
				MessageWindow.GetInstance().ShowBonusFlashWindow(1, 500, false);
				break;
			case 12:
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 3);
				MessageWindow.GetInstance().ShowBonusFlashWindow(3, 3, false);
				break;
			case 13:
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(2, 2);
				MessageWindow.GetInstance().ShowBonusFlashWindow(4, 2, false);
				break;
			case 14:
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(3, 1);
				MessageWindow.GetInstance().ShowBonusFlashWindow(5, 1, false);
				break;
			case 15:
				UserManager.GetInstance().AddDiamonds(8);
				MessageWindow.GetInstance().ShowBonusFlashWindow(2, 8, false);
				break;
		}
	}
}
