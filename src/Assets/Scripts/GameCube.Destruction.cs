/*
 * Resolves what happens to a single board cube when a match or power hits it. DestroyMe is the
 * entry point: special kinds (enemy, piggy, eggy, UFO, ball, bug, mushroom, foam, cloud wall) go
 * to their own DestroyMe* handler. Those handlers first let CheckChainDestroy strip one overlay
 * layer, and only when none was present step the cube type down a stage or remove the cube,
 * sometimes spawning a bullet through GameEngine. Ordinary cubes are filtered for eggs, trapped
 * cubes, honey, cloud and chain overlays and diamonds before being marked pending destruction with
 * a frame delay and an optional power trigger. The methods share the HaveDestroyed, Selected,
 * MatchRowFlag/MatchColumFlag and _cubePowerObj state.
 */
using UnityEngine;
using System;

/// <summary>
/// 交换方块
/// </summary>
public partial class GameCube : MonoBehaviour
{
	/// <summary>
	/// Peels at most one overlay layer per call and reports whether it did. The checks run in a
	/// fixed order: spread ice, then chain 5 down to chain 1, then honey, then cloud 1 to 3, and
	/// the first one that matches wins. For example, a chain-3 cube becomes chain 2 and returns
	/// true with its cube type untouched. Every true branch clears MatchRowFlag and MatchColumFlag.
	/// A false result tells the DestroyMe* caller that the hit should reach the cube itself.
	/// </summary>
	private bool CheckChainDestroy()
	{
		// Ice is removed first and GameEngine is told the cell changed, so a cube under ice and a
		// chain loses only the ice on this hit.
		if (IsMuskSpreadIce()){
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
			GameEngine.GetInstance().PlaySpreadIceBreakEffect(transform.position);				
			DisableMuskSpreadIce();
			GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		
		// Chain levels drop by exactly one per hit, e.g. 5 to 4. Only chain 1 and the honey and
		// cloud-1 branches below set HaveDestroyed and remove the overlay entirely.
		if (IsChain5())
		{
			EnableChain4();
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
			
			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			// The effect is parented to the cube so that local (0,0,-30) places it in front of the
			// cube. It is then moved to the cube's parent; assigning parent keeps the world
			// position, so the effect stays on the spot but is no longer destroyed along with the
			// cube.
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}

		if (IsChain4())
		{
			EnableChain3();
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);

			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}

		if (IsChain3())
		{
			EnableChain2();
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);

			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		
		if (IsChain2())
		{
			EnableChain1();
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);

			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}		
		
		if (IsChain1())
		{
			HaveDestroyed = true;
			DisableChain();
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
			
			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}

		// Honey is cleared in one hit: the chain is dropped, the selection is cancelled,
		// GameEngine is notified, and a gather bullet is launched toward the banner.
		if (IsChainHoney())
		{
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0); // 取消选中状态, 但对于生成的功能方块来说会在SetCubeTypeSelected时再判断
			Selected = false;
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			
			MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
			
			// birth a gatherBullet		
			GameObject gatherBulletObj = (GameObject)GameObject.Instantiate(GatherBulletPrefab);	
			// The bullet hangs from the cube's grandparent with z reduced by 0.1 so it draws in
			// front of the board. FlyingGatherBulletNum counts it as in flight.
			gatherBulletObj.transform.parent = gameObject.transform.parent.parent;
			gatherBulletObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);		
			gatherBulletObj.name = "HoneyBullet"; 
			gatherBulletObj.transform.localScale = new Vector3(1,1,1);
			++GameEngine.GetInstance().FlyingGatherBulletNum;
			// Sprite
			UISprite gatherBulletSprite = (UISprite)gatherBulletObj.transform.Find("s").
				GetComponent(typeof(UISprite));
			gatherBulletSprite.spriteName = "CubeHoneyGather";
			gatherBulletSprite.depth = 50; 		
			// The bullet is aimed at the first of gather slots 1 to 4 whose gather type is 86. If
			// no slot matches, no target or cube type is assigned to the bullet.
			if (StageManager.GetInstance().GetGatherType(1) == 86)
			{
				GatherBullet gatherBulletScript = (GatherBullet)gatherBulletObj.GetComponent(typeof(GatherBullet));
				gatherBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;	
				gatherBulletScript.cubeType = 86;			
			}
			else if (StageManager.GetInstance().GetGatherType(2) == 86)
			{
				GatherBullet gatherBulletScript = (GatherBullet)gatherBulletObj.GetComponent(typeof(GatherBullet));
				gatherBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;	
				gatherBulletScript.cubeType = 86;									
			}
			else if (StageManager.GetInstance().GetGatherType(3) == 86)
			{
				GatherBullet gatherBulletScript = (GatherBullet)gatherBulletObj.GetComponent(typeof(GatherBullet));
				gatherBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				gatherBulletScript.cubeType = 86;													
			}		
			else if (StageManager.GetInstance().GetGatherType(4) == 86)
			{
				GatherBullet gatherBulletScript = (GatherBullet)gatherBulletObj.GetComponent(typeof(GatherBullet));
				gatherBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				gatherBulletScript.cubeType = 86;						
			}						
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		
		//********CHAINCLOUD*********//
		if (IsChainCloud1())
		{
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0);	// 取消选中状态
			Selected = false;
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			
			MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
			
			// play cloudDestroy effect
			GameObject cloudDestroyObj = (GameObject)GameObject.Instantiate(cloudDestroyPrefab);
			// Unlike the chain effect, the cloud effect is not reparented afterward, so it stays a
			// child of the cube and follows it.
			cloudDestroyObj.transform.parent = gameObject.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			cloudDestroyObj.transform.localScale = new Vector3(1, 1, 1);			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;			
		}

		// Cloud 3 and cloud 2 drop one level per hit, e.g. cloud 3 to cloud 2. Only cloud 1 sets
		// HaveDestroyed and notifies GameEngine.
		if (IsChainCloud2())
		{
			EnableChainCloud1();	
			SetSelectedType(0);	// 取消选中状态
			Selected = false;		
			MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
			
			// play cloudDestroy effect
			GameObject cloudDestroyObj = (GameObject)GameObject.Instantiate(cloudDestroyPrefab);
			cloudDestroyObj.transform.parent = gameObject.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			cloudDestroyObj.transform.localScale = new Vector3(1, 1, 1);	
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;						
		}	

		if (IsChainCloud3())
		{
			EnableChainCloud2();	
			SetSelectedType(0);	// 取消选中状态
			Selected = false;		
			MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
			
			// play cloudDestroy effect
			GameObject cloudDestroyObj = (GameObject)GameObject.Instantiate(cloudDestroyPrefab);
			cloudDestroyObj.transform.parent = gameObject.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			cloudDestroyObj.transform.localScale = new Vector3(1, 1, 1);	
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}	

		return false;		
	}
	
	/// <summary>
	/// Enemy cubes take three hits once any overlay is gone. The type steps from
	/// MUSK_MOVE_FRAME_NORMAL to 25 to 24, and a hit at 24 removes the cube. Types other than these
	/// three fall through with no effect.
	/// </summary>
	public void DestroyMeEnemy()
	{
		if (!IsEnemyCube())
		{
			return;
		}

		if (CheckChainDestroy())
		{
			return;
		}
		
		// ChangeCubeType runs before NotifyCubeTypeChanged so GameEngine receives the new _type.
		// For example, a hit at 25 reports 24.
		if (_type == MUSK_MOVE_FRAME_NORMAL)
		{
			ChangeCubeType(25);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
		}
		else if (_type == 25)
		{
			ChangeCubeType(24);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
		}
		else if (_type == 24)
		{
			// 直接消失..
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
			DestroyMeNoDelay();	
			
			// The banner is refreshed only when the enemy is actually removed, not on downgrades.
			GameTopBannerView.GetInstance().UpdateTargetObj();
				
		}		
	}
	
	/// <summary>
	/// Piggy cubes count down from 749 to 748 to 747, and a hit at 747 removes the cube and lets
	/// GameEngine spawn a piggy bullet at this cell. The downgrade effect gets stage 1 for the 749
	/// hit and stage 2 for the 748 hit.
	/// </summary>
	public void DestroyMePiggy()
	{
		if (!IsPiggyCube())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
		
		if (_type == 749)
		{
			ChangeCubeType(748);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayPiggyDowngradeEffect(transform.position, 1);
			SniffSelectJump();
		}
		else if (_type == 748)
		{
			ChangeCubeType(747);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayPiggyDowngradeEffect(transform.position, 2);
			SniffSelectJump();
		}
		else if (_type == 747)
		{
			DestroyMeNoDelay();	
			// 由GameEngine生成PiggyBullet	
			GameEngine.GetInstance().BirthAPiggyBulletRandom(_xCo, _yCo, transform.position);
		}	
	}
	
	/// <summary>
	/// Eggy cubes count upward instead: 760 to 761 to 762, and a hit at 762 removes the cube and
	/// spawns an eggy bullet. SniffSelectJump plays only on the two downgrades.
	/// </summary>
	public void DestroyMeEggy()
	{
		if (!IsEggyCube())
		{
			return;
		}

		if (CheckChainDestroy())
		{
			return;
		}		
		
		if (_type == 760)
		{
			ChangeCubeType(761);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEggyDowngradeEffect(transform.position);
			SniffSelectJump();
		}
		else if (_type == 761)
		{
			ChangeCubeType(762);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEggyDowngradeEffect(transform.position);
			SniffSelectJump();
		}
		else if (_type == 762)
		{
			DestroyMeNoDelay();	
			// 由GameEngine生成EggyBullet	
			GameEngine.GetInstance().BirthAEggyBulletRandom(_xCo, _yCo, transform.position);
		}	
	}

	/// <summary>
	/// Plain accessor for _liveLives; DestroyMeUFO sets it to 0 when a UFO is first hit.
	/// </summary>
	public int LiveLives
	{
		get { return _liveLives; }
		set { _liveLives = value; }
	}
	
	/// <summary>
	/// A UFO takes two hits: 750 becomes 751, and a hit at 751 removes the cube and spawns a UFO
	/// bullet. After any overlay is handled, a cube already flagged _destroying ignores the hit.
	/// </summary>
	public void DestroyMeUFO()
	{
		if (!IsUFOCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		
		// 必须在上层重置destroying=true
		if (_destroying)
		{
			// The guard is placed after CheckChainDestroy, so an overlay can still be stripped
			// from a UFO that is already destroying.
			return;
		}
		
		if (_type == 750)
		{
			ChangeCubeType(751);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
			// On the first hit the UFO's lives are zeroed and HaveDestroyedByPower is set, so the
			// cube is marked to go at once rather than wait for another match.
			LiveLives = 0;
			HaveDestroyedByPower = true; // 受其它方块影响，要即时消失
		}
		else if (_type == 751)
		{
			DestroyMeNoDelay();	
			// 由GameEngine生成UFOBullet	
			GameEngine.GetInstance().BirthAUFOBulletRandom(_xCo, _yCo, transform.position);
		}			
	}
	
	// A Ball is like a UFO
	public void DestroyMeBall()
	{
		// A ball is removed in a single hit, but only when its type is exactly 745. The bullet
		// request passes 1 and the current _type along with the cell.
		if (!IsBallCube())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
				
		if (_type == 745)
		{
			DestroyMeNoDelay();	
			// 由GameEngine生成Ballullet	
			GameEngine.GetInstance().BirthBallBulletRandom(_xCo, _yCo, transform.position, 1, _type);
		}		
	}
	
	/// <summary>
	/// A bug has no stages: once any overlay is stripped, the next hit plays the cloud effect and
	/// sound, runs the destroy effect and reports the cube destroyed.
	/// </summary>
	public void DestroyMeBug()
	{
		if (!IsBugCube())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
		
		// play cloudDestroy effect
		GameObject cloudDestroyObj = (GameObject)GameObject.Instantiate(cloudDestroyPrefab);
		// This reuses the parent-then-reparent pattern from the chain effect, so the effect
		// outlives the bug cube at the same world spot.
		cloudDestroyObj.transform.parent = gameObject.transform;
		cloudDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
		cloudDestroyObj.transform.localScale = new Vector3(1, 1, 1);	
		cloudDestroyObj.transform.parent = gameObject.transform.parent;

		MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);

		InvokeDestroyEffect(true);
		
		NotifyDestroyed(false);
	}

	/// <summary>
	/// Marks a cube for destruction after delayFrames, or diverts the hit to a special handler or
	/// an overlay. invokePowerFlag lets a caller mark the cube without triggering its power. The
	/// method does not remove the object itself: it sets _pendingDestroy, _delayFrames and the
	/// selected look, then starts the destroy jump.
	/// </summary>
	public void DestroyMe(int delayFrames = 0, bool invokePowerFlag = true)
	{
		// The flag is a local constant that is false, so the log line below never runs unless it
		// is edited to true.
		bool enableDebug = false;
		if (enableDebug)
			Debug.Log("DestroyMe [" + _xCo + "," + _yCo + "] enter  delayFrames=" + delayFrames);

		// 销毁时，停止震动动作		
		StopSniff();		

		// A power cube ignores the hit entirely unless PowerFruitsLiveOneStepFlag is set. The
		// check comes before StopSniff would matter for dispatch, so no state changes on this path
		// except stopping the shake.
		if (IsPowerCube() && !PowerFruitsLiveOneStepFlag)
			return;
		// 销毁怪物, 增加怪物升级	
		if (IsEnemyCube())
		{
			// Each special kind returns right after its handler, so none of them reach the
			// HaveDestroyed, trapped or pending-destroy logic further down.
			DestroyMeEnemy();
			return;
		}
		
		// 销毁小猪, 增加小猪升级	
		if (IsPiggyCube())
		{
			DestroyMePiggy();
			return;
		}
		
		// 销毁小偷蛋, 增加小偷蛋升级	
		if (IsEggyCube())
		{
			DestroyMeEggy();
			return;
		}
		
		// 销毁风车
		if (IsWindmillCube())
		{
			// Windmill cubes are left untouched by DestroyMe.
			return;
		}
		
		// 销毁UFO, 增加UFO升级	
		if (IsUFOCube())
		{
			DestroyMeUFO();
			return;
		}
		
		// 销毁毛线球, 增加Ball升级	
		if (IsBallCube())
		{
			DestroyMeBall();
			return;
		}

		// 销毁虫虫, 增加Bug
		if (IsBugCube())
		{
			DestroyMeBug();
			return;
		}
		
		// 销毁蘑菇, 增加MushRoom
		if (IsMushroomCube())
		{
			DestroyMeMushroom();
			return;
		}

		// 销毁泡沫, Foam
		if (IsFoamCube())
		{
			DestroyMeFoam();
			return;
		}		
		if (IsFoamCubeFix())
		{
			DestroyMeFoamFix();
			return;
		}
		
		if (IsCloudWallCube())
			{
				DestroyMeCloudWall();
				return;
			}
				
		// destroy eggs
		if (_type == 32 || _type == 33 || _type == 34 || _type == 35)
		{
			// For egg types 32 to 35, the egg is diverted only when it is the object held by
			// LastEggScript. In that case it sets _eggGrowFlag and reports a trapped-cube destroy
			// with the last coordinates instead of being destroyed. Other eggs continue down the
			// normal path.
			if (LastEggScript != null)
			{
				if (LastEggScript.gameObject.Equals(this.gameObject))
				{
					_eggGrowFlag = true; // 标识: 当前被摧毁的方块是蛋
					// notice to GameEngine
					GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY); // 需要传入lastMoveDirection
					return;
				}
			}
		}
		
		// 短路，销毁方块时，同个方块可能激活多次销毁	
		if (HaveDestroyed)
			return;
		// 如果是被困住的方块, 并且选中		
		if (Trapped)
		{
			//如果是被方块产生的"交换"摧毁的::
			
			// destroy a trapped cube greed selected
			if (Selected)
			{
				// 取消选中状态
				SetSelectedType(0); // 取消selected
				// Before this point, a cube whose HaveDestroyed is already set has returned, so a
				// cube hit several times in one pass is handled once. For a selected trapped cube,
				// selection is cleared and SetCubeType is re-applied with false so the sprite
				// loses its selected look before GameEngine is notified.
				_selected = false;					
				SetCubeType(_type, false); // 摧毁被困住的方块， 要取消selceted状态
				GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY); // 需要传入lastMoveDirection
				
				
				// 将CubePower飞向随机水果
				if (_cubePowerObj != null)
				{								
					// The attached power object is moved onto GameEngine's power panel with z
					// reset to 0 before it flies, and the field is nulled so a later hit cannot
					// send it again.
					_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
					CubePowerScript cubePowerScript = (CubePowerScript)_cubePowerObj.GetComponent(typeof(CubePowerScript));
					cubePowerScript.FlyToRandomFruit();
					_cubePowerObj = null;
				}				
			}
			// TrappedCredit increases on every hit that reaches a trapped cube, selected or not,
			// and a trapped cube is never marked pending destroy here.
			TrappedCredit++;
			return;
		}
		
		if (IsChainHoney())
		{
			// Unlike CheckChainDestroy, every overlay branch in DestroyMe sets HaveDestroyed, even
			// when only one chain or cloud level is removed. While the flag stays set, further
			// DestroyMe calls return at the HaveDestroyed check, so one cube loses a single layer
			// however many matches hit it.
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0); // 取消选中状态, 但对于生成的功能方块来说会在SetCubeTypeSelected时再判断
			Selected = false;
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			
			MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
			
			// birth a gatherBullet		
			GameObject gatherBulletObj = (GameObject)GameObject.Instantiate(GatherBulletPrefab);	
			gatherBulletObj.transform.parent = gameObject.transform.parent.parent;
			gatherBulletObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);		
			gatherBulletObj.name = "HoneyBullet"; 
			gatherBulletObj.transform.localScale = new Vector3(1,1,1);
			++GameEngine.GetInstance().FlyingGatherBulletNum;
			// Sprite
			UISprite gatherBulletSprite = (UISprite)gatherBulletObj.transform.Find("s").
				GetComponent(typeof(UISprite));
			gatherBulletSprite.spriteName = "CubeHoneyGather";
			gatherBulletSprite.depth = 50; 		
			if (StageManager.GetInstance().GetGatherType(1) == 86)
			{
				GatherBullet gatherBulletScript = (GatherBullet)gatherBulletObj.GetComponent(typeof(GatherBullet));
				gatherBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;	
				gatherBulletScript.cubeType = 86;			
			}
			else if (StageManager.GetInstance().GetGatherType(2) == 86)
			{
				GatherBullet gatherBulletScript = (GatherBullet)gatherBulletObj.GetComponent(typeof(GatherBullet));
				gatherBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;	
				gatherBulletScript.cubeType = 86;									
			}
			else if (StageManager.GetInstance().GetGatherType(3) == 86)
			{
				GatherBullet gatherBulletScript = (GatherBullet)gatherBulletObj.GetComponent(typeof(GatherBullet));
				gatherBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				gatherBulletScript.cubeType = 86;													
			}		
			else if (StageManager.GetInstance().GetGatherType(4) == 86)
			{
				GatherBullet gatherBulletScript = (GatherBullet)gatherBulletObj.GetComponent(typeof(GatherBullet));
				gatherBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				gatherBulletScript.cubeType = 86;						
			}						
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}

		//********CHAINCLOUD*********//
		if (IsChainCloud1())
		{
			// 可能多次启动cloudWall chain
			HaveDestroyed = true;
			// The order here differs from CheckChainDestroy: honey and clouds come before chains,
			// and chains are tested from 1 upward.
			DisableChain();
			SetSelectedType(0);	// 取消选中状态
			Selected = false;
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			
			MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
			
			// play cloudDestroy effect
			GameObject cloudDestroyObj = (GameObject)GameObject.Instantiate(cloudDestroyPrefab);
			cloudDestroyObj.transform.parent = gameObject.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			cloudDestroyObj.transform.localScale = new Vector3(1, 1, 1);			
			
			MatchRowFlag = false;
			MatchColumFlag = false;

			return;			
		}	

		if (IsChainCloud2())
		{
			HaveDestroyed = true;
			EnableChainCloud1();	
			SetSelectedType(0);	// 取消选中状态
			Selected = false;		
			MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
			
			// play cloudDestroy effect
			GameObject cloudDestroyObj = (GameObject)GameObject.Instantiate(cloudDestroyPrefab);
			cloudDestroyObj.transform.parent = gameObject.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			cloudDestroyObj.transform.localScale = new Vector3(1, 1, 1);	
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;						
		}	

		if (IsChainCloud3())
		{
			HaveDestroyed = true;
			EnableChainCloud2();	
			SetSelectedType(0);	// 取消选中状态
			Selected = false;		
			MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
			
			// play cloudDestroy effect
			GameObject cloudDestroyObj = (GameObject)GameObject.Instantiate(cloudDestroyPrefab);
			cloudDestroyObj.transform.parent = gameObject.transform;
			cloudDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			cloudDestroyObj.transform.localScale = new Vector3(1, 1, 1);	
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}		
		
		// if this cube is chained, don't destroy it		
		if (IsChain1())
		{
			// Clearing chain 1 also releases any attached power object, as the chain 2 to 5
			// branches do. Only chain 1 notifies GameEngine through NotifyCubeNChained.
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0);	// 取消选中状态
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			// 将CubePower飞向随机水果
			if (_cubePowerObj != null)
			{								
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript cubePowerScript = (CubePowerScript)_cubePowerObj.GetComponent(typeof(CubePowerScript));
				cubePowerScript.FlyToRandomFruit();
				_cubePowerObj = null;
			}					
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		if (IsChain2())
		{
			HaveDestroyed = true;
			EnableChain1();
			SetSelectedType(0);	// 取消选中状态
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			// 将CubePower飞向随机水果
			if (_cubePowerObj != null)
			{								
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript cubePowerScript = (CubePowerScript)_cubePowerObj.GetComponent(typeof(CubePowerScript));
				cubePowerScript.FlyToRandomFruit();
				_cubePowerObj = null;
			}					
			
			MatchRowFlag = false;
			MatchColumFlag = false;			
			return;
		}	

		if (IsChain3())
		{
			HaveDestroyed = true;
			EnableChain2();
			SetSelectedType(0);	// 取消选中状态
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			// 将CubePower飞向随机水果
			if (_cubePowerObj != null)
			{								
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript cubePowerScript = (CubePowerScript)_cubePowerObj.GetComponent(typeof(CubePowerScript));
				cubePowerScript.FlyToRandomFruit();
				_cubePowerObj = null;
			}					
			
			MatchRowFlag = false;
			MatchColumFlag = false;			
			return;
		}	

		if (IsChain4())
		{
			HaveDestroyed = true;
			EnableChain3();
			SetSelectedType(0);	// 取消选中状态
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;

			// 将CubePower飞向随机水果
			if (_cubePowerObj != null)
			{								
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript cubePowerScript = (CubePowerScript)_cubePowerObj.GetComponent(typeof(CubePowerScript));
				cubePowerScript.FlyToRandomFruit();
				_cubePowerObj = null;
			}					
			
			MatchRowFlag = false;
			MatchColumFlag = false;			
			return;
		}		

		if (IsChain5())
		{
			HaveDestroyed = true;
			EnableChain4();
			SetSelectedType(0);	// 取消选中状态
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
			// play chainDestroy effect
			GameObject chaindDestroyObj = (GameObject)GameObject.Instantiate(chainDestroyPrefab);
			chaindDestroyObj.transform.parent = gameObject.transform;
			chaindDestroyObj.transform.localPosition = new Vector3(0, 0, -30);
			chaindDestroyObj.transform.localScale = new Vector3(1, 1, 1);
			chaindDestroyObj.transform.parent = gameObject.transform.parent;


			// 将CubePower飞向随机水果
			if (_cubePowerObj != null)
			{								
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript cubePowerScript = (CubePowerScript)_cubePowerObj.GetComponent(typeof(CubePowerScript));
				cubePowerScript.FlyToRandomFruit();
				_cubePowerObj = null;
			}		
			
			MatchRowFlag = false;
			MatchColumFlag = false;			
			return;
		}
		
		// 钻石方块，无法消除
		if (IsDiamondCube())
		{
			// Diamond cubes are checked only after every overlay branch, so an overlay on a
			// diamond is still removed while the diamond itself stays.
			return;
		}

		// A repeated hit on a cube already pending keeps the longer delay. For example, pending
		// with 3 then hit with 5 gives 5, while a later hit with 2 leaves it at 5. Nothing else is
		// reset and the power is not triggered again.
		if (_pendingDestroy)
		{
			// 已经是pendingDestroy表示动画已执行且未执行任何操作。如果本次的delayFrames大时，就修改delayFrames
			if (delayFrames > _delayFrames)
			{
				_delayFrames = delayFrames;
			}
			
			return;
		}
		
		// The pending state is set up together: delay, selected look, the pending flag, the start
		// position saved in lastPosition, and a frame counter reset to 0.
		_delayFrames = delayFrames;
		_selected = true;
		SetCubeTypeSelected(_type);
		_pendingDestroy = true;
		lastPosition = transform.localPosition;
		_pendingDestroyFrameCount = 0;
		
		SniffDestroyJump();
		
		if (invokePowerFlag)
		{
			// InvokePower runs after _pendingDestroy is set, so a chain reaction that hits this
			// cube again lands in the branch above instead of re-triggering it.
			InvokePower();
		}
	}
	
	/// <summary>
	/// Sets the falling-clear flag and also _moving; the existing note explains why _moving is
	/// required.
	/// </summary>
	public void FallClear()
	{
		_fallingClear = true;
		_moving = true; // 必须添加。在LateUpdate方法中会判断_moving，否则DestroyMe将不会执行
	}
	
	/// <summary>
	/// GetLastX/GetLastY and GetPrevX/GetPrevY return the same fields, _lastCOX and _lastCOY, which
	/// are also the coordinates passed to the trapped-cube and bomb calls in this file.
	/// </summary>
	public int GetLastX()
	{
		return _lastCOX;
	}
	
	public int GetLastY()
	{
		return _lastCOY;
	}
	
	public int GetCOX()
	{
		return _xCo;
	}
	
	public int GetCOY()
	{
		return _yCo;
	}
	

	
	/// <summary>
	/// Counts a color-type change as movement too, so callers waiting for a still board also wait
	/// for color changes.
	/// </summary>
	public bool IsMoving()
	{
		return _moving || _colorTypeChanging;
	}
	

	
	/// <summary>
	/// True from the moment DestroyMe marks the cube pending; set only on the non-special,
	/// non-overlay path.
	/// </summary>
	public bool IsDestroying()
	{
		return _pendingDestroy;
	}
	
	/// <summary>
	/// Includes a fall that is queued but not yet started.
	/// </summary>
	public bool IsFalling()
	{
		return _falling || _pendingFall;
	}
	
	public int GetPrevX()
	{
		return _lastCOX;
	}
	
	public int GetPrevY()
	{
		return _lastCOY;
	}
	
	/// <summary>
	/// The power flags below are plain stored booleans with no side effects when set.
	/// </summary>
	public bool PowerDestroyThisType
	{
		get { return _powerDestroyThisType; }
		set { _powerDestroyThisType = value; }
	}	

	public bool PowerDestroyCross
	{
		get { return _powerDestroyCross; }
		set { _powerDestroyCross = value; }
	}	

	public bool PowerDestroyColum
	{
		get { return _powerDestroyColum; }
		set { _powerDestroyColum = value; }
	}
	
	public bool PowerDestroyRow
	{
		get { return _powerDestroyRow; }
		set { _powerDestroyRow = value; }
	}	
	
	public bool PowerBomb
	{
		get { return _powerBomb; }
		set { _powerBomb = value; }
	}
	
	public bool PowerBomb5
	{
		get { return _powerBomb5; }
		set { _powerBomb5 = value; }
	}	
	
	
	/// <summary>
	/// The star effect is created with no parent, in world space just in front of the cube (z minus
	/// 0.1).
	/// </summary>
	public void DisplayCubeStarsEffect()
	{
		GameObject starEffectObj = (GameObject) GameObject.Instantiate(eggGrowStarPrefab);	
		starEffectObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);		
		starEffectObj.transform.localScale = new Vector3(1,1,1);
	}

	public void TestInvokeBombPower()
	{			
		// The power is fired from the cube's last coordinates rather than its current ones,
		// passing this cube as the source.
		GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, 1, this, -1);
		
		
		// add,  炸出星星效果
		GameObject starEffectObj = (GameObject) GameObject.Instantiate(bombPowerStarBurstPrefab);	
		starEffectObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);		
		starEffectObj.transform.localScale = new Vector3(1,1,1);		
		
		
		// 添加powerTag -- 探测中周围方块，并分配相应的能力
		GameObject tagObj = (GameObject) GameObject.Instantiate(bombSplashPrefab);
		// The tag shares the cube's parent, so copying the cube's localPosition puts it exactly on
		// the cube's cell.
		tagObj.transform.parent = gameObject.transform.parent;
		tagObj.transform.localScale = new Vector3(1,1,1);
		tagObj.name = "powerTag";
		tagObj.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		// 设置能力范围
		BombPowerScript bpScript = (BombPowerScript)tagObj.GetComponent(typeof(BombPowerScript));
		bpScript.TargetMatrix = 3;
	}


}
