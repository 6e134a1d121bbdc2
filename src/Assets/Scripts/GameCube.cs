/*
 * Answers questions about one board cube: which kind it is, judged by its integer _type code;
 * which power it carries, reduced to one int code; and how far it is from being freed while
 * trapped. The trapped members share _trappedType, _trappedCredit and _targetTrappedCredit, and
 * draw two child overlays found or created by the names CubeTrappedBg and CubeTrappedFg. Set
 * _trappedType and the target credit before Trapped or TrappedCredit, since those setters read
 * them to pick the sprite and the label text. Reaching the target clears the trap, raises the
 * stage rescue count and calls GatherWithType.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {
	/// <summary>
	/// Matches the four consecutive codes 32 to 35; any other code returns false.
	/// </summary>
	public bool IsEggCube(){
		if( _type == 32 ||
		    _type == 33 ||
		    _type == 34 ||
		    _type == 35 )return true;
		else return false;
	}
	
	public bool IsBallCube(){
		if( _type == 745 )return true;
		else return false;
	}
	
	public bool IsBallSpotCube(){
		if( _type == 746 )return true;
		else return false;
	}

	/// <summary>
	/// The two windmill codes are not adjacent, so both are listed rather than tested as a range.
	/// </summary>
	public bool IsWindmillCube(){
		if( _type == 759 ||
		    _type == 790 )return true;
		else return false;
	}

	public bool IsEnemyCube(){
		if( _type == 24 || 
		    _type == 25 || 
			_type == 26
			)return true;
		else return false;
	}
	
	public bool IsPiggyCube(){
		if( _type == 747 || 
		    _type == 748 ||
			_type == 749 
		    )return true;
		else return false;
	}

	/// <summary>
	/// Returns the union of IsUFOCube1 and IsUFOCube2; IsEggyCube and IsPiggyCube are built the
	/// same way from their numbered variants.
	/// </summary>
	public bool IsUFOCube(){
		if( _type == 750 ||
		    _type == 751)return true;
		else return false;
	}
	
	public bool IsUFOCube1(){
		if( _type == 750 )return true;
		else return false;
	}
	
	public bool IsUFOCube2(){
		if( _type == 751 )return true;
		else return false;
	}

	public bool IsEggyPotCube(){
		if(_type == 764)return true;
		return false;
	}
	public bool IsEggyCube(){
		if( _type == 760 || 
		    _type == 761 ||
		    _type == 762
		    )return true;
		else return false;
	}
	
	public bool IsEggyCube1(){
		if( _type == 760 )return true;
		else return false;
	}
	
	public bool IsEggyCube2(){
		if( _type == 761 )return true;
		else return false;
	}

	public bool IsEggyCube3(){
		if( _type == 762 )return true;
		else return false;
	}

	public bool IsPiggyCube1(){
		if( _type == 747 )return true;
		else return false;
	}
	
	public bool IsPiggyCube2(){
		if( _type == 748 )return true;
		else return false;
	}

	public bool IsPiggyCube3(){
		if( _type == 749 )return true;
		else return false;
	}

	public string GetPowerDebugMessage(){
		return "ColumPower:" + _powerDestroyColum + ",RowPower:" + _powerDestroyRow + ",BombPower:" + _powerBomb + ",TypePower:" + _powerDestroyThisType;
	}

	/// <summary>
	/// Any one of the six flags is enough, so this is true exactly when GetPowerType returns
	/// something other than -1.
	/// </summary>
	public bool IsPowerCube(){
		return _powerDestroyColum || _powerDestroyCross || _powerDestroyRow || _powerBomb || _powerBomb5 || _powerDestroyThisType;
	}

	/// <summary>
	/// Flags are checked in a fixed priority order, so a cube with several flags reports only the
	/// first. For example, with both _powerBomb and _powerDestroyRow set the result is 1, not 2.
	/// </summary>
	public int GetPowerType(){
		if(_powerBomb5){
			return 6;
		}
		if(_powerBomb){
			return 1;
		}
		if(_powerDestroyColum){
			return 3;
		}
		
		if(_powerDestroyRow){
			return 2;
		}
		
		if(_powerDestroyCross){
			return 4;
		}
		
		if(_powerDestroyThisType){
			return 5;
		}
		return -1;
	}
	
	public int GetPowerDirect(){
		return _cubePowerDirection;
	}

	/// <summary>
	/// TrappedCredit's setter compares against this value, so assign it first.
	/// </summary>
	public int TargetTrappedCredit{
		get{return _targetTrappedCredit;}
		set{_targetTrappedCredit = value;}
	}

	public int TrappedType{
		get{
			return _trappedType;
		}
		set{
			_trappedType = value;
		}
	}

	/// <summary>
	/// The null check makes repeated calls no-ops, so only one label is ever created per cube.
	/// </summary>
	public void InitTestLabel(){
		if(testLabel != null) return;

		GameObject tempText = GameObject.Instantiate(TrappedLabelPrefab) as GameObject;
		tempText.transform.parent = transform;
		tempText.transform.localPosition = new Vector3(0, -30, -10);
		tempText.name = "TestLabel";
		testLabel = tempText.GetComponent(typeof(UILabel)) as UILabel;
		testLabel.alpha = 1f;
		testLabel.depth = 300;
		testLabel.transform.localScale = new Vector3(6, 6, 1);
	}

	public bool Trapped{
		get{
			return _trapped;
		}
		set{
			_trapped = value;
			// Overlays are looked up by name before being created, so setting true again reuses
			// them instead of adding duplicates.
			if(_trapped){
				GameObject trappedBg;
				if(transform.Find("CubeTrappedBg") != null){
					trappedBg = transform.Find("CubeTrappedBg").gameObject;
				}
				else {
					trappedBg = GameObject.Instantiate(TrappedPrefab) as GameObject;
					trappedBg.transform.parent = transform;
					trappedBg.transform.localPosition = new Vector3(0, 0, 0);
					trappedBg.transform.localScale = new Vector3(72, 72, 1);
					trappedBg.name = "CubeTrappedBg";
				}
				_trappedFillSprite = trappedBg.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
				// A _trappedType of 1 selects one sprite; every other value falls back to the mud
				// sprite.
				if(_trappedType == 1){
					_trappedFillSprite.spriteName = "CubeTrappedFg";
				}
				else {
					_trappedFillSprite.spriteName = "trappedMud";
				}
				_trappedFillSprite.fillAmount = 1f;
				_trappedFillSprite.color = new Color(1,1,1,1);
				_trappedFillSprite.depth = 19;

				GameObject trappedFg;
				if(transform.Find("CubeTrappedFg") != null){
					trappedFg = transform.Find("CubeTrappedFg").gameObject;
				}
				else {
					trappedFg = GameObject.Instantiate(TrappedLabelPrefab) as GameObject;
					trappedFg.transform.parent = transform;
					trappedFg.transform.localPosition = new Vector3(22, -30, -10);
					trappedFg.transform.localScale = new Vector3(35, 35, 1);
					trappedFg.name = "CubeTrappedFg";
				}
				_trappedLabel = trappedFg.GetComponent(typeof(UILabel)) as UILabel;
				// Shows the credit still needed; for example, a target of 5 with credit 2 shows
				// "3".
				_trappedLabel.text = (_targetTrappedCredit - _trappedCredit).ToString();
				_trappedLabel.alpha = 1f;
				_trappedLabel.depth = 300;
				_trappedLabel.transform.localScale = new Vector3(14, 14, 1);
			}
			else {
				GameObject trappedObj;
				if(transform.Find("CubeTrappedBg") != null){
					trappedObj = transform.Find("CubeTrappedBg").gameObject;
					_trappedFillSprite = trappedObj.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
					_trappedFillSprite.fillAmount = 1f;
					_trappedFillSprite.alpha = 0;
				}
				if(transform.Find("CubeTrappedFg") != null){
					trappedObj = transform.Find("CubeTrappedFg").gameObject;
					_trappedLabel = trappedObj.GetComponent(typeof(UILabel)) as UILabel;
					_trappedLabel.alpha = 0;
				}
			}

		}
	}
	/// <summary>
	/// Consumes the current credit from the target and clamps at zero. For example, a target of 3
	/// with credit 5 becomes 0, which frees the cube.
	/// </summary>
	public void UpdateTrappedCredit(){
		_targetTrappedCredit -= _trappedCredit;
		if(_targetTrappedCredit < 0) _targetTrappedCredit = 0;
		if(TargetTrappedCredit <= 0){
			if(_trappedType == 1) {
				GameEngine.GetInstance().GatherWithType(transform.position, 22);
			}
			else {
				GameEngine.GetInstance().GatherWithType(transform.position, 23);
			}
			// Runs before the rescue count rises, so the overlays are hidden as soon as the cube
			// is freed.
			Trapped = false;
			StageManager.GetInstance().RescueNum ++;
		}
	}
	/// <summary>
	/// Stores the credit, then rebuilds the overlays the same way the Trapped setter does, and
	/// finally decides whether the cube is freed.
	/// </summary>
	public int TrappedCredit{
		get{
			return _trappedCredit;
		}
		set{
			_trappedCredit = value;
			GameObject trappedBg;
			if(transform.Find("CubeTrappedBg") != null){
				trappedBg = transform.Find("CubeTrappedBg").gameObject;
			}
			else {
				trappedBg = GameObject.Instantiate(TrappedPrefab) as GameObject;
				trappedBg.transform.parent = transform;
				trappedBg.transform.localPosition = new Vector3(0, 0, 0);
				trappedBg.transform.localScale = new Vector3(72, 72, 1);
				trappedBg.name = "CubeTrappedBg";
			}
			_trappedFillSprite = trappedBg.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
			if(_trappedType == 1){
				_trappedFillSprite.spriteName = "CubeTrappedFg";
			}
			else {
				_trappedFillSprite.spriteName = "trappedMud";
			}
			_trappedFillSprite.fillAmount = 1f;
			_trappedFillSprite.color = new Color(1,1,1,1);
			_trappedFillSprite.depth = 19;
			
			GameObject trappedFg;
			if(transform.Find("CubeTrappedFg") != null){
				trappedFg = transform.Find("CubeTrappedFg").gameObject;
			}
			else {
				trappedFg = GameObject.Instantiate(TrappedLabelPrefab) as GameObject;
				trappedFg.transform.parent = transform;
				trappedFg.transform.localPosition = new Vector3(25, -25, -10);
				trappedFg.transform.localScale = new Vector3(35, 35, 1);
				trappedFg.name = "CubeTrappedFg";
			}
			_trappedLabel = trappedFg.GetComponent(typeof(UILabel)) as UILabel;
			_trappedLabel.alpha = 1f;
			_trappedLabel.depth = 300;

			// The comparison is strict, so a credit equal to the target frees the cube. For
			// example, target 4 with credit 1 shows "3", while credit 4 takes the else branch.
			if(_targetTrappedCredit > _trappedCredit){
				_trappedLabel.text = (_targetTrappedCredit - _trappedCredit).ToString();
			}
			else {
				_trappedLabel.text = "";
				// The trap is cleared and the cube destroyed before the rescue count is raised.
				// The count is raised before CheckVictory, so the victory check sees this rescue.
				Trapped = false;
				DestroyMe(0, true);
				StageManager.GetInstance().RescueNum ++;
				if(_trappedType == 1) {
					GameEngine.GetInstance().GatherWithType(transform.position, 22);
				}
				else {
					GameEngine.GetInstance().GatherWithType(transform.position, 23);
				}

				if(StageManager.GetInstance().CheckVictory()){
					GameEngine.GetInstance().GameVictoryPending();
				}
			}
		}
	}

	public int FruitScore{
		get{
			return _fruitScore;
		}
		set{
			_fruitScore = value;
		}
	}

	public int WindmillSecNum{
		get{
			return _windmillSecNum;
		}
		set{
			_windmillSecNum = value;
		}
	}

	public GameCube PanBaseCube{
		get {
			return _panBaseCube;
		}
		set{
			_panBaseCube = value;
		}
	}
	public GameCube BearBaseCube{
		get {
			return _bearBaseCube;
		}
		set{
			_bearBaseCube = value;
		}
	}
	/// <summary>
	/// Setting the maximum also resets the current level to it, so every assignment starts the cube
	/// at full level.
	/// </summary>
	public int BearMaxLevel{
		get {
			return _bearMaxLevel;
		}
		set{
			_bearMaxLevel = value;
			_bearLevel = value;
		}
	}

}
