/*
 * Stage description panel. Start registers the singleton, and PanelPreload shows or hides three
 * star sprites according to the stars recorded for the user's current stage.
 */
using UnityEngine;

public class StageDescPanel : MonoBehaviour {
	public UILabel _stageTargetDescLabel;
	
	private static StageDescPanel _instance;
	
	public UISprite _star1;
	public UISprite _star2;
	public UISprite _star3;
	
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public static StageDescPanel GetInstance()
	{
		return _instance;
	}
	
	public void PanelPreload() {
		int stars = StageManager.StageStars(UserManager.GetInstance().Stage);
		// Each star is compared against its own EnumStageStar threshold. Hidden stars get alpha 0
		// rather than being deactivated.
		if(stars >= (int)EnumStageStar.STAGE_STAR_1) {
			_star1.alpha = 1;
		} else {
			_star1.alpha = 0;
		}
		
		if(stars >= (int)EnumStageStar.STAGE_STAR_2) {
			_star2.alpha = 1;
		} else {
			_star2.alpha = 0;
		}
		
		if(stars >= (int)EnumStageStar.STAGE_STAR_3) {
			_star3.alpha = 1;
		} else {
			_star3.alpha = 0;
		}
	}
}
