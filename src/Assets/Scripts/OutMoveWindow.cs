/*
 * Each frame, switches the out-of-moves window between two layouts. Gather stages hide the boss
 * sprite and life label and show the gather panel; other stages show the boss life as a
 * percentage.
 */
using UnityEngine;

public class OutMoveWindow : MonoBehaviour
{
	public UISprite _bossSprite;
	public UILabel _bossLifeLabel;
	public GameObject gatherObj;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		if(StageManager.GetInstance().StageMode == StageManager.StateMode.GATHER_TIME) {
			_bossLifeLabel.alpha = 0;
			_bossSprite.alpha = 0;
			gatherObj.gameObject.SetActive(true);
		} else {
			_bossLifeLabel.alpha = 1;
			_bossLifeLabel.text = StageManager.GetInstance().GetBossLifePercent() + "%";
			_bossSprite.alpha = 1;
			gatherObj.gameObject.SetActive(false);
		}
	}
}
