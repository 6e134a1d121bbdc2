/*
 * Applies one hit to a special board cube, with one handler per obstacle kind. Most handlers act
 * only on their own kind and let CheckChainDestroy consume the hit. They then step the cube's
 * level or type, play sounds and effects, and report changes to the GameEngine singleton. Once the
 * last level is passed, they notify GameEngine before calling Destroy, and many spawn new pieces
 * or gather bullets that fly to the top banner slots. Two-by-two obstacles (bowling, pan, bear)
 * keep their state on a base cube that the other three cells forward to. Pumpkin, eggy pot and
 * ball spot grow pieces from coroutines, three of them 0.1 seconds apart.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GameCube : MonoBehaviour {
	
	public void DestroyMeFoamFix() {
		if(!IsFoamCubeFix())
			return;
		
		// When CheckChainDestroy returns true the hit is used up there, and the foam state stays
		// as it is.
		if(CheckChainDestroy())
			return;
		
		MusicManager.GetInstance().PlaySE(MusicManager.SE_JELLY_BREAK);
		
		if(IsFoamCube_Fix_2()) {
			// A level-2 foam cube is not removed; it changes type and stays on the board for
			// another hit.
			SetCubeType(702);
			
			GameEngine.GetInstance().PlayFoamFixDowngradeEffect(transform.position);
		}
		else if(IsFoamCube_Fix_1()) {
			// GameEngine is told before Destroy so the board can let go of this cell while the
			// object still exists.
			GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
			
			// Unity only removes a destroyed object at the end of the frame, so transform.position
			// is still valid here for the bullet or effect.
			if(StageManager.GetInstance().IsGatherFoamFix())
				GameEngine.GetInstance().BirthAFoamFixBulletRandom(_xCo, _yCo, transform.position);
			else
				GameEngine.GetInstance().PlayFoamFixDestroyEffect(transform.position);
		}
	}
	
	public void DestroyMeMusk() {
		if(!IsMusked())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// Spread ice is cleared first; the musk level below it is left alone until a later hit.
		if(IsMuskSpreadIce()) {
			MusicManager.GetInstance().PlaySE(MusicManager.SE_JELLY_BREAK);
			
			GameEngine.GetInstance().PlaySpreadIceBreakEffect(transform.position);
			
			DisableMuskSpreadIce();
			
			GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
		}
		else {
			PlayMuskDestroyEffect();
			
			MusicManager.GetInstance().PlaySE(MusicManager.SE_BOWLING_BALL_DROP);
			
			// Each hit lowers the musk by one step (3 to 2 to 1, then none). A D-musk goes to
			// level 1 instead of being removed.
			if(IsMusk3())
				EnableMusk2();
			else if(IsMusk2())
				EnableMusk1();
			else if(IsMusk1()) {
				DisableMusk();
				
				GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
			
				// The banner is refreshed only when the musk is fully cleared, because only that
				// case changes the count of targets left.
				GameTopBannerView.GetInstance().UpdateTargetObj();
			}
			else if(IsDMusk()) {
				EnableMusk1();
			}
		}
	}
	
	public void DestroyMeCloudWall() {
		if(!IsCloudWallCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// The effect is parented to the cube only to set its local offset and scale, then moved to
		// the cube's parent. Setting parent keeps the world position, so the effect stays in place
		// and survives when the cube is destroyed.
		GameObject go = Instantiate(cloudDestroyPrefab) as GameObject;
        go.transform.parent = this.transform;
	    go.transform.localPosition = new Vector3(0, 0, -30f);
	    go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.parent = this.transform.parent;
		
		MusicManager.GetInstance().PlaySE(MusicManager.SE_BOWLING_BALL_DROP);
		
		// Three hits clear the wall: 3 to 2, 2 to 1, and the hit on level 1 destroys it.
		if(IsCloudWall3()) {
			SetCubeType(CubeType.CLOUD_WALL_2);
		}
		else if(IsCloudWall2()) {
			SetCubeType(CubeType.CLOUD_WALL_1);
		}
		else if(IsCloudWall1()) {
			GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
		}		
	}
	
	public void DestroyMeWasher() {
		if(!IsWasherCube())
			return;
		
		// Washers skip CheckChainDestroy and count every hit. Example: level 3 plus one hit gives
		// 4, which resets to 1 and spawns mud, so mud appears on every third hit.
		_washerLevel ++;
		
		if(_washerLevel > 3) {
			_washerLevel = 1;
			GameEngine.GetInstance().BirthMudRandom(_xCo, _yCo);
		}
	}
	
	public void DestroyMeBowling(bool normalMatchFlag) {
		// The top, right and top-right cells forward the hit to the base cube at the lower-left,
		// found at offsets (-1,0), (0,-1) and (-1,-1). A normal match goes through GameEngine with
		// the base's cell; any other hit calls PanBaseCube directly.
		if(IsBowlingTopCube()) {
			if(normalMatchFlag)
				GameEngine.GetInstance().GrowBowlingWithTarget(_xCo - 1, _yCo);
			else 
				PanBaseCube.DestroyMeBowling(normalMatchFlag);
		}
		else if(IsBowlingRightCube()) {
			if(normalMatchFlag)
				GameEngine.GetInstance().GrowBowlingWithTarget(_xCo, _yCo - 1);
			else 
				PanBaseCube.DestroyMeBowling(normalMatchFlag);
		}
		else if(IsBowlingTopRightCube()) {
			if(normalMatchFlag)
				GameEngine.GetInstance().GrowBowlingWithTarget(_xCo - 1, _yCo - 1);
			else 
				PanBaseCube.DestroyMeBowling(normalMatchFlag);
		}
		else if(IsBowlingCube()) {
			
			
			// No more than three hits per round reach the bowling base, however many of its cells
			// were matched; later hits are ignored.
			if(DestroyedTimesThisRound >= 3)
				return;
			DestroyedTimesThisRound ++;
			
			_bowlingLevel ++;
			
			// The sprite index is level minus 2, so this assumes the level was at least 1 before
			// the hit. Example: level 1 to 2 uses sprite 0, and level 9 to 10 uses sprite 8.
			if(_bowlingLevel <= 10) {
				GameEngine.GetInstance().PlayBowlingBallDropEffect(_bowlingBallSprites[_bowlingLevel - 2].transform.position);
			}
			
			// Resetting the frame index restarts the shake animation on each hit.
			_bowlingFrameIndex = 0;
			_bowlingShakeFlag = true;
			_bowlingShakeGap = 2f;
			
			// The hit that takes the level past 10 breaks the ball. The base removes itself, then
			// clears the other three cells of the 2x2 block at (+1,0), (0,+1) and (+1,+1).
			if(_bowlingLevel > 10) {
				GameEngine.GetInstance().PlayBowlingBreakEffect(_bowlingBallSprites[9].transform.position);
				
				GameEngine.GetInstance().BirthABowlingRandom(_xCo, _yCo, transform.position);
			
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
				Destroy(this.gameObject);
				
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo);
				GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo + 1);
			}
		}
	}
	
	public void DestroyMePan(bool normalMatchFlag) {
		// Every pan cell forwards to the base cube with the base's pan type, whether or not the
		// hit came from a normal match.
		if(IsPanTopCube()) {
			GameEngine.GetInstance().GrowPanWithTarget(_xCo - 1, _yCo, PanBaseCube.GetPanOfCubeType());
		}
		else if(IsPanRightCube()) {
			GameEngine.GetInstance().GrowPanWithTarget(_xCo, _yCo - 1, PanBaseCube.GetPanOfCubeType());
		}
		else if(IsPanTopRightCube()) {
			GameEngine.GetInstance().GrowPanWithTarget(_xCo - 1, _yCo - 1, PanBaseCube.GetPanOfCubeType());
		}
		else if(IsPanCube()) {
			_panLevel ++;
			
			// Sprites are used from the top down: index is 7 minus level. Level 1 uses sprite 6
			// and level 6 uses sprite 1, so sprite 0 is kept for the break below.
			if(_panLevel <= 6) {
				GameEngine.GetInstance().PlayPanDropEffect(_panSprites[7 - _panLevel].transform.position, _panLevel - 1);
			}
			
			_panFrameIndex = 0;
			_panShakeFlag = true;
			_panShakeGap = 2f;
			
			// A seventh hit breaks the pan. It plays the break and drop effects at sprite 0,
			// spawns a replacement and clears the whole 2x2 block, as the bowling base does.
			if(_panLevel > 6) {
				GameEngine.GetInstance().PlayPanBreakEffect(_panSprites[0].transform.position);
				GameEngine.GetInstance().PlayPanDropEffect(_panSprites[0].transform.position, _panLevel - 1);
				
				GameEngine.GetInstance().BirthAPanRandom(_xCo, _yCo, transform.position);
			
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
				Destroy(this.gameObject);
				
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo);
				GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo + 1);
			}
		}
	}
	
	public void DestroyMeBear(bool normalMatchFlag) {
		// Like pan cells, the other bear cells pass every hit to the base cube at the lower-left.
		if(IsBearTopCube()) {
			GameEngine.GetInstance().GrowBearWithTarget(_xCo - 1, _yCo);
		}
		else if(IsBearRightCube()) {
			GameEngine.GetInstance().GrowBearWithTarget(_xCo, _yCo - 1);
		}
		else if(IsBearTopRightCube()) {
			GameEngine.GetInstance().GrowBearWithTarget(_xCo - 1, _yCo - 1);
		}
		else if(IsBearCube()) {
			_bearFrameIndex = 0;
			_bearShakeFlag = true;
			_bearShakeGap = 2f;
			
			GameEngine.GetInstance().PlayBearDropEffect(transform.position);
			
			
			// A normal match removes one level and one attack tick; any other hit removes two of
			// each.
			_bearAttackCounter --;
			
			_bearLevel --;
			if(!normalMatchFlag) {
				_bearLevel --;
				
				_bearAttackCounter --;
			}
			
			// Example: with the counter at 0, a normal hit takes it to -1, so the bear attacks and
			// the counter resets to 3. At that point it takes four more normal hits to attack
			// again.
			if(_bearAttackCounter < 0) {
				GameEngine.GetInstance().InvokeBearAttack(_xCo, _yCo);
				
				_bearAttackCounter = 3;
			}
			
			// The bear breaks only once its level drops below zero, so level 0 still takes one
			// more hit.
			if(_bearLevel < 0) {
				GameEngine.GetInstance().BirthABearRandom(_xCo, _yCo, transform.position);
			
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
				Destroy(this.gameObject);
				
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo);
				GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo + 1);
			}
		}
	}
	
    /// <summary>
    /// Holds how many hits the egg must take before DestroyMeEgg acts on it.
    /// </summary>
    public int EggBulletNum
	{
		get{ return _eggBulletNum; }
		set{ _eggBulletNum = value; }
	}
	
	public void DestroyMeEgg() {
		
		// Every call uses up one hit. The egg only goes on once the count reaches zero or below.
		EggBulletNum--;
		if(EggBulletNum>0){
			return;
		}
		
		// HaveDestroyed keeps the egg from handling a second hit in the same pass. The growth
		// steps below clear it again so the next pass can hit it.
		if(HaveDestroyed)
			return;
		HaveDestroyed = true;
		
		if(!IsEggCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		if(_type == CubeType.EGG_1) {
			_eggGrowFlag = true;
			
			if(!_eggGrowFlag)
				return;
			_eggGrowFlag = false;
			
			
			// The match flags and selection are cleared so the grown egg starts as a fresh cube.
			// GameEngine is told of the new type before SetCubeType is called.
			MatchRowFlag = false;
			MatchColumFlag = false;
			HaveDestroyed = false;
			
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, CubeType.EGG_2, this);
			
			SetSelectedType(0);
			_selected = false;
			
			SetCubeType(CubeType.EGG_2);

			
            DisplayCubeStarsEffect();

            GameEngine.GetInstance().NotifyEggGrowedAt(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
		}
		else if(_type == CubeType.EGG_2) {
				_eggGrowFlag = true;
			
			if(!_eggGrowFlag)
				return;
			_eggGrowFlag = false;
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			HaveDestroyed = false;
			
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, CubeType.EGG_3, this);
			
			SetSelectedType(0);
			_selected = false;
			
			SetCubeType(CubeType.EGG_3);
			
            DisplayCubeStarsEffect();
			
			GameEngine.GetInstance().NotifyEggGrowedAt(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
		}
		else if(_type == CubeType.EGG_3) {
			// The last egg stage is not kept on the board. It becomes EGG_4, is sent off as a
			// gather bullet, and the cube is destroyed.
			SetCubeType(CubeType.EGG_4);

			//gather
			GameObject gatherBullet = Instantiate(GatherBulletPrefab) as GameObject;
			// The bullet goes under the cube's grandparent and is placed just in front (z minus
			// 0.01). This keeps it drawn above the board while it outlives the destroyed cube.
			gatherBullet.transform.parent = transform.parent.parent;
				
			gatherBullet.transform.position = new Vector3(transform.position.x, 
					transform.position.y, transform.position.z - .01f);
			gatherBullet.transform.localScale = new Vector3(1, 1, 1);
			// FlyingGatherBulletNum counts bullets still in flight; it is raised here for each one
			// launched.
			GameEngine.GetInstance().FlyingGatherBulletNum ++;
						
			// The bullet's child named "s" holds the sprite that shows what is being collected.
			UISprite sprite = ((Transform)gatherBullet.transform.Find("s")).GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeEgg4";
			sprite.depth = 50;
			
			if(StageManager.GetInstance().IsGatherBird()) {
				// The bullet flies to the first of the four banner slots whose gather type is
				// EGG_4. If none matches, it gets no target or cube type.
				if(StageManager.GetInstance().GetGatherType(1) == CubeType.EGG_4) {
					GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
					p.cubeType = _type;
				}
				else if(StageManager.GetInstance().GetGatherType(2) == CubeType.EGG_4) {
					GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
					p.cubeType = _type;
				}
				else if(StageManager.GetInstance().GetGatherType(3) == CubeType.EGG_4) {
					GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
					p.cubeType = _type;
				}
				else if(StageManager.GetInstance().GetGatherType(4) == CubeType.EGG_4) {
					GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
					p.cubeType = _type;
				}
			}
			else {
				if(StageManager.GetInstance().GetGatherType(1) == CubeType.EGG_4) {
					GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
					p.cubeType = _type;
				}
				else if(StageManager.GetInstance().GetGatherType(2) == CubeType.EGG_4) {
					GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
					p.cubeType = _type;
				}
				else if(StageManager.GetInstance().GetGatherType(3) == CubeType.EGG_4) {
					GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
					p.cubeType = _type;
				}
				else if(StageManager.GetInstance().GetGatherType(4) == CubeType.EGG_4) {
					GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
					p.cubeType = _type;
				}
			}
			
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
		}
	}
	
	//flower===============================================
	public void DestroyMeFlower() {
		if(!IsFlowerCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// Flowers step 1 to 2 to 3 and turn toward the next stage on each hit. GameEngine gets
		// _type after ChangeCubeType, which is the new type.
		if(_type == CubeType.FLOWER_1) {
			StartFlowerRotate();
			
			ChangeCubeType(CubeType.FLOWER_2);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
		}
		else if(_type == CubeType.FLOWER_2) {
			StartFlowerRotate();
			
			ChangeCubeType(CubeType.FLOWER_3);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
		}
		else if(_type == CubeType.FLOWER_3) {
			// A level-3 flower is collected like a level-3 egg: a bullet flies to the first banner
			// slot expecting FLOWER_3, then the cube is destroyed.
			GameObject gatherBullet = Instantiate(GatherBulletPrefab) as GameObject;
			gatherBullet.transform.parent = transform.parent.parent;
				
			gatherBullet.transform.position = new Vector3(transform.position.x, 
					transform.position.y, transform.position.z - .01f);
			gatherBullet.transform.localScale = new Vector3(1, 1, 1);
			GameEngine.GetInstance().FlyingGatherBulletNum ++;
						
			UISprite sprite = ((Transform)gatherBullet.transform.Find("s")).GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeFlower3";
			sprite.depth = 50;
			
			
			if(StageManager.GetInstance().GetGatherType(1) == CubeType.FLOWER_3) {
				GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				p.cubeType = _type;
			}
			else if(StageManager.GetInstance().GetGatherType(2) == CubeType.FLOWER_3) {
				GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				p.cubeType = _type;
			}
			else if(StageManager.GetInstance().GetGatherType(3) == CubeType.FLOWER_3) {
				GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				p.cubeType = _type;
			}
			else if(StageManager.GetInstance().GetGatherType(4) == CubeType.FLOWER_3) {
				GatherBullet p =  gatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				p.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				p.cubeType = _type;
			}
			
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}
	
	public void DestroyMeHoneyPot() {
		if(!IsHoneyPotCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// The honey pot is never removed. It cycles 1 to 2 to 3 and back to 1, and only the hit
		// that wraps back to 1 grows honey nearby.
		if(_type == CubeType.HONEY_POT_1) {
			ChangeCubeType(CubeType.HONEY_POT_2);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
		}
		else if(_type == CubeType.HONEY_POT_2) {
			ChangeCubeType(CubeType.HONEY_POT_3);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
		}
		else if(_type == CubeType.HONEY_POT_3) {
			ChangeCubeType(CubeType.HONEY_POT_1);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
			
			GameEngine.GetInstance().GrowHoneyRandom(_xCo, _yCo);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}
	
	public void DestroyMeCandyBox() {
		if(!IsCandyBoxCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// Candy boxes cycle through four stages. The hit that wraps from 4 to 1 spawns candy, with
		// the last argument drawn from 1 to 6 (Random.Range excludes the upper bound for ints).
		if(_type == CubeType.CANDY_BOX_1) {
			ChangeCubeType(CubeType.CANDY_BOX_2);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
		}
		else if(_type == CubeType.CANDY_BOX_2) {
			ChangeCubeType(CubeType.CANDY_BOX_3);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
		}
		else if(_type == CubeType.CANDY_BOX_3) {
			ChangeCubeType(CubeType.CANDY_BOX_4);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
		}
		else if(_type == CubeType.CANDY_BOX_4) {
			ChangeCubeType(CubeType.CANDY_BOX_1);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
			
			GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, UnityEngine.Random.Range(1, 7));
		}
	}
	
	public void DestroyMeCandyPot() {
		if(!IsCandyPotCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// Levels 1 to 3 step up by one type value. This relies on each pot's levels being
		// consecutive values of CubeType.
		if(IsCandyPotCubeLevel1() || IsCandyPotCubeLevel2() || IsCandyPotCubeLevel3()) {
			ChangeCubeType(_type + 1);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
		}
		else if(IsCandyPotCubeLevel4()) {
			// At level 4, GameEngine is told before the pot's variant picks the candy and break
			// effect, and the object is destroyed last.
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			
			if(IsCandyPotCube1()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 1);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 1);
			}
			if(IsCandyPotCube2()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 2);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 2);
			}
			if(IsCandyPotCube3()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 3);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 3);
			}
			if(IsCandyPotCube4()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 4);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 4);
			}
			if(IsCandyPotCube5()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 5);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 5);
			}
			if(IsCandyPotCube6()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 6);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 6);
			}
			
			Destroy(this.gameObject);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}
	
	public void DestroyMeWindmill(int cType) {
		if(!IsWindmillCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// Each cType from 1 to 6 lights its own section once; a repeat hit on a lit section
		// changes nothing. Any new section sets the spin back to full speed.
		if(cType == 1 && !_windmillSec1Flag) {
			_windmillSec1Flag = true;
			_windmillSec1.alpha = 1f;
			
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if(cType == 2 && !_windmillSec2Flag) {
			_windmillSec2Flag = true;
			_windmillSec2.alpha = 1f;
			
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if(cType == 3 && !_windmillSec3Flag) {
			_windmillSec3Flag = true;
			_windmillSec3.alpha = 3f;
			
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if(cType == 4 && !_windmillSec4Flag) {
			_windmillSec4Flag = true;
			_windmillSec4.alpha = 4f;
			
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if(cType == 5 && !_windmillSec5Flag) {
			_windmillSec5Flag = true;
			_windmillSec5_1.alpha = 1f;
			_windmillSec5_2.alpha = 1f;
			
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if(cType == 6 && !_windmillSec6Flag) {
			_windmillSec6Flag = true;
			_windmillSec6.alpha = 1f;
			
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		
		// The windmill is destroyed only once all six section flags are set. Until then each hit
		// just refreshes the banner target.
		if(    _windmillSec1Flag && _windmillSec2Flag && _windmillSec3Flag
			&& _windmillSec4Flag && _windmillSec5Flag && _windmillSec6Flag) {
			//破坏完整
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			GameEngine.GetInstance().BirthAWindmillRandom(_xCo, _yCo, this.transform.position, 6);
			Destroy(this.gameObject);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}
	
	public void DestroyMeHat() {
		if(!IsHatCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// A hat is never destroyed here. Each hit spawns a hat piece whose variant argument (1 to
		// 6, or 0 for a normal hat) follows the hat's kind.
		if(IsHatCube1()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 1);
		}
		if(IsHatCube2()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 2);
		}
		if(IsHatCube3()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 3);
		}
		if(IsHatCube4()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 4);
		}
		if(IsHatCube5()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 5);
		}
		if(IsHatCube6()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 6);
		}
		if(IsHatCubeNormal()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 0);
		}
		
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}
	
	public void DestroyMePumpkin() {
		if(!IsPumpkinCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		// Pumpkins step 1 to 2 to 3 to 4 on each hit. A hit at level 4 starts the growth coroutine
		// instead of changing the type.
		if(_type == CubeType.PUMPKIN_1) {
			ChangeCubeType(CubeType.PUMPKIN_2);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
		}
		else if(_type == CubeType.PUMPKIN_2) {
			ChangeCubeType(CubeType.PUMPKIN_3);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
		}
		else if(_type == CubeType.PUMPKIN_3) {
			ChangeCubeType(CubeType.PUMPKIN_4);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);

            SniffSelectJump();
		}
		else if(_type == CubeType.PUMPKIN_4) {
			// The coroutine is started by its name as a string, so renaming GrowPumpkinCo without
			// updating this string would stop it from running.
			StartCoroutine("GrowPumpkinCo");
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}
	
	private IEnumerator GrowPumpkinCo() {
		// The loop runs for i = 4, 3 and 2, giving three pumpkins 0.1 seconds apart. After that
		// the pot drops back to PUMPKIN_2, not PUMPKIN_1.
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		
		for(int i = 4; i > 1; i --) {
			yield return new WaitForSeconds(0.1f);
		
			SniffSelectJump();
			
			GameEngine.GetInstance().GrowOnePumpkingRandom(_xCo, _yCo);
    	}
		
		ChangeCubeType(CubeType.PUMPKIN_2);
		GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
	}
	
	public void DestroyMeEggyPot() {
		if(!IsEggyPotCube())
			return;
		
		// Eggy pots skip CheckChainDestroy and count every hit. The fifth hit (level 5) starts the
		// coroutine.
		_eggyPotLevel ++;
		
		if(_eggyPotLevel > 4) {
			StartCoroutine("MakeEggyCo");
		}
	}
	
	private IEnumerator MakeEggyCo() {
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		
		for(int i = 4; i > 1; i --) {
			yield return new WaitForSeconds(0.1f);
		
			// The level goes down through 3, 2 and 1 as each of the three eggies grows, so the pot
			// ends at level 1.
			_eggyPotLevel = i - 1;
			
			GameEngine.GetInstance().GrowOneEggyRandom(_xCo, _yCo);
    	}
	}
	
	public void DestroyMeBallSpot() {
		if(!IsBallSpotCube())
			return;
		
		// Works like the eggy pot with a lower limit: the fourth hit starts MakeBallCo, which
		// grows three balls and leaves the level at 1.
		_ballSpotLevel ++;
		
		if(_ballSpotLevel > 3) {
			StartCoroutine("MakeBallCo");
		}
	}
	
	private IEnumerator MakeBallCo() {
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		
		for(int i = 4; i > 1; i --) {
			yield return new WaitForSeconds(0.1f);
		
			_ballSpotLevel = i - 1;
			
			GameEngine.GetInstance().GrowOneBallRandom(_xCo, _yCo);
    	}
	}
	
	public void DestroyMeSoap() {
		if(!IsSoapCube())
			return;
		
		if(CheckChainDestroy())
			return;
		
		MusicManager.GetInstance().PlaySE(MusicManager.SE_JELLY_BREAK);
		
		// A soap cube is not removed or changed here; each hit that gets past the chain check
		// spreads mud around its cell.
		GameEngine.GetInstance().BirthMudAround(_xCo, _yCo);
	}
	
}
