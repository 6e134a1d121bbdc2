using UnityEngine;

// The target of the chosen stage in the stage panel: the gather items with their target counts, or the boss.
// gatherObj holds gatherItem1..4, each with a gather1 sprite and a gatherLabel1 label.
public class StageTargetObj : MonoBehaviour {
	private static StageTargetObj _instance;
	
	public GameObject gatherObj;
	public GameObject bossObj;
	
	void Start () {
		_instance = this;
	}
	
	public static StageTargetObj GetInstance() {
		return _instance;
	}
	
	public void UpdateTarget() {
		// In any mode other than gather or boss, both objects are hidden.
		bool gather = StageManager.GetInstance().StageMode == (int)STAGE_MODE.STAGE_MODE_GATHER;
		gatherObj.SetActive(gather);
		bossObj.SetActive(StageManager.GetInstance().StageMode == (int)STAGE_MODE.STAGE_MODE_BOSS);
		if (!gather) {
			return;
		}
		// Slots are numbered 1..4 to match the gatherItem child names and the indices StageManager
		// takes.
		for (int i = 1; i <= 4; i++) {
			// Transform.Find also finds inactive children, so a slot hidden on an earlier call is
			// found and can be enabled again.
			GameObject go = gatherObj.transform.Find("gatherItem" + i).gameObject;
			go.SetActive(StageManager.GetInstance().GatherTargetEnable(i));
			if (StageManager.GetInstance().GatherTargetEnable(i)) {
				UISprite sprite = go.transform.Find("gather1").GetComponent(typeof(UISprite)) as UISprite;
				UILabel label = go.transform.Find("gatherLabel1").GetComponent(typeof(UILabel)) as UILabel;
				sprite.spriteName = GameTopBannerView.GetInstance().GetGatherSprite(StageManager.GetInstance().GetGatherType(i));
				label.text = StageManager.GetInstance().GetGatherTarget(i).ToString();
			}
		}
	}
}
