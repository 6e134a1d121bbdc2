/*
 * Spawns flying gather bullets from a cleared cell toward the matching gather slot in the top
 * banner, for each collectible kind the current stage gathers. It also sends honey bullets from
 * one cell toward randomly picked cubes, and destroys one kind of targetable cube at a given cell.
 * Each Birth method checks a StageManager gate, instantiates the shared gatherCandyBulletPrefab
 * beside _gamePanel, and searches gather slots 1 to 4 for its own type code. It then picks a
 * flight side from xCo and restyles the prefab's "s" child sprite. The WithTarget methods share
 * two lookup modes chosen by _userCubesReflection: a scan of allCubes by previous coordinates, or
 * a direct read of the cubesTypeReflection and cubesScriptReflection grids.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {
	
	/// <summary>
	/// Launches one bear gather bullet from cubePos toward the banner slot that collects type code
	/// 773. yCo is taken in but not read here.
	/// </summary>
	public void BirthABearRandom(int xCo,int yCo,Vector3 cubePos){
		// When the stage does not gather bears, nothing is spawned and there is no fallback
		// effect, so the cleared cube simply leaves no bullet.
		if(!StageManager.GetInstance().IsGatherBear())
			return;
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		// The bullet is parented to the panel's parent rather than to _gamePanel itself, so it
		// sits beside the board instead of inside it. Assigning Transform.parent keeps the world
		// transform, which is why the local scale is reset further down.
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "CubePanGather";
		
		// The world position is set first so that the bullet starts exactly over the cube.
		bullet.transform.position = cubePos;
		// The z offset is applied afterwards in the parent's local space. For example, a local z
		// of 0 becomes -10 while x and y stay over the cube.
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		// After reparenting, Unity adjusts local scale to preserve world scale, so this forces the
		// bullet back to the parent's own scale.
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// The slots are checked in order 1 to 4, and the first one holding 773 wins. If the same
		// code were in slots 2 and 3, only slot 2's banner icon is targeted. If no slot matches,
		// targetTransform keeps whatever the prefab carried.
		if(StageManager.GetInstance().GetGatherType(1) == 773)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 773)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 773)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 773)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		// The type code is stored on the bullet script alongside the target.
		bulletScript.cubeType = 773;
		// LeftFlag is false for xCo below 4 and true above 4. At exactly 4, Random.Range(1,3)
		// returns 1 or 2 because the integer maximum is exclusive, so LeftFlag is true about half
		// the time.
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;

		
		// The prefab's child named "s" carries the visible UISprite. Its sprite is swapped to the
		// bear icon and its depth set to the GAME_CLEAR_FRAME_COUNTS constant, and every Birth
		// method sets the same depth.
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubeBearGather";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
		
	}
	
	/// <summary>
	/// Same flow as the bear bullet but for type code 759, using the full windmill sprite. The
	/// cType argument is not consulted in this body.
	/// </summary>
	public void BirthAWindmillRandom(int xCo,int yCo,Vector3 cubePos,int cType){
		if(!StageManager.GetInstance().IsGatherWindmill())
		{
			return;
		}
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherWindmillBullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 759)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 759)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 759)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 759)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 759;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubeWindmill-full";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
		
		
	}
	
	/// <summary>
	/// Piggy variant: gated by IsGatherPiggy, targets the slot holding 747, and shows the piggy
	/// gather sprite.
	/// </summary>
	public void BirthAPiggyBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherPiggy())
		{
			return;
		}
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherPiggyBullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 747)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 747)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 747)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 747)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 747;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubePiggyGather";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
		
	}

	
	/// <summary>
	/// Spread-ice variant: gated by IsGatherSpreadIce, targets the slot holding 787, and uses the
	/// spread-ice sprite.
	/// </summary>
	public void BirthASpreadIceBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherSpreadIce())
		{
			return;
		}
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherSpreadIceBullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 787)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 787)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 787)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 787)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 787;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubeSpreadIce";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
	}
	
		
	/// <summary>
	/// Foam variant targeting type code 766's neighbour 666 in the banner. Unlike the others, its
	/// sprite depends on the cubeType argument.
	/// </summary>
	public void BirthAFoamBulletRandom(int xCo,int yCo,Vector3 cubePos, int cubeType){
		if(!StageManager.GetInstance().IsGatherFoam())
		{
			return;
		}
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherFoamBullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 666)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 666)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 666)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 666)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 666;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		// A cubeType of 0 selects the normal foam sprite; any other value is spliced into the
		// name. For example, cubeType 3 gives "CubeFoam_3_1". The bullet's cubeType field is still
		// 666 whatever this argument is.
		if(cubeType == 0)
			cubeColor.spriteName = "CubeFoam_normal_1";
		else
			cubeColor.spriteName = "CubeFoam_" + cubeType + "_1";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
		
	}
	
	/// <summary>
	/// Fixed-foam variant: gated by IsGatherFoamFix, targets the slot holding 702, and shows the
	/// fixed foam sprite.
	/// </summary>
	public void BirthAFoamFixBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherFoamFix())
		{
			return;
		}
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherFoamFixBullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 702)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 702)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 702)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 702)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 702;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubeFoam_Fix_1";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
		
	}
	
	/// <summary>
	/// Super-block variant: gated by IsGatherSuperBlock, targets the slot holding 663, and uses the
	/// super power sprite.
	/// </summary>
	public void BirthASuperBlockBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherSuperBlock())
		{
			return;
		}
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherSuperBlockBullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 663)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 663)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 663)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 663)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 663;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubePowerSuper";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
	}
	
	/// <summary>
	/// Bomb5 variant: gated by IsGatherBomb5, targets the slot holding 786, and uses the Bomb5
	/// power sprite.
	/// </summary>
	public void BirthABomb5BulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherBomb5())
		{
			return;
		}
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherBomb5Bullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 786)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 786)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 786)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 786)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 786;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubePowerBomb5";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
	}
	
	/// <summary>
	/// UFO variant for type code 751. It is one of two Birth methods that do something visible when
	/// the stage does not gather its kind.
	/// </summary>
	public void BirthAUFOBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherUFO())
		{
			// With no UFO gathering, the destroy effect plays at cubePos in place of a bullet, and
			// the method returns before any instantiation.
			PlayUFODestroyEffect(cubePos);
			return;
		}
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherUFOBullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 751)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 751)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 751)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 751)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 751;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubeUFOGather";
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
	}
	
	/// <summary>
	/// Eggy variant for type code 763. It differs from the rest only in resizing the sprite after
	/// swapping it.
	/// </summary>
	public void BirthAEggyBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherEggy())
			return;
		
		//birth a bulllet
		var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
		bullet.transform.parent = _gamePanel.transform.parent;
		bullet.name = "GatherEggyBullet";
		
		bullet.transform.position = cubePos;
		bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
		                                             ,bullet.transform.localPosition.y
		                                             ,bullet.transform.localPosition.z - 10);
		
		bullet.transform.localScale = new Vector3(1,1,1);
		
		//set target
		GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if(StageManager.GetInstance().GetGatherType(1) == 763)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if(StageManager.GetInstance().GetGatherType(2) == 763)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if(StageManager.GetInstance().GetGatherType(3) == 763)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if(StageManager.GetInstance().GetGatherType(4) == 763)
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;

		bulletScript.cubeType = 763;
		if( xCo < 4)
			bulletScript.LeftFlag = false;
		else if( xCo == 4)
			bulletScript.LeftFlag = Random.Range(1,3)==1;
		else
			bulletScript.LeftFlag = true;
		
		UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		cubeColor.spriteName = "CubeEggy-4";
		// NGUI's MakePixelPerfect resizes the widget to the new sprite's native size. This method
		// is the only one in this group that does so, which keeps the egg icon's dimensions
		// matched to its sprite.
		cubeColor.MakePixelPerfect();
		cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
	}
	
	/// <summary>
	/// Launches count ball bullets from the same cell toward the slot holding 745. When balls are
	/// not gathered, it plays the ball destroy effect once instead; cType is not read.
	/// </summary>
	public void BirthBallBulletRandom(int xCo,int yCo,Vector3 cubePos,int count, int cType){
		if(!StageManager.GetInstance().IsGatherBall())
		{
			PlayBallDestroyEffect(cubePos);
			return;
		}
		
		// Each iteration builds a full, independent bullet. A count of 0 or less spawns nothing,
		// and in that case no destroy effect plays either, because the gate already passed.
		for(int i=0;i<count;i++){
			//birth a bulllet
			var bullet = Instantiate(gatherCandyBulletPrefab) as GameObject ;
			bullet.transform.parent = _gamePanel.transform.parent;
			bullet.name = "GatherBallBullet";
			
			bullet.transform.position = cubePos;
			bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x
			                                             ,bullet.transform.localPosition.y
			                                             ,bullet.transform.localPosition.z - 10);
			
			bullet.transform.localScale = new Vector3(1,1,1);
			
			//set target
			GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
			if(StageManager.GetInstance().GetGatherType(1) == 745)
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			else if(StageManager.GetInstance().GetGatherType(2) == 745)
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			else if(StageManager.GetInstance().GetGatherType(3) == 745)
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			else if(StageManager.GetInstance().GetGatherType(4) == 745)
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			
			bulletScript.cubeType = 745;
			// Each bullet carries an Output of 1, so count bullets deliver count units in total.
			// For example, count 3 gives three bullets of 1 each.
			bulletScript.Output = 1;
			
			// The side choice is made per bullet, so at xCo 4 several balls from one cell can
			// split between left and right.
			if( xCo < 4)
				bulletScript.LeftFlag = false;
			else if( xCo == 4)
				bulletScript.LeftFlag = Random.Range(1,3)==1;
			else
				bulletScript.LeftFlag = true;
			
			UISprite cubeColor = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			cubeColor.spriteName = "CubeBallGather";
			cubeColor.depth = GAME_CLEAR_FRAME_COUNTS;
		}
		
	}
	
	/// <summary>
	/// Fires up to three honey bullets from cell (xCo, yCo), each toward a cube chosen by
	/// GetARandomFruitForHoney, and counts each one in FlyingHoneyNum.
	/// </summary>
	public void GrowHoneyRandom(int xCo,int yCo){
		
		//bullet
		for(int i=0;i<3;i++){
			
			int tarXCo,tarYCo;
			// The helper returns target coordinates through out parameters. They are used directly
			// as grid indices below, with no bounds check in this method.
			GetARandomFruitForHoney(out tarXCo,out tarYCo);
			
			// An empty target cell skips that shot without retrying, so fewer than three bullets
			// can fly. For example, one empty pick out of three yields two bullets.
			if(cubesScriptReflection[tarXCo,tarYCo] ==  null){
				continue;
			}
			
			//birth a bulllet
			var honeyBullet = Instantiate(honeyBulletPrefab) as GameObject ;
			// Unlike the gather bullets, the honey bullet is parented inside _gamePanel, so
			// board-local coordinates from GetCubePosition apply.
			honeyBullet.transform.parent = _gamePanel.transform;
			// The start point is the source cell's position. The next statement then pushes it 10
			// units back in local z, as with the gather bullets.
			honeyBullet.transform.localPosition = GetCubePosition(xCo,yCo);
			honeyBullet.transform.localPosition = new Vector3(honeyBullet.transform.localPosition.x
			                                                  ,honeyBullet.transform.localPosition.y
			                                                  ,honeyBullet.transform.localPosition.z - 10);
			
			HoneyBulletScript honeyBulletScript = honeyBullet.GetComponent(typeof(HoneyBulletScript)) as HoneyBulletScript;
			
			// The bullet type is set before the target is assigned.
			honeyBulletScript.SetBulletType(6);
			honeyBulletScript.SetTargetCube(cubesScriptReflection[tarXCo,tarYCo]);
			
			// The counter is incremented once per launched bullet through the singleton instance,
			// not once per call, so skipped shots do not count.
			GetInstance().FlyingHoneyNum ++;
			
		}
		
	}
	
	
	//---------Targetable Cubes------------//
	private void GrowPumpkinWithTarget(int xCo,int yCo){
		
		// Destroys the pumpkin cube at (xCo, yCo) if there is one. Without the reflection grids,
		// it scans every live cube for one whose previous coordinates match.
		if(_userCubesReflection == false){
			foreach(GameObject tCube in allCubes){
				GameCube tgCube= tCube.GetComponent(typeof(GameCube)) as GameCube;
				// The match uses GetPrevX and GetPrevY, not the current position. Out-of-range
				// coordinates are not rejected in this mode; they simply match no cube.
				if(tgCube.GetPrevX() == xCo && tgCube.GetPrevY() == yCo){
					if(tgCube.IsPumpkinCube()){
						tgCube.DestroyMeByPower();
						// Stopping after the first destroyed pumpkin means at most one cube is
						// destroyed per call. A non-pumpkin cube at the same coordinates does not
						// stop the scan.
						break;
					}
				}
			}
		}
		else{
			
			//boundary check
			if( xCo>= row || xCo < 0)
				return;
			// In grid mode, coordinates outside 0..row-1 or 0..colum-1 return without effect. For
			// example, xCo equal to row is rejected before any array read.
			if( yCo >= colum || yCo <0)
				return;
			
			//start destroy
			if(cubesTypeReflection[xCo,yCo] > 0){
				// A positive type code alone is not enough; the script slot must also be filled
				// before the cube is type-checked and destroyed.
				if(cubesScriptReflection[xCo,yCo] != null){
					GameCube tgCube= cubesScriptReflection[xCo,yCo];
					if(tgCube.IsPumpkinCube() ){
						tgCube.DestroyMeByPower();
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Honey-pot counterpart of the pumpkin method, with the same two lookup modes, the same bounds
	/// rules and the same single-destroy behaviour in scan mode.
	/// </summary>
	private void GrowHoneyPotWithTarget(int xCo,int yCo){
		
		if(_userCubesReflection == false){
			foreach(GameObject tCube in allCubes){
				GameCube tgCube= tCube.GetComponent(typeof(GameCube)) as GameCube;
				if(tgCube.GetPrevX() == xCo && tgCube.GetPrevY() == yCo){
					if(tgCube.IsHoneyPotCube()){
						tgCube.DestroyMeByPower();
						break;
					}
				}
			}
		}
		else{
			
			//boundary check
			if( xCo>= row || xCo < 0)
				return;
			if( yCo >= colum || yCo <0)
				return;
			
			//start destroy
			if(cubesTypeReflection[xCo,yCo] > 0){
				if(cubesScriptReflection[xCo,yCo] != null){
					GameCube tgCube= cubesScriptReflection[xCo,yCo];
					if(tgCube.IsHoneyPotCube() ){
						tgCube.DestroyMeByPower();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Washer counterpart. Only a cube reporting IsWasherCube at the cell is destroyed by power;
	/// other cube kinds there are left alone.
	/// </summary>
	private void GrowWasherWithTarget(int xCo,int yCo){
		if(_userCubesReflection == false){
			foreach(GameObject tCube in allCubes){
				GameCube tgCube= tCube.GetComponent(typeof(GameCube)) as GameCube;
				if(tgCube.GetPrevX() == xCo && tgCube.GetPrevY() == yCo){
					if(tgCube.IsWasherCube()){
						tgCube.DestroyMeByPower();
						break;
					}
				}
			}
		}
		else{
			
			//boundary check
			if( xCo>= row || xCo < 0)
				return;
			if( yCo >= colum || yCo <0)
				return;
			
			//start destroy
			if(cubesTypeReflection[xCo,yCo] > 0){
				if(cubesScriptReflection[xCo,yCo] != null){
					GameCube tgCube= cubesScriptReflection[xCo,yCo];
					if(tgCube.IsWasherCube() ){
						tgCube.DestroyMeByPower();
						
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Eggy counterpart, destroying a cube that reports IsEggyCube at the given cell through either
	/// the allCubes scan or the grid lookup.
	/// </summary>
	private void GrowEggyWithTarget(int xCo,int yCo){
		if(_userCubesReflection == false){
			foreach(GameObject tCube in allCubes){
			GameCube tgCube= tCube.GetComponent(typeof(GameCube)) as GameCube;
			if(tgCube.GetPrevX() == xCo && tgCube.GetPrevY() == yCo){
				if(tgCube.IsEggyCube()){
					tgCube.DestroyMeByPower();
					break;
				}
			}
		}
		}
		else{
			
			//boundary check
			if( xCo>= row || xCo < 0)
				return;
			if( yCo >= colum || yCo <0)
				return;
			
			//start destroy
			if(cubesTypeReflection[xCo,yCo] > 0){
				if(cubesScriptReflection[xCo,yCo] != null){
					GameCube tgCube= cubesScriptReflection[xCo,yCo];
					if(tgCube.IsEggyCube() ){
						tgCube.DestroyMeByPower();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Ball-spot counterpart, with the same scan-or-grid choice driven by _userCubesReflection and
	/// the same bounds check in grid mode.
	/// </summary>
	private void GrowBallSpotWithTarget(int xCo,int yCo){
		if(_userCubesReflection == false){
			foreach(GameObject tCube in allCubes){
				GameCube tgCube= tCube.GetComponent(typeof(GameCube)) as GameCube;
				if(tgCube.GetPrevX() == xCo && tgCube.GetPrevY() == yCo){
					if(tgCube.IsBallSpotCube()){
						tgCube.DestroyMeByPower();
						break;
					}
				}
			}
		}
		else{
			
			//boundary check
			if( xCo>= row || xCo < 0)
				return;
			if( yCo >= colum || yCo <0)
				return;
			
			//start destroy
			if(cubesTypeReflection[xCo,yCo] > 0){
				if(cubesScriptReflection[xCo,yCo] != null){
					GameCube tgCube= cubesScriptReflection[xCo,yCo];
					if(tgCube.IsBallSpotCube() ){
						tgCube.DestroyMeByPower();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Eggy-pot counterpart. In scan mode, the loop breaks only once an egg pot has actually been
	/// destroyed.
	/// </summary>
	private void GrowEggyPotWithTarget(int xCo,int yCo){
		if(_userCubesReflection == false){
			foreach(GameObject tCube in allCubes){
				GameCube tgCube= tCube.GetComponent(typeof(GameCube)) as GameCube;
				if(tgCube.GetPrevX() == xCo && tgCube.GetPrevY() == yCo){
					if(tgCube.IsEggyPotCube()){
						tgCube.DestroyMeByPower();
						break;
					}
				}
			}
		}
		else{
			
			//boundary check
			if( xCo>= row || xCo < 0)
				return;
			if( yCo >= colum || yCo <0)
				return;
			
			//start destroy
			if(cubesTypeReflection[xCo,yCo] > 0){
				if(cubesScriptReflection[xCo,yCo] != null){
					GameCube tgCube= cubesScriptReflection[xCo,yCo];
					if(tgCube.IsEggyPotCube() ){
						tgCube.DestroyMeByPower();
					}
				}
			}
		}
	}
	//---------Targetable Cubes------------////
}
