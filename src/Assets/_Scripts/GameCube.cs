/*
 * Drives the per-call squash, stretch and wobble animations chosen by _sniff, turns touch press
 * and release on a cube into booster use or press, drag and click reports to the GameEngine
 * singleton, and tears the cube down on destruction. CheckSniff advances one animation step per
 * call and reads transform baselines (_sniffOriScale, _sniffOriPosition, _sniffOriRotate) that
 * must already hold the cube's rest pose. StopSniff restores those baselines when _backupedPos is
 * set. OnPress records the touch start that GetDragDirection and CheckDirection compare against.
 * NotifyDestroyed and DiamondGather report to the engine, send any attached power object flying,
 * and then destroy the GameObject.
 */
using System;
using UnityEngine;

public partial class GameCube : MonoBehaviour 
{	
	/// <summary>
	/// Each mode moves an amount toward a threshold, flips a direction flag there, and uses a
	/// ScaleTimes phase counter to chain bounces. The mode then writes scale and position. The
	/// early return keeps this from fighting the fall, destroy or move animations.
	/// </summary>
	private void CheckSniff()
	{
		if(_pendingFall || _pendingDestroy || _moving){
			return;
		}
		
		if(_sniff > 0){
			
			switch(_sniff){
				// Mode 8 grows at 3 per second up to 1.3, then shrinks. Only phase 1 moves the
				// amount; in phases 2 and 3 the same scale is reapplied. At 60 fps one step is
				// 0.05, so going from 1.0 to 1.3 takes about six calls.
				case 8:
					if(sniffOutputIncreaseDirection){
						switch(sniffOutputIncreaseScaleTimes) {
							case 1:
								sniffOutputIncreaseAmt += 3f * Time.deltaTime;
								if(sniffOutputIncreaseAmt >= 1.3f){
									sniffOutputIncreaseDirection = false;
								}
								break;
							case 2:
								break;
							case 3:
								break;
						}
					}else{
						switch(sniffOutputIncreaseScaleTimes) {
							case 1:
								sniffOutputIncreaseAmt -= 3f * Time.deltaTime;
								if(sniffOutputIncreaseAmt <= 1f){
									// The animation ends here by clearing _sniff and resetting
									// scale directly rather than through StopSniff, so position
									// and rotation are not restored.
									_sniff = 0;
									transform.localScale = new Vector3(1f,1f,1f);
									return;
								}
								break;
							case 2:
								break;
							case 3:
								break;
						}
					}
					// Uses a base scale of 1 instead of _sniffOriScale, and only x and y are
					// scaled.
					transform.localScale = new Vector3(1f * sniffOutputIncreaseAmt,1f * sniffOutputIncreaseAmt,1f);
				break;
				// Mode 7 widens at 1.16 per second to 1.2, then narrows. At 1.1 it clears _sniff
				// and returns before writing, so the cube keeps the last scale and position it was
				// given.
				case 7:
					if(sniffDestroyScaleDirection){
						switch(sniffDestroyScaleTimes) {
							case 1:
								sniffDestroyScaleAmt += 1.16f * Time.deltaTime;
								if(sniffDestroyScaleAmt >= 1.2f){
									sniffDestroyScaleDirection = false;
								}
								break;
							case 2:
								break;
							case 3:
								break;
						}
					}else{
						switch(sniffDestroyScaleTimes) {
							case 1:
								sniffDestroyScaleAmt -= 1.16f * Time.deltaTime;
								if(sniffDestroyScaleAmt <= 1.1f){
									_sniff = 0;
									return;
								}
								break;
							case 2:
								break;
							case 3:
								break;
						}
					}
					// Width is multiplied by the amount and height by (2 - amount): 1.2 gives 1.2
					// wide and 0.8 tall. The y offset tileHeight*(1 - amount) is -0.2 tileHeight
					// at 1.2.
					transform.localScale = new Vector3(_sniffOriScale.x * sniffDestroyScaleAmt,_sniffOriScale.y * (2f - sniffDestroyScaleAmt),_sniffOriScale.z);
					float deltaHDestroy = GameEngine.GetInstance().tileHeight * (1f - sniffDestroyScaleAmt);
					transform.localPosition = new Vector3(_sniffOriPosition.x,_sniffOriPosition.y + deltaHDestroy ,_sniffOriPosition.z);
				break;
				// Mode 1 runs in phases. Phase 1 rises to 1.16 and falls to 0.92, then switches to
				// phase 2 rising. Phase 2 rising ends the animation once it reaches
				// SPLIT_SCALE_STEP.
				case 1:
					if(sniffFallJumpDirection){
						switch(sniffFallJumpScaleTimes) {
							case 1:
								sniffFallJumpWScaleAmt += 3f * Time.deltaTime;
								if(sniffFallJumpWScaleAmt >= 1.16f){
									sniffFallJumpDirection = false;
								}
								break;
							case 2:
								sniffFallJumpWScaleAmt += 3f * Time.deltaTime;
								if(sniffFallJumpWScaleAmt >= SPLIT_SCALE_STEP){
									sniffFallJumpDirection = false;
									sniffFallJumpScaleTimes = 3;
									// StopSniff restores the saved transform. The return skips the
									// scale and position writes at the end of this case, which
									// would otherwise overwrite that restore.
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}else{
						switch(sniffFallJumpScaleTimes) {
							case 1:
								sniffFallJumpWScaleAmt -= 3f * Time.deltaTime;
								if(sniffFallJumpWScaleAmt <= 0.92f){
									sniffFallJumpScaleTimes = 2;
									sniffFallJumpDirection = true;
								}
								break;
							case 2:
								sniffFallJumpWScaleAmt -= 3f * Time.deltaTime;
								if(sniffFallJumpWScaleAmt <= 1f){
									sniffFallJumpScaleTimes = 3;
									sniffFallJumpDirection = true;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}
					// Same squash rule as mode 7, applied to the saved scale: amount 0.92 gives
					// 0.92 wide, 1.08 tall and +0.08 tileHeight.
					transform.localScale = new Vector3(_sniffOriScale.x * sniffFallJumpWScaleAmt,_sniffOriScale.y * (2f - sniffFallJumpWScaleAmt),_sniffOriScale.z);
					float deltaH = GameEngine.GetInstance().tileHeight * (1f - sniffFallJumpWScaleAmt);
					transform.localPosition = new Vector3(_sniffOriPosition.x,_sniffOriPosition.y + deltaH ,_sniffOriPosition.z);
				break;
				// In mode 2 a true direction means shrinking, the reverse of modes 1, 7 and 8. The
				// amount moves at 1 per second: down to 0.92, up to 1.05, then in phase 2 down to
				// 0.97 and up to 1, where it stops.
				case 2:
					if(sniffSelectJumpDirection){
						switch(sniffSelectJumpScaleTimes) {
							case 1:
								sniffSelectJumpWScaleAmt -= 1f * Time.deltaTime;
								if(sniffSelectJumpWScaleAmt <= 0.92f){
									sniffSelectJumpDirection = false;
									sniffSelectJumpScaleTimes = 1;
								}
								break;
							case 2:
								sniffSelectJumpWScaleAmt -= 1f * Time.deltaTime;
								if(sniffSelectJumpWScaleAmt <= 0.97f){
									sniffSelectJumpDirection = false;
									sniffSelectJumpScaleTimes = 2;
								}
								break;
							case 3:
								break;
						}
					}else{
						switch(sniffSelectJumpScaleTimes) {
							case 1:
								sniffSelectJumpWScaleAmt += 1f * Time.deltaTime;
								if(sniffSelectJumpWScaleAmt >= 1.05f){
									sniffSelectJumpScaleTimes = 2;
									sniffSelectJumpDirection = true;
								}
								break;
							case 2:
								sniffSelectJumpWScaleAmt += 1f * Time.deltaTime;
								if(sniffSelectJumpWScaleAmt >= 1f){
									sniffSelectJumpScaleTimes = 2;
									sniffSelectJumpDirection = true;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}
					transform.localScale = new Vector3(_sniffOriScale.x * sniffSelectJumpWScaleAmt,_sniffOriScale.y * (2f - sniffSelectJumpWScaleAmt),_sniffOriScale.z);
					float deltaH2 = GameEngine.GetInstance().tileHeight * (1f - sniffSelectJumpWScaleAmt);
					transform.localPosition = new Vector3(_sniffOriPosition.x,_sniffOriPosition.y + deltaH2 ,_sniffOriPosition.z);
				break;
				// Mode 3 moves a fixed sniffStageJumpScaleStep per call, not per second, so its
				// speed follows the call rate. The path is down to 0.84, up to 1.09, then in phase
				// 2 down to 0.95 and up to 1, where it stops.
				case 3:
					if(sniffStageJumpDirection){
						switch(sniffStageJumpScaleTimes) {
							case 1:
								sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
								if(sniffStageJumpWScaleAmt <= 0.84f){
									sniffStageJumpDirection = false;
								}
								break;
							case 2:
								sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
								if(sniffStageJumpWScaleAmt <= 0.95f){
									sniffStageJumpDirection = false;
								}
								break;
							case 3:
								break;
						}
					}else{
						switch(sniffStageJumpScaleTimes) {
							case 1:
								sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
								if(sniffStageJumpWScaleAmt >= 1.09f){
									sniffStageJumpScaleTimes = 2;
									sniffStageJumpDirection = true;
								}
								break;
							case 2:
								sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
								if(sniffStageJumpWScaleAmt >= 1f){
									sniffStageJumpScaleTimes = 3;
									sniffStageJumpDirection = true;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}
					// Halves the deviation from 1 for scale only: 0.84 becomes 0.92 and 1.09
					// becomes 1.045. The position offset below still uses the full amount.
					float wRatio = sniffStageJumpWScaleAmt - (sniffStageJumpWScaleAmt - 1f) / 2f;
					transform.localScale = new Vector3(_sniffOriScale.x * wRatio,_sniffOriScale.y * (2f - wRatio),_sniffOriScale.z);
					float deltaH3 = GameEngine.GetInstance().tileHeight * (1f - sniffStageJumpWScaleAmt);
					transform.localPosition = new Vector3(_sniffOriPosition.x,_sniffOriPosition.y + deltaH3 ,_sniffOriPosition.z);
				break;
				// Mode 4 mixes fixed 0.04 steps with one time-based step in the phase 2 rise. The
				// path is up to 1.14, down to 0.93, up to 1.04, then down to 1, where it stops.
				case 4:
					if(sniffDragSwipeDirection){
						switch(sniffDragSwipeScaleTimes) {
							case 1:
								sniffDragSwipeWScaleAmt += 0.04f;
								if(sniffDragSwipeWScaleAmt >= 1.14f){
									sniffDragSwipeDirection = false;
								}
								break;
							case 2:
								sniffDragSwipeWScaleAmt += 3f * Time.deltaTime;
								if(sniffDragSwipeWScaleAmt >= 1.04f){
									sniffDragSwipeDirection = false;
								}
								break;
							case 3:
								break;
						}
						// Rotate adds 2 degrees about local z on every call. The turn builds up
						// and reverses sign on the way back, and sniffDragSwipMagicFlag mirrors
						// it. StopSniff puts back _sniffOriRotate only when a backup exists.
						transform.Rotate(new Vector3(0,0,1), (sniffDragSwipMagicFlag ? 2 : -2));
					}else{
						switch(sniffDragSwipeScaleTimes) {
							case 1:
								sniffDragSwipeWScaleAmt -= 0.04f;
								if(sniffDragSwipeWScaleAmt <= 0.93f){
									sniffDragSwipeScaleTimes = 2;
									sniffDragSwipeDirection = true;
								}
								break;
							case 2:
								sniffDragSwipeWScaleAmt -= 0.04f;
								if(sniffDragSwipeWScaleAmt <= 1f){
									sniffDragSwipeScaleTimes = 3;
									sniffDragSwipeDirection = true;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
						transform.Rotate(new Vector3(0,0,1), (sniffDragSwipMagicFlag ? -2 : 2));
					}
					transform.localScale = new Vector3(_sniffOriScale.x * sniffDragSwipeWScaleAmt,_sniffOriScale.y * (2f - sniffDragSwipeWScaleAmt),_sniffOriScale.z);
					float deltaH4 = GameEngine.GetInstance().tileHeight * (1f - sniffDragSwipeWScaleAmt);
					transform.localPosition = new Vector3(_sniffOriPosition.x,_sniffOriPosition.y + deltaH4 ,_sniffOriPosition.z);
				break;
				// Mode 5 has no step, so _sniff stays at 5 until StopSniff clears it.
				case 5:
					break;
				// Mode 6 sways _sniffHorAmt by POWER_TIPS_SHOW_ALPHA_MIN per call. The flag flips
				// only after the amount passes ±_sniffHorAmtMax, so it can overshoot the limit by
				// one step.
				case 6:
					if(_sniffFlag){
						_sniffHorAmt += POWER_TIPS_SHOW_ALPHA_MIN;
						if(_sniffHorAmt > _sniffHorAmtMax){
							_sniffFlag = !_sniffFlag; 
						}
					}else{
						_sniffHorAmt -= POWER_TIPS_SHOW_ALPHA_MIN;
						if(_sniffHorAmt < -_sniffHorAmtMax){
							_sniffFlag = !_sniffFlag; 
						}
					}
					// Adds the amount straight to the saved quaternion's raw z component instead
					// of composing a rotation.
					transform.localRotation = new Quaternion(_sniffOriRotate.x,_sniffOriRotate.y,_sniffOriRotate.z + _sniffHorAmt, _sniffOriRotate.w);
					// Random.Range with int bounds excludes 4, so near rest (within ±0.05) each
					// call has a 1-in-4 chance to stop. The sway therefore ends at a random pass
					// through the centre.
					if(_sniffHorAmt < 0.05f && _sniffHorAmt > -0.05f && UnityEngine.Random.Range(0,4) == 1){
						StopSniff();
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// For mode 8 only the scale is reset and _sniff stays 8, so CheckSniff keeps running it. For
	/// other modes, _sniff is cleared even without a backup. With a backup, position and rotation
	/// are restored and scale is forced to (1,1,1), replacing the saved scale assigned just before.
	/// </summary>
	public void StopSniff()
	{
		if(_sniff > 0){
			if(_sniff == 8){
				transform.localScale = new Vector3(1f,1f,1f);
			}else{
				if(_backupedPos){
					transform.localPosition = _sniffOriPosition;
					transform.localScale = _sniffOriScale;
					transform.localRotation = _sniffOriRotate;
					transform.localScale = new Vector3(1f,1f,1f);
				}
				_sniff = 0;
			}
		}
	}
	
	/// <summary>
	/// Compares the first current touch with the start recorded in OnPress, using the same codes as
	/// CheckDirection. Returns 0 when nothing is touching.
	/// </summary>
	public int GetDragDirection()
	{
		int direction = 0;
		if(Input.touchCount > 0){
			direction = CheckDirection(_touchStartPosition, Input.GetTouch(0).position);
		}
		return direction;
	}
	
	/// <summary>
	/// Logs which GameEngine busy states are active around this cube. Apart from logging, its only
	/// call with effects is TestHaveDestroyingCubes. The "Splashing" line is printed when power is
	/// flying but Splashing is false.
	/// </summary>
	private void TestFlags()
	{
		Debug.Log(" TestFlags [" + _xCo + "," + _yCo + "] Enter==================this._moving=" + _moving);
		Debug.Log(" TestFlags  pendingdestroy" + _pendingDestroy);
		
		if(GameEngine.GetInstance().HavePropsFlying()){
			Debug.Log(" TestFlags  HavePropsFlying");
		}
		
		if(GameEngine.GetInstance().HaveDestroyingCubes()){
			GameEngine.GetInstance().TestHaveDestroyingCubes();
			Debug.Log(" TestFlags  HaveDestroyingCubes");
		}
		
		if(GameEngine.GetInstance().HavePowerFlying()){
			if(!GameEngine.GetInstance().Splashing){
				Debug.Log(" TestFlags  Splashing");
			}
		}
		
		if(GameEngine.GetInstance().HavePowerFlying()){
			Debug.Log(" TestFlags  HavePowerFlying");
		}
		if(GameEngine.GetInstance().HaveEggFlying()){
			Debug.Log(" TestFlags  HaveEggFlying");
		}
		if(GameEngine.GetInstance().PowerAnimingFlag){
			Debug.Log(" TestFlags  PowerAnimingFlag");
		}
		

		if(GameEngine.GetInstance().HaveBeansFlying()){
			Debug.Log(" TestFlags  HaveBeansFlying");
		}
		if(GameEngine.GetInstance().SplashingCubes){
			Debug.Log(" TestFlags  SplashingCubes");
		}
		if(GameEngine.GetInstance().IsGamePause()){
			Debug.Log(" TestFlags  IsGamePause");
		}
		
		if(GameEngine.GetInstance().DestroyingCubes){
			Debug.Log(" TestFlags  DestroyingCubes");
		}
			
		if(GameEngine.GetInstance().HaveMuskMoving()){
			Debug.Log(" TestFlags  HaveMuskMoving");
		}

		
		if(GameEngine.GetInstance().IsViewWindowMoving()){
			Debug.Log(" TestFlags  IsViewWindowMoving");
		}
		
		
		
		Debug.Log( " TestFlags  Leave==================");
		
	}
	
	
	/// <summary>
	/// The guards run in order, and the first busy state found blocks both press and release. Of
	/// the four boosters, the first one pressed wins, and each acts only on release (press false).
	/// </summary>
	void OnPress (bool press)
	{
		if(GameEngine.GetInstance().DestroyingCubes){
			GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   DestroyingCubes");
			return;
		}
		
		if(GameEngine.GetInstance().HaveMuskMoving()){
			return;
		}

		
		if(GameEngine.GetInstance().IsViewWindowMoving()){
			return;
		}
		
		if(StageManager.GetInstance().CheckVictory()){
			return;
		}
		
		if(_moving){
			GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   this._moving");
			return;
		}
		
		if(_covered){
			GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   _covered");
			return;
		}
		
		// When IsNonBoosterCanUse is true, each booster branch is skipped and the input falls
		// through to normal cube handling.
		if(GameBottomBannerView.GetInstance().Boost1Pressed && !IsNonBoosterCanUse()) {
			
			if(!press){
				// Booster 1 spawns a bullet at this cube's local position that targets this cube,
				// then clears the banner's booster state and records one use of booster 1.
				GameObject bulletObj = (UnityEngine.GameObject) Instantiate(boost2BulletPrefab);
				bulletObj.transform.parent = transform.parent;
				bulletObj.transform.localPosition = transform.localPosition;
				
				Boost2BulletScript boost2Bullet = bulletObj.GetComponent (typeof(Boost2BulletScript)) as Boost2BulletScript;
				boost2Bullet.TargetCube = this;
				
				GameBottomBannerView.GetInstance().ResetAllBoosters();
				GameBottomBannerView.GetInstance().UseBoost(1);
				GameEngine.GetInstance().HideGameBackgroundParticle();
			}
		}else if(GameBottomBannerView.GetInstance().Boost2Pressed && !IsNonBoosterCanUse()) {
			if(!press){
				// Boosters 2 and 4 pass 0 as the last argument. Booster 3 passes this cube's
				// _type.
				GameEngine.GetInstance().InvokeMagicBoosterAt(2, _xCo,_yCo, 0);
			}
		}else if(GameBottomBannerView.GetInstance().Boost3Pressed && !IsNonBoosterCanUse()) {
			if(!press){
				GameEngine.GetInstance().InvokeMagicBoosterAt(3, _xCo,_yCo, _type);
			}
		}else if(GameBottomBannerView.GetInstance().Boost4Pressed && !IsNonBoosterCanUse()) {
			if(!press){
				GameEngine.GetInstance().InvokeMagicBoosterAt(4, _xCo,_yCo, 0);
			}
		}else{
		
			// Chained and musked checks apply only to ordinary taps, so boosters can still target
			// such cubes.
			if(IsChained()){
				GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   IsChained");
				return;
			}
			
			if(IsMusked()){
				
				GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   IsChained");
				return;
			}
			
			
			
			// The press stores the first touch position for the later drag check and tells the
			// engine which cube was pressed.
			if(press) {
				_press = true;
				_touchStartPosition = Input.GetTouch(0).position;
				GameEngine.GetInstance().NotifyCubePress(_xCo,_yCo, this, _touchStartPosition);
	
			}else {
				// A release counts only if this cube saw the press. Release and drag reports are
				// skipped once destruction is pending, but a tap with direction 0 still reports a
				// click. _press is cleared on every release that gets past the guards.
				if(_press){
					int dragDirection = CheckDirection(_touchStartPosition, Input.GetTouch(0).position);
					
					if(!_pendingDestroy){
						GameEngine.GetInstance().NotifyCubeRelease(_xCo,_yCo);
						GameEngine.GetInstance().NotifyCubeDragged(_xCo,_yCo, dragDirection, this.gameObject);
					}
					
					if(dragDirection <= 0){
						GameEngine.GetInstance().NotifyClickCube(_xCo,_yCo, this.gameObject);
					}
	
				}
				_press = false;
			}
		}
		
	}
	
	/// <summary>
	/// Moves shorter than 16 give 0. Otherwise the larger axis wins: right 4, left 3, up 1, down 2,
	/// and a tie between |x| and |y| counts as vertical. Example: a delta of (20,-30) has length
	/// about 36, and y dominates and is negative, so the result is 2.
	/// </summary>
	int CheckDirection(Vector3 start, Vector3 end)
	{
		float minDistance = 16;
		Vector3 delta = end - start;
		int direction = 0;
		
		if(delta.magnitude < minDistance){
			return 0;
		}
		
		if(Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) {
			if(delta.x > 0)
				direction = 4;
			else
				direction = 3;
		}else {
			if(delta.y > 0)
				direction = 1;
			else
				direction = 2;
		}
 
		return direction;
	}
	
	private void DestroyByChui()
	{
	}
	
	/// <summary>
	/// With needCheckOverlap, this returns false without doing anything if a destroy already set
	/// the engine's per-frame flag. Otherwise it claims the flag and returns true. _type is copied
	/// first for the reports and trapped-target lookup below.
	/// </summary>
	private bool NotifyDestroyed(bool needCheckOverlap = false)
	{
		int type = _type;
		
		if(needCheckOverlap && GameEngine.GetInstance().DestroyCubeCurrentFrameFlag){
			return false;
		}
		
		GameEngine.GetInstance().DestroyCubeCurrentFrameFlag = true;
		
		InvokeDestroyEffect();
		
		// Types 24, 27, 65, 745 and 747, or power destruction, choose type-specific engine
		// reports. Only an ordinary cube not destroyed by power passes true as the last
		// NotifyCubeDestroyed argument.
		if(type == 24 || HaveDestroyedByPower || type == 747 || type == 745 || 
			type == 27 || type == 65){
			if(type == 27){//invoke bonus for bug
				GameEngine.GetInstance().BugDestroyed = true;
				GameEngine.GetInstance().NotifyBugDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}else if(type == 65){
				// A type 65 cube also adds one to the stage's PigNum before the enemy report.
				StageManager.GetInstance().PigNum++;
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}else if(type == 24){
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}else if(type == 747){
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}else if(type == 745){
				GameEngine.GetInstance().NotifyBallDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}else if(Selected || HaveDestroyedByPower){
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			}else{
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			}
		}else{
			if(HaveDestroyedByPower){
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			}else{
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, true);
			}
		}
		
		//power1 fly!
		if(_cubePowerObj != null){
			// Reparents the power object to the engine's power panel, so it survives this cube's
			// destruction, and flattens its z to 0 before it flies.
			_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
			CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
			cps.FlyToRandomFruit();
		}
		
		// Unity delays destruction until after the current update loop, so the transform is still
		// readable when the trapped-target bullet is placed below.
		Destroy(this.gameObject);
		
		
		// The trapped target is looked up with the copied type. When one exists, a bullet is
		// spawned at this cube's spot and sent to it.
		GameObject ftarget = GameEngine.GetInstance().GetRandomTrappedTarget(type);
		if(ftarget != null){
			GameObject bulletObj = (UnityEngine.GameObject) Instantiate(fruitTrappedBulletPrefab);
			bulletObj.transform.parent = this.transform.parent;
			bulletObj.transform.localScale = new Vector3(1f,1f,1f);
			bulletObj.transform.localPosition = this.transform.localPosition;
			
			FruitTrappedBulletScript ftb = bulletObj.GetComponent (typeof(FruitTrappedBulletScript)) as FruitTrappedBulletScript;
			ftb.FlyToFruit(ftarget);
		}
		
		return true;
	}
	
	/// <summary>
	/// Arms the pending gather and resets its frame counter to 0. No effect happens here.
	/// </summary>
	public void PendingDiamondGather()
	{
		_pendingDiamondGather = true;
		_pendingDiamondFrameIndex = 0;
	}
	
	/// <summary>
	/// Works only for type 64 and logs any other type. It lowers the engine's diamond count, spawns
	/// a gather bullet under the grandparent 0.1 nearer on z, and counts it as flying.
	/// </summary>
	public void DiamondGather()
	{
		if(_type != 64){
			Debug.Log("GameCube  DiamondGather   type is not 100: type=" + _type);
			return;
		}
		
		
		GameEngine.GetInstance().CurrentDiamondNum--;
		
	    GameObject gatherBulletObj = (GameObject)Instantiate(GatherBulletPrefab);
		gatherBulletObj.transform.parent = this.transform.parent.parent;
		gatherBulletObj.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		gatherBulletObj.transform.localScale = new Vector3(1f,1f,1f);
		GameEngine.GetInstance().FlyingGatherBulletNum++;
		
		UISprite gatherBulletSprite = gatherBulletObj.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		// The sprite name comes from _cubeDiamondIndex. The bullet targets the first of the four
		// top-banner gather slots whose stage gather type is 64; if none matches, no target or
		// cube type is set on it.
		gatherBulletSprite.spriteName = "CubeDiamond" + _cubeDiamondIndex.ToString() + "Gather";
		gatherBulletSprite.depth = 50;
		if(StageManager.GetInstance().GetGatherType(1) == 64){
			GatherBullet gb = gatherBulletObj.GetComponent (typeof(GatherBullet)) as GatherBullet;
			gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			gb.cubeType = _type;
		}else if(StageManager.GetInstance().GetGatherType(2) == 64){
			GatherBullet gb = gatherBulletObj.GetComponent (typeof(GatherBullet)) as GatherBullet;
			gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			gb.cubeType = _type;
		}else if(StageManager.GetInstance().GetGatherType(3) == 64){
			GatherBullet gb = gatherBulletObj.GetComponent (typeof(GatherBullet)) as GatherBullet;
			gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			gb.cubeType = _type;
		}else if(StageManager.GetInstance().GetGatherType(4) == 64){
			GatherBullet gb = gatherBulletObj.GetComponent (typeof(GatherBullet)) as GatherBullet;
			gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			gb.cubeType = _type;
		}
		
		// Reports the diamond as a cube destroyed with false, sends any power object flying the
		// same way NotifyDestroyed does, then destroys the cube.
		GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
		
		//power1 fly!
		if(_cubePowerObj != null){
			_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
			CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
			cps.FlyToRandomFruit();
		}
		
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// With destroying true, it hides the background sprite (when present) and plays the disappear
	/// effect. Otherwise it runs the attack and reports destroying with a null bullet. Both paths
	/// return false.
	/// </summary>
	bool InvokeDestroyEffect(bool destroying = false)
	{
		GameObject bulletObj = null;
		if(destroying){
			if(_cubeBackgroundSprite != null) {
				_cubeBackgroundSprite.alpha = 0;
			}
			DisplayCubeDisappearAnim();
			return false;
		}

		InvokeCubeAttack();
		
	 
		GameEngine.GetInstance().NotifyDestroying(_xCo,_yCo, bulletObj);
		
		return false;
	}
	
	public void DisplaySuperPowerLightAnim()
	{
		// The light effect becomes a sibling of the cube at the cube's local position.
		GameObject superPowerLightObj = (GameObject) Instantiate (superPowerLightPrefab);
		superPowerLightObj.transform.parent = transform.parent;
		superPowerLightObj.transform.localPosition = transform.localPosition;
	}
	
	/// <summary>
	/// Only types 1 through 6 have a prefab. Any other type returns without spawning. The effect is
	/// not parented here; it is placed in world space 0.1 nearer on z than the cube, with unit
	/// scale.
	/// </summary>
	private void DisplayCubeDisappearAnim()
	{
		GameObject bulletObj = null;
		switch(_type) {
		case 1:
			bulletObj = (UnityEngine.GameObject) Instantiate (DestroyEffectCube1);
			break;
		case 2:
			bulletObj = (UnityEngine.GameObject) Instantiate (DestroyEffectCube2);
			break;
		case 3:
			bulletObj = (UnityEngine.GameObject) Instantiate (DestroyEffectCube3);
			break;
		case 4:
			bulletObj = (UnityEngine.GameObject) Instantiate (DestroyEffectCube4);
			break;
		case 5:
			bulletObj = (UnityEngine.GameObject) Instantiate (DestroyEffectCube5);
			break;
		case 6:
			bulletObj = (UnityEngine.GameObject) Instantiate (DestroyEffectCube6);
			break;
		}
		if(null == bulletObj) {
			return;
		}
		bulletObj.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		
		bulletObj.transform.localScale = new Vector3(1f,1f,1f);
	}
}
