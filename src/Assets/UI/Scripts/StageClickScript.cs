/*
 * Drives one stage button on the map. Start reads the stage number from the object's name and
 * picks the sprite from lock state, stars and boss status, fading stages beyond the highest one.
 * UpdateStatus repeats this refresh later. OnPress darkens the button while it is held and
 * refreshes on release. OnClick on an unlocked stage makes it current and opens the stage view.
 */
using UnityEngine;

public class StageClickScript : MonoBehaviour {
	private int _stage = 1;
	private UISprite _sprite;
	private UILabel _label;
	private bool _locked = true;
	private int _stars = 0;
	private UISprite bossIcon;
	float STAGE_ALPHA_STEP = 0.05f;
	
	// Use this for initialization
	void Start () {
		string stageStr = gameObject.name;
		// This skips the first five characters of the name and parses the rest, so stage12 yields
		// 12. A name of five characters or fewer, or a non-numeric remainder, makes this throw.
		_stage = int.Parse(stageStr.Substring(5));
		_label = (transform.Find("stageLabel").GetComponent(typeof(UILabel))as UILabel);
		_sprite = (transform.Find("stageBg").GetComponent(typeof(UISprite))as UISprite);
		_label.effectStyle = UILabel.Effect.None;
		_label.text = _stage.ToString();
		_locked = StageManager.StageLocked(_stage);
		if(_locked){
			if(StageData.GetInstance().IsBosstage(_stage))
				_sprite.spriteName="StageOffBoss";
			else
				_sprite.spriteName="StageOff";
			// A locked stage hides its number.
			_label.alpha=0;
		}else{
			_stars = StageManager.StageStars(_stage);
			// With 0 stars, or any count outside 1 to 3, Start keeps whatever sprite the object
			// already had.
			switch(_stars){
				case 1:
					if(!StageData.GetInstance().IsBosstage(_stage))
						_sprite.spriteName="StageStar1";
					else
						_sprite.spriteName="StageStar1Boss";
					break;
				case 2:
					if(!StageData.GetInstance().IsBosstage(_stage))
						_sprite.spriteName="StageStar2";
					else
						_sprite.spriteName="StageStar2Boss";
					break;
				case 3:
					if(!StageData.GetInstance().IsBosstage(_stage))
						_sprite.spriteName="StageStar3";
					else
						_sprite.spriteName="StageStar3Boss";
					break;
				default:
					break;
			}
		}
		// Stages past the highest fade by 0.05 each: 4 past gives 1 - 4*0.05 = 0.8, and 20 past
		// gives 0. Stages at or below the highest get 1 or more.
		int gap = _stage - StageManager.HighestStage;
		_sprite.alpha=1-gap*STAGE_ALPHA_STEP;
	    _label.alpha=1-gap*STAGE_ALPHA_STEP;
		_sprite.MarkAsChanged();
	}
	
	/// <summary>
	/// Unlike Start, an unlocked stage first gets StageOn or StageOnBoss and a visible label, so a
	/// 0-star stage still shows as open; star sprites then override that base.
	/// </summary>
	public void UpdateStatus(){
		bool lockStatus = StageManager.StageLocked(_stage);
		int stars = StageManager.StageStars(_stage);
		// Inactive buttons are left unchanged; the lock and star values read above are not stored.
		if(!gameObject.active)
			return;
		if(_sprite==null){	//When quit from game panel, scripts are destroyed
			return;
		}
		_locked=lockStatus;
		_stars = stars;
		if(_locked){
			if(StageData.GetInstance().IsBosstage(_stage))
				_sprite.spriteName="StageOffBoss";
			else
				_sprite.spriteName="StageOff";
			_label.alpha=0;
		}else{
			if(StageData.GetInstance().IsBosstage(_stage))
				_sprite.spriteName="StageOnBoss";
			else
				_sprite.spriteName="StageOn";
			// This alpha is replaced by the distance fade at the end.
			_label.alpha=1;
			switch(_stars){
				case 1:
					if(!StageData.GetInstance().IsBosstage(_stage))
						_sprite.spriteName="StageStar1";
					else
						_sprite.spriteName="StageStar1Boss";
					break;
				case 2:
					if(!StageData.GetInstance().IsBosstage(_stage))
						_sprite.spriteName="StageStar2";
					else
						_sprite.spriteName="StageStar2Boss";
					break;
				case 3:
					if(!StageData.GetInstance().IsBosstage(_stage))
						_sprite.spriteName="StageStar3";
					else
						_sprite.spriteName="StageStar3Boss";
					break;
				default:
					break;
			}
		}
		int gap = _stage - StageManager.HighestStage;
		_sprite.alpha=1-gap*STAGE_ALPHA_STEP;
	    _label.alpha=1-gap*STAGE_ALPHA_STEP;
		_sprite.MarkAsChanged();
	}
	
	void OnClick(){
		if(_locked)
			return;
		// Clicks are ignored while UIManager's TweenToNextStageFlag is set.
		if(UIManager.GetInstance().TweenToNextStageFlag){
			return;
		}
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// ReInitStageData below reads the stage back from UserManager, so it is stored first.
		UserManager.GetInstance().Stage = _stage;
		StageManager.GetInstance().GotoStage(_stage);
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		StageDescPanel.GetInstance().PanelPreload();
		StageTargetObj.GetInstance().UpdateTarget();
		MainView.GetInstance().ShowStageView();
	}
	
	void OnPress (bool pressed){
		if(_locked)
			return;
		if(pressed){
		 	// The button is tinted to 40% grey while held; release restores white.
		 	_sprite.color = new Color(0.4f,0.4f,0.4f,1.0f);
		}else{
		 	_sprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
			// On release the map's stage visibility is refreshed, then this button's own status.
			MapPanel.GetInstance().UpdateStageVisibility();
		}
	 	UpdateStatus();
 	}
}
