/*
 * On Start, sets up the stage-failed window for the stage's mode. Gather stages show the gather
 * panel; other stages show the boss and its remaining life percentage. The level label always
 * reads "Level N".
 */
using UnityEngine;

public class StageFailedWindow : MonoBehaviour {
	public GameObject gatherObj;
	public GameObject bossObj;
	
	public UILabel bossLifeLabel;
	public UILabel lvLabel;
	
	void Start () {
		if(StageManager.GetInstance().StageMode == StageManager.StateMode.GATHER_TIME) {
			bossObj.SetActive(false);
			bossLifeLabel.alpha = 0;
			
			gatherObj.gameObject.SetActive(true);
		} else {
			bossObj.SetActive(true);
			bossLifeLabel.alpha = 1;
			bossLifeLabel.text = StageManager.GetInstance().GetBossLifePercent() + "%";
			
			gatherObj.gameObject.SetActive(false);
		}
		
		lvLabel.text = "Level " + UserManager.GetInstance().Stage;
	}
}
