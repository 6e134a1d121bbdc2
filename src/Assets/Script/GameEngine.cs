/*
 * Runs the end-of-stage sequences and picks random target cells for the board. ShowLoseDialog
 * stops play and starts a timed coroutine. That coroutine, like the victory one, spawns zero-scale
 * sprites under _powerPanel, waits, then clears its busy flag and hands off to the failed window
 * or GameView. FireSplashBullets turns leftover moves into bullets aimed at cells from
 * GetARandomFruit, and credits gather progress for each. The GetARandom* methods share one
 * pattern: up to 1000 random samples inside the current window, then a linear scan of allCubes.
 * ResetBackgroundBlockFlags clears per-cell and per-cube destroy flags before such a pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Umeng;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Returns at once after setting the state; the animation and the failed window come later,
	/// over several frames, from ShowLoseDialogCo.
	/// </summary>
	public void ShowLoseDialog()
	{
		_pendingCheckFruitsMoveFlag = false;
		// Started by its string name, so renaming ShowLoseDialogCo fails at run time and not at
		// compile time.
		StartCoroutine("ShowLoseDialogCo");
		MessageWindow.GetInstance().CloseOutMovesWindow();
		_gamePlaying = false;
	}
	
	/// <summary>
	/// _loseAnimingFlag stays true for the whole sequence: 0.3 + 0.3 + 0.2 + 0.3 + 2.4 = 3.5
	/// seconds of waits before StageFailed is called. If the coroutine is stopped before its end,
	/// the flag is not cleared here.
	/// </summary>
	IEnumerator ShowLoseDialogCo(){
		_loseAnimingFlag = true;
		float magicX = _powerPanel.transform.localPosition.x;	
		float magicY = _powerPanel.transform.localPosition.y;	
		MusicManager.GetInstance().PlaySE(8,100,3);
		
		GameObject obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		// The parent must be set before localPosition. Setting parent keeps the world position, so
		// a localPosition set first would be reinterpreted under the new parent.
		obj.transform.parent = _powerPanel.transform;
		// At zero scale the sprite is invisible until something else scales it up; all of its
		// timing comes from the component fields set below.
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(340-magicX,420-magicY,-10);
		SpriteUpInDownOut1 script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Failed_2";
		script.Depth = 30;
		script.InYOffsetPos = -60;
		script.LastTime = 2;
		yield return new WaitForSeconds(0.3f);
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(340-magicX,520-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Failed_1";
		script.Depth = 34;
		script.InYOffsetPos = GAME_CLEAR_FRAME_COUNTS;
		script.LastTime = 1.7f;
		// Three 0.1 s waits add up to a 0.3 s pause before the burst of bubble sprites.
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.1f);
		
		// Seven identical Fish_1_pao sprites are spawned in the same frame, differing only in
		// position. The victory sequence uses the same seven positions with LastTime 1.3 instead
		// of 1.5.
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(353-magicX,368-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.5f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(162-magicX,401-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.5f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(351-magicX,487-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.5f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(532-magicX,498-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.5f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(113-magicX,289-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.5f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(557-magicX,340-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.5f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(292-magicX,607-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.5f;
		
		// A 0.2 s gap separates the bubble burst from the FailText2 sprite.
		yield return new WaitForSeconds(0.2f);
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(320-magicX,320-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "FailText2";
		script.Depth = 36;
		script.InYOffsetPos = -80;
		script.LastTime = 1.3f;		
		
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.1f);
		
		// This final 2.4 s wait covers the sprites' lifetimes, whose LastTime values are at most
		// 2, before the failed window opens.
		yield return new WaitForSeconds(2.4f);

		// The flag is cleared before StageFailed, so code polling it sees the animation as done by
		// the time the window appears.
		_loseAnimingFlag = false;
		MessageWindow.GetInstance().StageFailed(true);
		AdBannerManager.GetInstance().ShowInterstitialAD();	
		// The level name is built from the current stage number, e.g. stage 12 reports "Level 12".
		GA.FailLevel("Level "+UserManager.GetInstance().Stage);
	}
	
		
	/// <summary>
	/// _victoryDialogAniming stays true across 0.4 + 0.2 + 2.3 = 2.9 seconds of waits. Only after
	/// that is GameView.StageVictory called.
	/// </summary>
	IEnumerator ShowVictoryDialogCo(){
		_victoryDialogAniming = true;
		float magicX = _powerPanel.transform.localPosition.x;	
		float magicY = _powerPanel.transform.localPosition.y;	
		MusicManager.GetInstance().PlaySE(9,100,1);
		
		GameObject obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		// Coordinates are panel-relative in the same way as the lose sequence, through magicX and
		// magicY.
		obj.transform.localPosition = new Vector3(320-magicX,400-magicY,-10);
		SpriteUpInDownOut1 script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Victory_1";
		script.Depth = 30;
		script.InYOffsetPos = -40;
		script.LastTime = 1.7f;
		yield return new WaitForSeconds(0.4f);
		
		
		
		
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(320-magicX,365-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Victory_2";
		script.Depth = 34;
		// Victory_2 is the only sprite here given a positive InYOffsetPos, 90; the others use
		// negative values.
		script.InYOffsetPos = 90;
		script.LastTime = 1.3f;
		
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(353-magicX,368-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.3f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(162-magicX,401-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.3f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(351-magicX,487-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.3f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(532-magicX,498-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.3f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(113-magicX,289-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.3f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(557-magicX,340-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.3f;
		
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		obj.transform.localPosition = new Vector3(292-magicX,607-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Fish_1_pao";
		script.Depth = 36;
		script.InYOffsetPos = -50;
		script.LastTime = 1.3f;
		
		yield return new WaitForSeconds(0.2f);
		obj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
		obj.transform.parent = _powerPanel.transform;
		obj.transform.localScale = new Vector3(0,0,0);
		// VictoryFish is placed highest, at y 680, and gets Depth 29, the lowest depth used in the
		// victory sprites.
		obj.transform.localPosition = new Vector3(320-magicX,680-magicY,-10);
		script = obj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "VictoryFish";
		script.Depth = 29;
		script.InYOffsetPos = -60;
		script.LastTime = 1.0f;
		
		// This wait lets the last sprites run out before StageVictory is called.
		yield return new WaitForSeconds(2.3f);
		
		_victoryDialogAniming = false;
		GameView.GetInstance().StageVictory();		
	}
	
	/// <summary>
	/// Converts leftover moves into bullets, at most 10 per call. With 14 moves it fires 10 and
	/// leaves 4; with 3 moves it fires 3 and leaves 0. Each shot waits 0.02 s, so ten shots take at
	/// least 0.2 s.
	/// </summary>
	IEnumerator FireSplashBullets(){
		int i = 0;
		// The per-cell and per-cube destroy flags are cleared once, before any bullet is fired.
		ResetBackgroundBlockFlags();
		while(StageManager.GetInstance().StageMoves > 0 && i < 10){
			// The move is taken before the target is chosen, so the loop condition always sees the
			// remaining count.
			StageManager.GetInstance().StageMoves--;
			int xx,yy;
			// This expects a cube back. GetARandomFruit returns null when no cube in the window or
			// in allCubes passes its checks.
			GameObject tempTarget = GetARandomFruit(out xx,out yy);
			GameCube cubeScript = tempTarget.GetComponent(typeof(GameCube)) as GameCube;
			
			GameObject splashBullet = GameObject.Instantiate(splashBulletPrefab) as GameObject;
			splashBullet.transform.parent = _gamePanel.transform;	
			splashBullet.name = "SplashBullet";
			// The world position is copied from the moves counter in the top banner. Local z is
			// then shifted by -10, keeping x and y.
			splashBullet.transform.position = GameTopBannerView.GetInstance().targetMovesObj.transform.position;
			splashBullet.transform.localPosition = new Vector3(splashBullet.transform.localPosition.x,splashBullet.transform.localPosition.y,splashBullet.transform.localPosition.z-10);
			splashBullet.transform.localScale = new Vector3(1,1,1);
			SplashBulletScript bulletScript = splashBullet.GetComponent(typeof(SplashBulletScript)) as SplashBulletScript;
			bulletScript.TargetPos = cubeScript.transform.position;
			bulletScript.PowerFlag = -2;
			bulletScript.CubeScript= cubeScript;
			
			MusicManager.GetInstance().PlaySE(12,100,3);
			
			// The amount is the stage's total gather target times SPLASH_BULLET_GATHER_RATIO,
			// truncated to an int. It is never below 1: a product of 0.8 truncates to 0 and is
			// raised to 1, while 37.9 becomes 37.
			int tempAmt = (int)(StageData.GetInstance().GetTotalGatherTarget()* SPLASH_BULLET_GATHER_RATIO);
			if(tempAmt<=0){
				tempAmt = 1;
			}
			StageManager.GetInstance().AddGatherTypeN(StageData.GetInstance().GetGatherType(1),tempAmt);
			yield return new WaitForSeconds(0.02f);
			// The moves display is refreshed after the wait, so it catches up with the decrement
			// made at the top of the loop.
			GameTopBannerView.GetInstance().UpdateMoves();
			
			i++;
		}
	}
	
	public bool DestroyCubeCurrentFrameFlag{
		get{
			return destroyCubeCurrentFrameFlag;
		}
		set{
			destroyCubeCurrentFrameFlag = value;
		}
	}
	
	/// <summary>
	/// Skips null slots in allCubes and scans every entry even after a match. The result is true if
	/// at least one cube reports IsPowerCube.
	/// </summary>
	bool HavePowerFruits()
	{
		bool haveFlag = false;
		foreach(GameObject obj in allCubes){
			if(obj == null) continue;
			GameCube sc = obj.GetComponent(typeof(GameCube)) as GameCube;
			if(sc.IsPowerCube()){
				haveFlag = true;				
			}
		}
		return haveFlag;
	}
	/// <summary>
	/// HaveSplashBulletFlying treats any value above zero as bullets still in flight.
	/// </summary>
	public int SplashBulletNum{
		get{
			return splashBulletNum;
		}
		set{
			splashBulletNum = value;
		}
	}
	
	bool HaveSplashBulletFlying(){
		return SplashBulletNum >0;
	}
	
	/// <summary>
	/// Walks the children of _gamePanel rather than allCubes, skipping children with no GameCube,
	/// such as the SplashBullet objects parented there. It resets _superBombTargetPowerType to -1
	/// first. Each power cube found gets DestroyMeBySuperPower(false), and the method returns
	/// whether any was found.
	/// </summary>
	bool InvokeAllPowerCubes()
	{
		bool haveFlag = false;
		_superBombTargetPowerType = -1;
		int amount = _gamePanel.transform.childCount;
		for(int i=0;i<amount;i++){
			GameCube sc = _gamePanel.transform.GetChild(i).GetComponent(typeof(GameCube)) as GameCube;
			if(sc == null) continue;
			if(sc.IsPowerCube()){
				haveFlag = true;				
				sc.DestroyMeBySuperPower(false);
			}
		}
		return haveFlag;
	}
	
	/// <summary>
	/// True only while splash time is active and HavePowerSplashing reports activity; outside
	/// splash time it is false without calling HavePowerSplashing.
	/// </summary>
	public bool SplashingCubes{
		get{
			if(_splashTime == false) return false;
			if(HavePowerSplashing()==true) return true;
			return false;
		}
	}

	public bool TrapBulletFlying {
		get {
			// Transform.Find without a slash looks only at direct children, by the default clone
			// name. A bullet that is renamed, or nested deeper, is not detected.
			if (_gamePanel.transform.Find ("cubeTrappedBullet(Clone)") != null)
				return true;
			return false;
		}
	}

	public bool Splashing
	{
		get{
			return _splashTime;
		}
	}
	
	/// <summary>
	/// The row argument is mirrored as 10 - r, so r = 3 checks board row 7. The result must be a
	/// valid row index of _cubeData. Every power cube in that row is sent to fly to a random fruit.
	/// </summary>
	public void CheckPowerFruitFlyAgain(int r)
	{
		r = 10-r;
		for(int i=0;i<colum;i++){
			if(_cubeData[r,i] == null) continue;
			GameCube _gcb = (GameCube)_cubeData[r,i].GetComponent(typeof(GameCube));
			if(_gcb.IsPowerCube() == true){
				_gcb.FruitPowerFlyToRandomFruit();
			}
		}
	}
		
	
	/// <summary>
	/// Row power is invoked before column power at the same cell.
	/// </summary>
	public void NotifySplashAt(int xCo,int yCo)
	{
		InvokeRowPowerAt(xCo,yCo);
		InvokeColumPowerAt(xCo,yCo);
	}
	
	/// <summary>
	/// Samples rows from _currentWindowStartRow up to, but not including, _currentWindowStartRow +
	/// CURRENT_WINDOW_HEIGHT, since integer Random.Range excludes the maximum, and columns 0 to
	/// colum - 1. It skips empty cells, non-normal targets and pumpkin targets. With 81 cells and
	/// one eligible, missing it 1000 times has odds near (80/81)^1000, about 5 in a million. After
	/// that the first eligible cube in allCubes is returned, or null if none passes.
	/// </summary>
	public GameObject GetARandomFruitForBeans(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonNormalTargetCube() == true) continue;
			if(_gc.PumpkinTarget) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonNormalTargetCube() == true) continue;
				if(_gc.PumpkinTarget) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return obj;			
			}
		}else{
			
			// On stage 3 with stage3PowerFlag set, the sampled coordinates are replaced by row 1,
			// column 3. The object there is returned without re-running the checks above.
			if(UserManager.GetInstance().Stage == 3 && stage3PowerFlag == true){
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo,yCo];
		}
		
		
		return null;
	}

	/// <summary>
	/// Same sampling and fallback as GetARandomFruitForBeans, but pumpkin targets are allowed; the
	/// stage-3 override still applies.
	/// </summary>
	public GameObject GetARandomFruitForBall(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonNormalTargetCube() == true) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonNormalTargetCube() == true) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return obj;			
			}
		}else{
			
			if(UserManager.GetInstance().Stage == 3 && stage3PowerFlag == true){
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo,yCo];
		}
		
		
		return null;
	}
	
	/// <summary>
	/// Same checks as GetARandomFruitForBall, with no stage-3 override.
	/// </summary>
	public GameObject GetARandomFruitForEggy(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonNormalTargetCube() == true) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonNormalTargetCube() == true) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return obj;			
			}
		}else{
			return _cubeData[xCo,yCo];
		}
		
		
		return null;
	}
	
	/// <summary>
	/// Returns the background block object at the chosen cell, not the cube. The random pass skips
	/// cells that are fully mud, single walls, empty or flagged by IsNonMudTargetCube. The fallback
	/// scan applies only the IsNonMudTargetCube check, so it can pick a cell that the random pass
	/// would reject.
	/// </summary>
	public GameObject GetARandomBlockForMud(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			if(StageManager.GetInstance().BackgroundMudAll(xCo,yCo)) continue;
			if(StageManager.GetInstance().BackgroundWallSingle(xCo,yCo)) continue;
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonMudTargetCube() == true) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonMudTargetCube() == true) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return _backgroundBlockObjs[xCo,yCo];			
			}
		}else{
			return _backgroundBlockObjs[xCo,yCo];
		}		
		return null;
	}
	
	/// <summary>
	/// Identical in checks and in the stage-3 override to GetARandomFruitForBall.
	/// </summary>
	public GameObject GetARandomFruitForHoney(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonNormalTargetCube() == true) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonNormalTargetCube() == true) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return obj;			
			}
		}else{
			
			if(UserManager.GetInstance().Stage == 3 && stage3PowerFlag == true){
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo,yCo];
		}
		
		
		return null;
	}	
	
	/// <summary>
	/// Eligibility comes from IsNonBossTargetCube instead of IsNonNormalTargetCube; the fallback
	/// and the stage-3 override are otherwise the same.
	/// </summary>
	public GameObject GetARandomFruitForBoss(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonBossTargetCube() == true) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonBossTargetCube() == true) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return obj;			
			}
		}else{
			
			if(UserManager.GetInstance().Stage == 3 && stage3PowerFlag == true){
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo,yCo];
		}
		
		
		return null;
	}
	
	/// <summary>
	/// Uses normal-target eligibility and the stage-3 override, and does not exclude pumpkin
	/// targets.
	/// </summary>
	public GameObject GetARandomFruitForPumpkin(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonNormalTargetCube() == true) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonNormalTargetCube() == true) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return obj;			
			}
		}else{
			
			if(UserManager.GetInstance().Stage == 3 && stage3PowerFlag == true){
				xCo = 1;
				yCo = 3;
			}
			return _cubeData[xCo,yCo];
		}
		
		
		return null;
	}
	
	/// <summary>
	/// Plain variant with normal-target eligibility and no stage-3 override; FireSplashBullets
	/// picks its bullet targets through it.
	/// </summary>
	public GameObject GetARandomFruit(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonNormalTargetCube() == true) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonNormalTargetCube() == true) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return obj;			
			}
		}else{
			return _cubeData[xCo,yCo];
		}		
		return null;
	}
	
	/// <summary>
	/// Same checks and fallback as GetARandomFruit.
	/// </summary>
	public GameObject GetARandomFruitForPower(out int xCo,out int yCo){
		bool isOK = false;
		int deadCount = 0 ;
		xCo =yCo=0;
		while(deadCount < 1000){
			deadCount ++;
			xCo = Random.Range(_currentWindowStartRow,_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);
			yCo = Random.Range(0,colum);
			if(_cubeData[xCo,yCo] == null) continue;
			GameCube _gc = (GameCube)_cubeData[xCo,yCo].GetComponent(typeof(GameCube));
			if(_gc.IsNonNormalTargetCube() == true) continue;
			isOK = true;
			break;
		}	
		if(isOK == false){
			foreach(GameObject obj in allCubes){
				GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
				if(_gc.IsNonNormalTargetCube() == true) continue;
				xCo = _gc.GetCOX();
				yCo = _gc.GetCOY();	
				return obj;			
			}
		}else{
			return _cubeData[xCo,yCo];
		}	
		return null;
	}
	
	public void NotifySplashTimeStart()
	{
		_splashTime = true;
		_splashTimeIndex = 0;
		// The number of splash steps is fixed at the moves left at this moment. For example, 7
		// remaining moves give _splashMaxStep 7, with the index restarting at 0.
		_splashMaxStep = StageManager.GetInstance().StageMoves;
	}
	
	public void ResetBackgroundBlockFlags()
	{
		// Covers row by colum cells, so all three flag grids must be at least that size.
		for(int i=0;i<row;i++){
			for(int j=0;j<colum;j++){
				backgroundBlockDestroyFlag[i,j] = false;
				_backgroundFrameBorderRightDestroyFlag[i,j] = false;
				_backgroundFrameBorderBottomDestroyFlag[i,j] = false;		
					
			}
		}
		
		// Two separate passes over allCubes: the first sets PowerFruitsLiveOneStepFlag on every
		// cube, and the second clears both destroyed flags. These entries are not null-checked,
		// unlike in HavePowerFruits.
		foreach(GameObject obj in allCubes){
			GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
			_gc.PowerFruitsLiveOneStepFlag = true; 
		}
		foreach(GameObject obj in allCubes){
			GameCube _gc = (GameCube)obj.GetComponent(typeof(GameCube));
			
			_gc.HaveDestroyedByPower = false;
			_gc.HaveDestroyed = false;
		} 
	}
}
