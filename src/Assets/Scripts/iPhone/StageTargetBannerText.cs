/*
 * Each frame, rewrites the label on the same object with the goal of the current StageManager
 * stage mode. When StageMoves is positive, a second line gives the number of lines the player may
 * draw.
 */
using UnityEngine;

public class StageTargetBannerText : MonoBehaviour {
	UILabel _label;

	// Use this for initialization
	void Start () {
		// The UILabel must be on this same GameObject, because Update writes to it every frame.
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		// Rebuilding the text every frame means changes to the target or the move count appear
		// without any notification. For example, a target-score stage with 5000 and 20 moves shows
		// "Reach 5000 score." and then "You can draw 20 lines".
		switch (StageManager.GetInstance().StageMode)
		{
		case (int)GameConstants.STAGE_TARGET_SCORE:
			_label.text = "Reach "+StageManager.GetInstance().TargetScore+" score.";
			// A move count of zero or less adds no second line.
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_CLEAR_MUD:
			_label.text = "Clear all the mud";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_GATHER:
			_label.text = "Gather required fruits";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_COLLECT_DIAMOND:
			// The number shown comes from TargetDiamondNum.
			_label.text = "Collet " + StageManager.GetInstance().TargetDiamondNum + " MagicBeans";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_CLEAR_MUSHROOM:
			_label.text = "Clear all mushrooms";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_CLEAR_ALLMONSTER:
			_label.text = "Clear all monsters";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_GET_BIRDS:
			_label.text = "Collect birds";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_GET_WINDMILLFLOWER:
			_label.text = "Collect flowers";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_SAVE_FRUITS:
			_label.text = "Rescue trapped fruits";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_SAVE_FRUITSFROMMUSK:
			_label.text = "Rescue muddy fruits";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		case (int)GameConstants.STAGE_TARGET_SOLVECOLORMUSK:
			_label.text = "Fullfill colored fruits!";
			if(StageManager.GetInstance().StageMoves > 0)
			{
				_label.text = _label.text+"\nYou can draw "+StageManager.GetInstance().StageMoves+" lines";
			}
			break;
		// For an unrecognised mode the label keeps whatever text it had before.
		default:
			break;
		}

	}
}
