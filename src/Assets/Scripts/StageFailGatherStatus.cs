/*
 * Builds the gather progress row in the stage-failed window once, on Start. Each of four gather
 * slots that StageManager enables shows its item sprite and the count still needed, or a check
 * mark once the target is met. Disabled slots are hidden, and the row is then shifted left
 * according to how many are visible.
 */
using UnityEngine;

public class StageFailGatherStatus : MonoBehaviour {
	// Use this for initialization
	void Start () {
		UISprite gather;
		UILabel label;
		UISprite ok;
		GameObject go;
		
		int activeNum = 0;
		
		for(int i = 1; i <= 4; i++){
			// Expects children gatherItem1 to gatherItem4, each holding gather1, gatherLabel1 and
			// gatherOk.
			go = this.transform.Find("gatherItem" + i).gameObject;
			gather = go.transform.Find("gather1").GetComponent(typeof(UISprite)) as UISprite;
			label = go.transform.Find("gatherLabel1").GetComponent(typeof(UILabel)) as UILabel;
			ok = go.transform.Find("gatherOk").GetComponent(typeof(UISprite)) as UISprite;
			
			if(true == StageManager.GetInstance().GatherTargetEnable(i)){
				go.SetActive(true);
				gather.spriteName = GameTopBannerView.GetInstance().GetGatherSprite(StageManager.GetInstance().GetGatherType(i));
				label.text = (StageManager.GetInstance().GetGatherTarget(i) - StageManager.GetInstance().GetGatherNum(i)).ToString();
				activeNum++;
				
				if(StageManager.GetInstance().GetGatherNum(i) >= StageManager.GetInstance().GetGatherTarget(i)){
					ok.alpha = 1;
					label.alpha = 0;
				} else {
					ok.alpha = 0;
					label.alpha = 1;
				}
			} else {
				go.active = false;
			}
		}
		
		// Each extra visible item moves the row 50 units further left from -1. Two items give x =
		// -51 and four give -151; with none visible, x is unchanged.
		int gatherItemGap = 50;
		int startPos = -1;
		switch(activeNum) {
		case 1:
			this.transform.localPosition = new Vector3(startPos, this.transform.localPosition.y, this.transform.localPosition.z);
			break;
		case 2:
			this.transform.localPosition = new Vector3(startPos - gatherItemGap, this.transform.localPosition.y, this.transform.localPosition.z);
			break;
		case 3:
			this.transform.localPosition = new Vector3(startPos - gatherItemGap * 2, this.transform.localPosition.y, this.transform.localPosition.z);
			break;
		case 4:
			this.transform.localPosition = new Vector3(startPos - gatherItemGap * 3, this.transform.localPosition.y, this.transform.localPosition.z);
			break;
		}

	}

	void Update () {
	}
}
