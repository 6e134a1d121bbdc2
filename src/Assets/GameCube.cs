/*
 * Handles how one board cube reacts to being hit. It manages a numbered bomb label and two
 * destruction dispatchers that try each special cube kind in a fixed order. It also converts
 * bombs, peels chain and cloud layers one hit at a time, and steps mushroom and foam cubes down by
 * level. HaveDestroyedByPower stops DestroyMeByPower from running twice on the same cube.
 * _pendingDestroy keeps the plain-cube destroy path and DestroyMeExt from starting twice. Attached
 * power objects are reparented to the engine's power panel before they fly, so they outlive the
 * cube. ReinitTypes flips the background in two tweens and may re-roll the type at the halfway
 * point.
 */
using UnityEngine;
using P31RestKit;

public partial class GameCube : MonoBehaviour {

	/// <summary>
	/// Reuses a child named "bombCounter" if one exists; otherwise it creates the label from the
	/// prefab, parents it to the cube and gives it that name. The name matters because this method
	/// and DisableBomb both find the label by it. Colour is set only when the label is created, so
	/// a later call on an existing label changes only the number.
	/// </summary>
	public void SetBombCounter(int c) {
		
		if (transform.Find("bombCounter") != null) {
			_bombCounterLabel = transform.Find("bombCounter").GetComponent(typeof(UILabel)) as UILabel;
		}
		else {
			GameObject labelObj = Object.Instantiate(bombCounterLabelPrefab) as GameObject;
			labelObj.transform.parent = transform;
			// The local offset and scale are applied after parenting, so they are measured in the
			// cube's own space.
			labelObj.transform.localPosition = new Vector3(0, -6f, 0);
			labelObj.transform.localScale = new Vector3 (32f, 32f, 1f);
			labelObj.name = "bombCounter";
			
			_bombCounterLabel = labelObj.GetComponent(typeof(UILabel)) as UILabel;
			// NGUI draws widgets with a higher depth over those with a lower depth, so the number
			// shows on top of the cube sprites.
			_bombCounterLabel.depth = 150;
			
			// Only the four type values that DestroyMeBomb handles get a colour here. Any other
			// type keeps the prefab's colour.
			switch (_type) {
			case 111:
				_bombCounterLabel.color = new Color(1, 0, 1, 1);
				break;
			case 136:
				_bombCounterLabel.color = new Color(0, 1, 0, 1);
				break;
			case 161:
				_bombCounterLabel.color = new Color(1, 1, 0, 1);
				break;
			case 186:
				_bombCounterLabel.color = new Color(0, 1, 1, 1);
				break;
			}
		}
		
		// The count is stored and shown together. After this, UpdateBombCounter lowers the stored
		// count but does not rewrite the text.
		_bombCounter = c;
		_bombCounterLabel.text = c.ToString();
	}

	/// <summary>
	/// Removes the label object and nulls the cached reference. UpdateBombCounter tests that null,
	/// so the counter stops ticking once the bomb is disabled.
	/// </summary>
	public void DisableBomb() {
		if (transform.Find("bombCounter") != null) {
			GameObject tmpObj = transform.Find("bombCounter").gameObject;
			Object.Destroy(tmpObj);
		}
		_bombCounterLabel = null;
	}

	/// <summary>
	/// A null label means there is no active bomb, so nothing is decremented. Each call lowers the
	/// count by one, sets the down flag and clears the up flag; the label text is left untouched.
	/// </summary>
	public void UpdateBombCounter() {
		if (_bombCounterLabel == null) {
			return;
		}
		_bombCounter--;
		_bombLabelDownFlag = true;
		_bombLabelUpFlag = false;
	}

	public void DestroyMeIm() {
		if (this.gameObject != null)
			Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Clearing _trappedFill is the only effect of this method.
	/// </summary>
	public void TrappedRefill() {
		_trappedFill = false;
	}

	public bool HaveDestroyed {
		get { return haveDestroyed; }
		set { haveDestroyed = value; }
	}

	public int DestroyedTimesThisRound {
		get { return destroyedTimesThisRound; }
		set { destroyedTimesThisRound = value; }
	}

	/// <summary>
	/// The setter has a side effect. Setting it to false also resets DestroyedTimesThisRound to 0,
	/// while setting it to true leaves that count as it is.
	/// </summary>
	public bool HaveDestroyedByPower {
		get { return haveDestroyedByPower; }
		set { 
			haveDestroyedByPower = value; 
		
			if (!haveDestroyedByPower) {
				DestroyedTimesThisRound = 0;
			}
		}
	}

	public bool PowerFruitsLiveOneStepFlag {
		get { return powerFruitsLiveOneStepFlag; }
		set { powerFruitsLiveOneStepFlag = value; }
	}

	/// <summary>
	/// The burst is not parented to the cube, so it stays after the cube is destroyed. The -0.1 z
	/// offset places it just in front of the cube in world space.
	/// </summary>
	public void ShowDestroyStarParticle() {
		GameObject cubeDestroyStarBurstObj = Object.Instantiate(cubeDestroyStarBurstPrefab) as GameObject;
		cubeDestroyStarBurstObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
		cubeDestroyStarBurstObj.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Runs at most once per cube until HaveDestroyedByPower is cleared (DestroyMeNormal clears
	/// it). Type checks are tried in a fixed order and the first match wins, so a cube that matches
	/// two kinds is handled by the earlier one. Cubes that match no kind fall through to the
	/// trapped and plain-type handling at the end.
	/// </summary>
	public void DestroyMeByPower(bool normalMatchFlag = false) {
		if (IsDestroying()) {
			return;
		}

		if (HaveDestroyedByPower) {
			return;
		}
			
		// The flag is set before dispatch, so a handler that calls back into this method returns
		// at the guard above. Windmill cubes also get flagged even though nothing else happens to
		// them.
		HaveDestroyedByPower = true;

		if (IsEnemyCube()) {
			DestroyMeEnemy();
			return;
		}
		
	    if (IsPiggyCube()) {
			DestroyMePiggy();
			return;
		}
		
	    if (IsEggyCube()) {
			DestroyMeEggy();
			return;
		}

		// Windmill cubes are not affected by power; the method returns with only the flag changed.
		if (IsWindmillCube()) {
			return;
		}

		if (IsUFOCube()) {
			DestroyMeUFO();
			return;
		}

		if (IsBallCube()) {
			DestroyMeBall();
			return;
		}

		if (IsBugCube()) {
			DestroyMeBug();
			return;
		}

		if (IsMushroomCube()) {
			DestroyMeMushroom();
			return;
		}

		if (IsFoamCube()) {
			DestroyMeFoam();
			return;
		}

		if (IsFoamCubeFix()) {
			DestroyMeFoamFix();
			return;
		}
		
		if (IsCloudWallCube()) {
			DestroyMeCloudWall();
			return;
		}

		if (IsPumpkinCube()) {
			DestroyMePumpkin();
			return;
		}

		if (IsHoneyPotCube()) {
			DestroyMeHoneyPot();
			return;
		}

		if (IsCandyBoxCube()) {
			DestroyMeCandyBox();
			return;
		}

		if (IsMusked()) {
			DestroyMeMusk();
			return;
		}

		if (IsCandyPotCube()) {
			DestroyMeCandyPot();
			return;
		}

		if (IsHatCube()) {
			DestroyMeHat();
			return;
		}

		if (IsFlowerCube()) {
			DestroyMeFlower();
			return;
		}

		if (IsWasherCube()) {
			DestroyMeWasher();
			return;
		}

		if (IsEggyPotCube()) {
			DestroyMeEggyPot();
			return;
		}

		if (IsBowlingCubeAll()) {
			DestroyMeBowling(normalMatchFlag);
			return;
		}

		if (IsPanCubeAll()) {
			DestroyMePan(normalMatchFlag);
			return;
		}

		if (IsBearCubeAll()) {
			DestroyMeBear(normalMatchFlag);
			return;
		}
		
		if (IsBallSpotCube()) {
			DestroyMeBallSpot();
			return;
		}

		if (IsSoapCube()) {
			DestroyMeSoap();
			return;
		}

		if (IsEggCube()) {
			DestroyMeEgg();
			return;
		}

		// The +5 credit is added even when the type test below then skips DestroyMe.
		if (Trapped) {
			TrappedCredit += 5;
		}

		// Only types below 10, or exactly 64, are destroyed here. For example, type 3 calls
		// DestroyMe(0, true), while a cube of type 20 that matched none of the checks above is
		// left alone.
		if ((_type < 10) || (_type == 64)) {
			DestroyMe(0, true);
		}
	}

	/// <summary>
	/// Rotates the background 180 degrees around local y in 0.3 s. iTween then calls
	/// ReinitRotateTweenComplete1 by name on this object, so that method's name must stay in step
	/// with the string.
	/// </summary>
	public void ReinitTypes() {
		iTween.RotateTo(_cubeBackgroundSprite.gameObject, iTween.Hash("rotation", new Vector3(0, 180f, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ReinitRotateTweenComplete1", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Only a plain cube keeps this branch empty path false and gets a new type. That means a cube
	/// that is not special, not chained and not trapped, with _type no higher than the engine's
	/// type count. Every other cube keeps its type through the flip.
	/// </summary>
	private void ReinitRotateTweenComplete1() {
		if (IsPowerCube() || IsChained() || IsFlowerCube() || IsWasherCube() || IsEggyPotCube() || 
			IsBowlingCubeAll() || IsPanCubeAll() || IsBearCubeAll() || IsBallSpotCube() || IsSoapCube() || IsEggCube() || 
			IsBugCube() || IsMushroomCube() || IsFoamCube() || IsFoamCubeFix() 
			|| IsCloudWallCube() || IsPigCube() || IsEnemyCube() || IsPiggyCube() || IsEggyCube()
			|| IsUFOCube() || IsBallCube() || IsDiamondCube()|| Trapped 
			|| _type > GameEngine.GetInstance()._cubeTypeCount) 
		{
		} else { 
			// The integer Random.Range excludes its upper bound, so the result is 1 through
			// _cubeTypeCount. For example, a count of 5 gives a value from 1 to 5.
			int randomType = Random.Range(1, GameEngine.GetInstance()._cubeTypeCount + 1);
			SetCubeType(randomType, false);
			
			// Passes the new type and board coordinates to the engine so its grid matches the
			// cube.
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(GetCOX(), GetCOY(), randomType, this);
		}

		// The second half of the flip turns the background back to 0. Its completion callback does
		// nothing.
		iTween.RotateTo(_cubeBackgroundSprite.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ReinitRotateTweenComplete2", "onCompleteTarget", this.gameObject));
	}

	private void ReinitRotateTweenComplete2() {
	}

	/// <summary>
	/// Unlike DestroyMeExt, this method notifies the engine straight away instead of only marking
	/// the cube as pending.
	/// </summary>
	public void DestroyMeNoDelay() {
		_destroying = true;
		InvokeDestroyEffect(true);
		NotifyDestroyed(false);
	}

	/// <summary>
	/// Sniffing is stopped even on a repeat call. The _pendingDestroy guard then makes sure the
	/// effect plays only once. The frame count restarts at 0 each time a pending destroy begins.
	/// </summary>
	public void DestroyMeExt(int score, int flyIndex) {
		StopSniff();

		if (_pendingDestroy) {
			return;
		}
		_pendingDestroy = true;
		_pendingDestroyFrameCount = 0;
		InvokeDestroyEffect(true);
		Focus = false;
	}

	/// <summary>
	/// Returns at once for cubes that are not power cubes.
	/// </summary>
	public void FruitPowerFlyToRandomFruit() {
		if (!IsPowerCube()) {
			return;
		}
		
		GameObject powerObj;
		CubePowerScript script;

		powerObj = Object.Instantiate(cubePowerPrefab) as GameObject;
		// The object is parented to the cube first so its zero local position is the cube's
		// centre. Assigning the parent again keeps the world position, so the object starts at the
		// cube while belonging to the power panel, and it outlives the cube.
		powerObj.transform.parent = transform;
		powerObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		powerObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		
		powerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
		powerObj.transform.localPosition = new Vector3(powerObj.transform.localPosition.x, powerObj.transform.localPosition.y, 0f);
		script = powerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;

		// Each power flag that is set is cleared and written as a PowerType. If several flags are
		// set, the later check overwrites the earlier one. For example, _powerBomb together with
		// PowerDestroyRow gives PowerType 2, and both flags end up false.
		if (_powerBomb) {
			script.PowerType = 1;
			_powerBomb = false;
		}

		if (_powerBomb5) {
			script.PowerType = 6;
			_powerBomb5 = false;
		}
		
		if (PowerDestroyRow) {
			script.PowerType = 2;
			PowerDestroyRow = false;
		}
		
		if (_powerDestroyColum) {
			script.PowerType = 3;
			_powerDestroyColum = false;
		}
		
		if (_powerDestroyThisType) {
			script.PowerType = 5;
			_powerDestroyThisType = false;
		}
		script.FlyToRandomFruit();
	}

	/// <summary>
	/// Unlike DestroyMeByPower, this method has no IsDestroying or HaveDestroyedByPower guard, so
	/// it runs on every call. It tries the same special kinds in the same order, then chain layers,
	/// then the trapped and plain paths.
	/// </summary>
	public void DestroyMeBySuperPower(bool normalMatchFlag = false) {
		StopSniff();

		if (IsEnemyCube()) {
			DestroyMeEnemy();
			return;
		}

		if (IsPiggyCube()) {
			DestroyMePiggy();
			return;
		}

		if (IsEggyCube()) {
			DestroyMeEggy();
			return;
		}

		if (IsWindmillCube()) {
			return;
		}

		if (IsUFOCube()) {
			DestroyMeUFO();
			return;
		}

		if (IsBallCube()) {
			DestroyMeBall();
			return;
		}

		if (IsBugCube()) {
			DestroyMeBug();
			return;
		}

		if (IsMushroomCube()) {
			DestroyMeMushroom();
			return;
		}

		if (IsFoamCube()) {
			DestroyMeFoam();
			return;
		}

		if (IsFoamCubeFix()) {
			DestroyMeFoamFix();
			return;
		}

		if (IsCloudWallCube()) {
			DestroyMeCloudWall();
			return;
		}

		if (IsPumpkinCube()) {
			DestroyMePumpkin();
			return;
		}

		if (IsHoneyPotCube()) {
			DestroyMeHoneyPot();
			return;
		}

		if (IsCandyBoxCube()) {
			DestroyMeCandyBox();
			return;
		}

		if (IsMusked()) {
			DestroyMeMusk();
			return;
		}
		
		if (IsCandyPotCube()) {
			DestroyMeCandyPot();
			return;
		}

		if (IsHatCube()) {
			DestroyMeHat();
			return;
		}

		if (IsFlowerCube()) {
			DestroyMeFlower();
			return;
		}

		if (IsWasherCube()) {
			DestroyMeWasher();
			return;
		}

		if (IsEggyPotCube()) {
			DestroyMeEggyPot();
			return;
		}

		if (IsBowlingCubeAll()) {
			DestroyMeBowling(normalMatchFlag);
			return;
		}
		
		if (IsPanCubeAll()) {
			DestroyMePan(normalMatchFlag);
			return;
		}
		
		if (IsBearCubeAll()) {
			DestroyMeBear(normalMatchFlag);
			return;
		}

		if (IsBallSpotCube()) {
			DestroyMeBallSpot();
			return;
		}

		if (IsSoapCube()) {
			DestroyMeSoap();
			return;
		}

		if (IsEggCube()) {
			DestroyMeEgg();
			return;
		}

		// A honey chain is removed in a single hit. The cube is marked destroyed, the engine is
		// notified, and a gather bullet is created and added to the engine's in-flight count.
		if (IsChainHoney()) {
			HaveDestroyed = true;

			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			MusicManager.GetInstance().PlaySE(SE.cube_chain_destroy, 100, 4);
			
			GameObject oBullet = Object.Instantiate(GatherBulletPrefab) as GameObject;
			// The bullet is parented two levels up instead of to the cube. Its world position is
			// set afterwards so it starts on the cube.
			oBullet.transform.parent = transform.parent.parent;

			
			oBullet.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
			oBullet.name = "HoneyBullet";
			oBullet.transform.localScale = new Vector3(1f, 1f, 1f);
			GameEngine.GetInstance().FlyingGatherBulletNum++;
			
			UISprite tmpObject = oBullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			tmpObject.spriteName = "CubeHoneyGather";
			
			tmpObject.depth = 50;
			
			// Gather slots 1 to 4 are checked in order and the first slot gathering type 86
			// becomes the target. If no slot matches, this code gives the bullet no target or
			// cubeType.
			if (StageManager.GetInstance().GetGatherType(1) == 86) {
				GatherBullet tmpobj = oBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				tmpobj.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				tmpobj.cubeType = 86;
			} else if (StageManager.GetInstance().GetGatherType(2) == 86) {
				GatherBullet tmpobj = oBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				tmpobj.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				tmpobj.cubeType = 86;
			} else if (StageManager.GetInstance().GetGatherType(3) == 86) {
				GatherBullet tmpobj = oBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				tmpobj.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				tmpobj.cubeType = 86;
			} else if (StageManager.GetInstance().GetGatherType(4) == 86) {
				GatherBullet tmpobj = oBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				tmpobj.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				tmpobj.cubeType = 86;
			}
			
			// The row and column match flags are cleared here after the chain is removed.
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}

		// A cloud layer is removed one level per hit. Only the last level (Cloud1) removes the
		// chain and notifies the engine. For example, a Cloud3 cube needs three hits: Cloud3
		// becomes Cloud2, then Cloud1, then the chain is gone.
		if (IsChainCloud1()) {
			HaveDestroyed = true;

			DisableChain();
			SetSelectedType(0);
			Selected = false;

			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			MusicManager.GetInstance().PlaySE(SE.cube_chain_destroy, 100, 4);
			
			GameObject cloudDestroyObj = Object.Instantiate(cloudDestroyPrefab) as GameObject;
			cloudDestroyObj.transform.parent = this.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0f, 0f, -30f);
			cloudDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
		  	return;
		}

		// Stepping down a level neither marks the cube destroyed nor notifies the engine; it only
		// changes the layer and plays the effect.
		if (IsChainCloud2()) {
			EnableChainCloud1();
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(SE.cube_chain_destroy, 100, 4);
			GameObject cloudDestroyObj = Object.Instantiate(cloudDestroyPrefab) as GameObject;
			cloudDestroyObj.transform.parent = this.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0f, 0f, -30f);
			cloudDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
			return;
		}

		if (IsChainCloud3()) {
			EnableChainCloud2();
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(SE.cube_chain_destroy, 100, 4);
			GameObject cloudDestroyObj = Object.Instantiate(cloudDestroyPrefab) as GameObject;
			cloudDestroyObj.transform.parent = this.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0f, 0f, -30f);
			cloudDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
			return;
		}

		// Chain1 removes the chain completely and notifies the engine. Chain2 through Chain5 each
		// drop one level, so a Chain5 cube takes five hits.
		if (IsChain1()) {
			HaveDestroyed = true;

			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			MusicManager.GetInstance().PlaySE(SE.cube_chain, 100, 4);
			
			GameObject chainDestroyObj = Object.Instantiate(chainDestroyPrefab) as GameObject;
			chainDestroyObj.transform.parent = this.transform;
			chainDestroyObj.transform.localPosition = new Vector3(0f, 0f, -30f);
			chainDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			// The effect takes the cube's position first and is then moved to the cube's parent,
			// which keeps its world position. This lets it finish even if the cube changes.
			chainDestroyObj.transform.parent = transform.parent;
			// Any attached power object is handed to the power panel and sent flying. The field is
			// then nulled so it cannot be released a second time.
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript script = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				script.FlyToRandomFruit();
				_cubePowerObj = null;
			}

			MatchRowFlag = false;
			MatchColumFlag = false;
		  	return;
		}

		if (IsChain2()) {
			EnableChain1();
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(SE.cube_chain, 100, 4);
			GameObject chainDestroyObj = Object.Instantiate(chainDestroyPrefab) as GameObject;
			chainDestroyObj.transform.parent = this.transform;
			chainDestroyObj.transform.localPosition = new Vector3(0f, 0f, -30f);
			chainDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
			chainDestroyObj.transform.parent = transform.parent;
				if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript script = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				script.FlyToRandomFruit();
				_cubePowerObj = null;
			}
			return;
		}

		if (IsChain3()) {
			EnableChain2();
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(SE.cube_chain, 100, 4);
			GameObject chainDestroyObj = Object.Instantiate(chainDestroyPrefab) as GameObject;
			chainDestroyObj.transform.parent = this.transform;
			chainDestroyObj.transform.localPosition = new Vector3(0f, 0f, -30f);
			chainDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
			chainDestroyObj.transform.parent = transform.parent;
				if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript script = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				script.FlyToRandomFruit();
				_cubePowerObj = null;
			}
			return;
		}
		
		if (IsChain4()) {
			EnableChain3();
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(SE.cube_chain, 100, 4);
			GameObject chainDestroyObj = Object.Instantiate(chainDestroyPrefab) as GameObject;
			chainDestroyObj.transform.parent = this.transform;
			chainDestroyObj.transform.localPosition = new Vector3(0f, 0f, -30f);
			chainDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
			chainDestroyObj.transform.parent = transform.parent;
				if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript script = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				script.FlyToRandomFruit();
				_cubePowerObj = null;
			}
			return;
		}
		
		if (IsChain5()) {
			EnableChain4();
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(SE.cube_chain, 100, 4);
			GameObject chainDestroyObj = Object.Instantiate(chainDestroyPrefab) as GameObject;
			chainDestroyObj.transform.parent = this.transform;
			chainDestroyObj.transform.localPosition = new Vector3(0f, 0f, -30f);
			chainDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
			chainDestroyObj.transform.parent = transform.parent;
				if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript script = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				script.FlyToRandomFruit();
				_cubePowerObj = null;
			}
			return;
		}

		// A trapped cube is released only if it is currently selected. Either way it gains 6 trap
		// credit, whereas the trapped fall-through in DestroyMeByPower adds 5.
		if (Trapped) {
			if (Selected) {
				SetSelectedType(0);
				_selected = false;

				// Re-applies the cube's current type after the selection state is cleared, then
				// reports the trapped cube with its current and previous coordinates.
				SetCubeType(_type, false);
				GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY);

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
					CubePowerScript script = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
					script.FlyToRandomFruit();
					_cubePowerObj = null;
				}
			}
			
			TrappedCredit += 6;
		} else {
			// A plain cube starts its delayed destroy only once. It is marked selected, shown in
			// its selected look, its frame count is reset, and then the jump and the power effect
			// are triggered.
			if (_pendingDestroy) {
				return;
			}

			_delayFrames = 0;
			_selected = true;
			SetCubeTypeSelected(_type);
			_pendingDestroy = true;
			lastPosition = transform.localPosition;
			_pendingDestroyFrameCount = 0;
			SniffDestroyJump();
			InvokePower();
		}
	}

	/// <summary>
	/// Clears the power flag first, which through its setter also zeroes DestroyedTimesThisRound.
	/// This lets a later DestroyMeByPower act on the cube again.
	/// </summary>
	public void DestroyMeNormal(int delayFrames = 0) {
		if (HaveDestroyedByPower) {
			HaveDestroyedByPower = false;
		}

		DestroyMe(delayFrames, true);
	}

	/// <summary>
	/// The effect goes on the cube's parent at the cube's local position, 30 units nearer in z. It
	/// therefore stays in place while the bomb cube changes type.
	/// </summary>
	private void PlayBombEffect() {
		GameObject bombEffectObj = Object.Instantiate(bombEffectPrefab) as GameObject;
		bombEffectObj.transform.parent = transform.parent;
		bombEffectObj.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 30f);
		bombEffectObj.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	private void PlayMuskDestroyEffect() {
		GameObject muskDestroyObj = Object.Instantiate(muskDestroyPrefab) as GameObject;
		muskDestroyObj.transform.parent = transform;
		muskDestroyObj.transform.localPosition = new Vector3(0f, 0f, -10f);
		muskDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Does nothing for cubes that are not bombs. When checkChain is true and CheckChainDestroy
	/// returns true, the bomb is left unchanged. Otherwise each bomb type plays the blast, reports
	/// it, removes its label and turns into a new cube.
	/// </summary>
	public void DestroyMeBomb(bool checkChain = true) {
		if (!IsBombCube()) {
			return;
		}

		if (checkChain && CheckChainDestroy()) {
			return;
		}

		switch (_type) {
		case 111:
			PlayBombEffect();
			GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
			DisableBomb();
			// Type 111 becomes type 27 and the type change is reported.
			SetCubeType(27, false);
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
			break;
		case 136:
			PlayBombEffect();
			GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
			DisableBomb();
			// Type 136 also becomes 27, but with a chain layer enabled by the inner switch before
			// the change is reported.
			SetCubeType(27, false);
				
			switch (Random.Range(1, 2)) {
			case 1:
				EnableChain1();
				break;
			case 2:
				EnableChain2();
				break;
			case 3:
				EnableChain3();
				break;
			case 4:
				EnableChain4();
				break;
			case 5:
				EnableChain5();
				break;
			}
				
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
			break;
		case 161:
			PlayBombEffect();
			GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
			DisableBomb();
			// Type 161 becomes 27 with a cloud layer enabled by the inner switch.
			SetCubeType(27, false);
				
			switch (Random.Range(1, 2)) {
			case 1:
				EnableChainCloud1();
				break;
			case 2:
				EnableChainCloud2();
				break;
			case 3:
				EnableChainCloud3();
				break;
			}
				
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
			break;
		case 186:
			PlayBombEffect();
			GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
			// Type 186 does not become 27. It takes one of types 8 to 12 with OutputNum 1 and is
			// reported through NotifyCubeChangeToMushroom instead of a plain type change.
			DisableBomb();
			
			switch (Random.Range(1, 2)) {
			case 1:
				SetCubeType(8, false);
				OutputNum = 1;
				break;
			case 2:
				SetCubeType(9, false);
				OutputNum = 1;
				break;
			case 3:
				SetCubeType(10, false);
				OutputNum = 1;
				break;
			case 4:
				SetCubeType(11, false);
				OutputNum = 1;
				break;
			case 5:
				SetCubeType(12, false);
				OutputNum = 1;
				break;
			}
			GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo, _yCo, this.gameObject);	
			break;
		}
	}

	/// <summary>
	/// Each hit lowers the mushroom by one level. Level 5 becomes type 11, 4 becomes 10, 3 becomes
	/// 9 and 2 becomes 8. The checks run from the highest level down, so only one step happens per
	/// call.
	/// </summary>
	public void DestroyMeMushroom() {
		if (!IsMushroomCube()) {
			return;
		}
		
		if (CheckChainDestroy()) {
			return;
		}

		GameEngine.GetInstance().PlayMushroomDowngradeEffect1(transform.position);
		MusicManager.GetInstance().PlaySE(SE.cube_chain, 100, 4);
		if (IsMushroom5()) {
			SetCubeType(11, false);
		} else if (IsMushroom4()) {
			SetCubeType(10, false);
		} else if (IsMushroom3()) {
			SetCubeType(9, false);
		} else if (IsMushroom2()) {
			SetCubeType(8, false);
		} else if (IsMushroom1()) {
			// At the last level the engine is told about the removal, with current and previous
			// coordinates, before the object is destroyed. Unity defers Destroy to the end of the
			// frame, so the banner update below still runs.
			GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			Object.Destroy(this.gameObject);
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	/// <summary>
	/// Foam levels 2 to 6 drop one level per hit. At level 1 the foam is removed and either spawns
	/// a gather bullet (on gather-foam stages) or plays a destroy effect.
	/// </summary>
	public void DestroyMeFoam() {
		if (!IsFoamCube()) {
			return;
		}
		
		if (CheckChainDestroy()) {
			return;
		}

		MusicManager.GetInstance().PlaySE(SE.cube_chain_destroy, 100, 4);

		if (IsFoamCubeLevel6() || IsFoamCubeLevel5() || IsFoamCubeLevel4() || IsFoamCubeLevel3() || IsFoamCubeLevel2()) {
			// This depends on each lower foam level having a type value one less than the level
			// above it. For example, a level-4 foam of type t becomes type t-1.
			SetCubeType(_type - 1, false);
			GameEngine.GetInstance().PlayFoamDowngradeEffect(transform.position);
		} else if (IsFoamCubeLevel1()) {
			GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			Object.Destroy(this.gameObject);
			
			// These checks still read the cube's state after Destroy because Unity removes the
			// object only at the end of the frame. The variants pass indices 1 to 6, and a normal
			// foam passes 0.
			if (IsFoamCube1()) {
				if (StageManager.GetInstance().IsGatherFoam())
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 1);
				else
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 1);
			} else if (IsFoamCube2()) {
				if (StageManager.GetInstance().IsGatherFoam())
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 2);
				else
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 2);
			} else if (IsFoamCube3()) {
				if (StageManager.GetInstance().IsGatherFoam())
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 3);
				else
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 3);
			} else if (IsFoamCube4()) {
				if (StageManager.GetInstance().IsGatherFoam())
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 4);
				else
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 4);
			} else if (IsFoamCube5()) {
				if (StageManager.GetInstance().IsGatherFoam())
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 5);
				else
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 5);
			} else if (IsFoamCube6()) {
				if (StageManager.GetInstance().IsGatherFoam())
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 6);
				else
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 6);
			} else if (IsFoamCubeNormal()) {
				if (StageManager.GetInstance().IsGatherFoam())
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 0);
				else
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 0);
			}
		}
	}
}
