/*
 * Handles board updates after a move and what happens when a cube lands on a cell.
 * CheckFruitsMoving runs only while _checkFruitsMovingFlag is raised. It calls each board step in
 * a fixed order and then tries to move up to two trapped fruits to a random free orthogonal
 * neighbour. CubeAtPosition is called when a cube reaches a cell. It either keeps the cube falling
 * or sliding, or records it in _data/_cubeData and then resolves swaps, power-cube pairs and move
 * counting. Once nothing is moving it runs the victory and lose checks. The two methods share
 * state: CubeAtPosition raises _checkFruitsMovingFlag when a user drag is charged a move, and it
 * also sets _pendingCheckFruitsMoveFlag.
 */
using UnityEngine;
using System.Collections;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Scans every cell the stage marks as a sun background. For each valid fruit among the eight
	/// surrounding cells, it spawns one magic-power piece at the sun cell and aims it at that
	/// fruit. IsValidFruit receives out-of-range neighbours such as row -1 on edge cells, so it
	/// must reject them.
	/// </summary>
	public void CheckSunOutput(){
		GameObject go;
		Vector3 tempV;
		KingBoosterPowerPieceScript kbppScript;
		//20150314 added/////////////////////////////////////////////////////////
		//这个函数的逻辑是有背景示意太阳的格子，附近的水果会发出小魔法曲线炸弹
		//飞向示意太阳的格子
		for(int i=0;i<this.row;i++)
		{
			for(int j=0;j<this.colum;j++)
			{
				if(StageManager.GetInstance().BackgroundSun(i,j))
				{
					for(int k=i-1;k<=i+1;k++){
						for(int l=j-1;l<=j+1;l++){
							if(IsValidFruit(k,l)){
								// The centre cell is skipped, so a sun cell fires at most eight
								// pieces, one per neighbouring fruit.
								if(k==i&&l==j){
								}else{
									go=GameObject.Instantiate(magicPowerPiecePrefab) as GameObject;						
									go.transform.parent=this._gamePanel.transform;
									go.name = "MagicPower";
									go.transform.localPosition=GetCubePosition(i,j);
									go.transform.localScale=new Vector3(1,1,1);
									// localPosition was just set to the sun cell, so tempV points
									// from the target neighbour back to the sun cell.
									tempV=go.transform.localPosition-GetCubePosition(k,l);
									// Atan only returns -90..90 degrees, so for negative x the
									// angle is shifted by -180. For example, tempV=(-1,1) gives
									// Atan(-1)=-45, then -225, which is the same as 135 degrees.
									// When x is 0, y/0 is infinite and Atan gives ±90.
									if(tempV.x>=0){
										go.transform.Rotate(new Vector3(0,0,1),Mathf.Atan(tempV.y/tempV.x)*180/3.1415926f);
									}else{
										go.transform.Rotate(new Vector3(0,0,1),Mathf.Atan(tempV.y/tempV.x)*180/3.1415926f-180);
									}
									
									// The piece receives the neighbour's position as its target,
									// power flag 6, and the neighbour's cube object from
									// _cubeData.
									kbppScript=go.GetComponent(typeof(KingBoosterPowerPieceScript)) as KingBoosterPowerPieceScript;
									kbppScript.TargetPos=GetCubePosition(k,l);
									kbppScript.PowerFlag=6;
									kbppScript.CubeObj=_cubeData[k,l];
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Gathers every cube in allCubes whose GameCube reports IsBombCube into a separate list, then
	/// calls UpdateBombCounter on each one in a second pass.
	/// </summary>
	public void CheckBombCounter(){
		GameCube tempGs;
		int tempInt,tempInt2;
		ArrayList tempAL=new ArrayList();
		foreach(GameObject go in allCubes){
			tempGs=go.GetComponent(typeof(GameCube)) as GameCube;
			if(tempGs.IsBombCube()){
				tempAL.Add(go);
			}
		}
		// With no bomb cubes on the board, nothing is updated.
		if(tempAL.Count<=0){
			return ;
		}
		for(int i=0;i<tempAL.Count;i++){
			tempGs=(tempAL[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			tempInt=tempGs.GetCOX();
			tempInt2=tempGs.GetCOY();
			tempGs.UpdateBombCounter();
		}
	}

	/// <summary>
	/// Runs the post-move board steps once for each time _checkFruitsMovingFlag is raised. The flag
	/// is cleared before the steps, so a step that raises it again leaves it true for a later call.
	/// </summary>
	public void CheckFruitsMoving()
	{
		if (!_checkFruitsMovingFlag) {
			return;
		}
		_checkFruitsMovingFlag = false;
		// The steps run in this order, and each one works on the board as the previous step left
		// it. Sun pieces and bomb counters come after all the movement-style steps.
		CheckBugDuplicate ();
		CheckPigDuplicate ();
		CheckSpreadIceSpread ();
		CheckArrowMove ();
		CheckColorTypeChange ();
		CheckMuskMove ();
		CheckSandMove ();
		CheckDMuskJump ();
		CheckPiggyJump ();
		CheckSunOutput ();
		CheckBombCounter ();
		// In BLOCKS_POWER_BOMB3 mode the boss attack replaces the trapped-fruit moves, and
		// _trappedFruit1/2 are left alone.
		if (StageManager.GetInstance ().StageMode == BLOCKS_POWER_BOMB3) {
			CheckBossAttack ();
			return;
		}
		GameCube tempGSript;
		int i;
		if (this._trappedFruit1 != null) {
			tempGSript = this._trappedFruit1.GetComponent (typeof(GameCube)) as GameCube;
			// With int arguments Random.Range excludes the upper bound, so i starts at 1..4. The
			// loop tries up to four directions in cyclic order, for example a start of 3 tries
			// 3,4,1,2. Case 1 is COY-1, 2 is COX+1, 3 is COY+1 and 4 is COX-1. Setting j to 10
			// ends the loop after the first successful move, so the fruit moves at most one cell.
			i = Random.Range (1, 5);
			for (int j = 0; j < 4; j++) {
				switch(i){
				case 1:
					if (this.CheckFruitCanMoveTo (tempGSript.GetCOX (), tempGSript.GetCOY () - 1)) {
						this.MoveFruitsTo (this._trappedFruit1, tempGSript.GetCOX (), tempGSript.GetCOY () - 1);
						j = 10;
					}
					break;
				case 2:
					if (this.CheckFruitCanMoveTo (tempGSript.GetCOX () + 1, tempGSript.GetCOY ())) {
						this.MoveFruitsTo (this._trappedFruit1, tempGSript.GetCOX () + 1, tempGSript.GetCOY ());
						j = 10;
					}
					break;
				case 3:
					if (this.CheckFruitCanMoveTo (tempGSript.GetCOX (), tempGSript.GetCOY () + 1)) {
						this.MoveFruitsTo (this._trappedFruit1, tempGSript.GetCOX (), tempGSript.GetCOY () + 1);
						j = 10;
					}
					break;
				case 4:
					if (this.CheckFruitCanMoveTo (tempGSript.GetCOX () - 1, tempGSript.GetCOY ())) {
						this.MoveFruitsTo (this._trappedFruit1, tempGSript.GetCOX () - 1, tempGSript.GetCOY ());
						j = 10;
					}
					break;
				}
				i++;
				if(i>4)
				{
					i=1;
				}
			}
		}
		// The second trapped fruit gets its own random starting direction and is tried whether or
		// not the first one moved.
		if (this._trappedFruit2 != null) {
			tempGSript = this._trappedFruit2.GetComponent (typeof(GameCube)) as GameCube;
			i = Random.Range (1, 5);
			for (int j = 0; j < 4; j++) {
				switch(i){
				case 1:
					if (this.CheckFruitCanMoveTo (tempGSript.GetCOX (), tempGSript.GetCOY () - 1)) {
						this.MoveFruitsTo (this._trappedFruit2, tempGSript.GetCOX (), tempGSript.GetCOY () - 1);
						j = 10;
					}
					break;
				case 2:
					if (this.CheckFruitCanMoveTo (tempGSript.GetCOX () + 1, tempGSript.GetCOY ())) {
						this.MoveFruitsTo (this._trappedFruit2, tempGSript.GetCOX () + 1, tempGSript.GetCOY ());
						j = 10;
					}
					break;
				case 3:
					if (this.CheckFruitCanMoveTo (tempGSript.GetCOX (), tempGSript.GetCOY () + 1)) {
						this.MoveFruitsTo (this._trappedFruit2, tempGSript.GetCOX (), tempGSript.GetCOY () + 1);
						j = 10;
					}
					break;
				case 4:
					if (this.CheckFruitCanMoveTo (tempGSript.GetCOX () - 1, tempGSript.GetCOY ())) {
						this.MoveFruitsTo (this._trappedFruit2, tempGSript.GetCOX () - 1, tempGSript.GetCOY ());
						j = 10;
					}
					break;
				}
				i++;
				if(i>4)
				{
					i=1;
				}
			}
		}
	}

	/// <summary>
	/// Turns the cube at (xCo,yCo) into power cube 1 and destroys it at once; the swap-combo
	/// patterns below use it to set off cubes at offsets. Rows outside
	/// _currentWindowStartRow..+CURRENT_WINDOW_HEIGHT-1, columns outside 0..colum-1, empty cells
	/// and cube types above 7 are ignored. Callers can therefore pass offsets like tempMin-3
	/// without range checks.
	/// </summary>
	private void ChangeToPowerCubeAndInvoke(int xCo,int yCo){
		if(xCo<_currentWindowStartRow||xCo>=_currentWindowStartRow+CURRENT_WINDOW_HEIGHT){
			return;
		}
		if(yCo<0||yCo>=colum){
			return;
		}
		if(_cubeData[xCo,yCo]==null){
			return ;
		}
		GameCube t01=_cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(t01.GetCubeType()>7){
			return ;
		}
		t01.ChangeToPowerCube(1);
		// The live-one-step flag is set before DestroyMe(0,true), so the cube already carries it
		// when destruction starts.
		t01.PowerFruitsLiveOneStepFlag=true;
		t01.DestroyMe(0,true);
	}

	/// <summary>
	/// Called when a cube arrives at (xCo,yCo) with the given type. Falling and sliding go toward
	/// lower row indices. If the cube is sent on, the method returns without recording it here.
	/// Otherwise it is stored, and the later steps depend on the swap state and on whether any cube
	/// is still moving.
	/// </summary>
	public void CubeAtPosition (int xCo, int yCo, int type, GameObject cube)
	{
		// tempF is a local switch for the verbose logs. While it is false, only the unguarded
		// Debug.Log calls print.
		bool tempF=false;
		if (tempF) {
			Debug.Log("CubeAtPosition  enter  ["+xCo+","+yCo+"]");
		}
		// Type 27 cubes and cells IsCubeFixed reports are stored in place without falling, sliding
		// or swap handling. Only a can-switch recheck is scheduled.
		if (type == 27 || this.IsCubeFixed (xCo, yCo)) {
			this._data [xCo, yCo] = type;
			this._cubeData [xCo, yCo] = cube;
			this._pendingCheckIfCanSwitch = true;
			this._pendingCheckFrameIndex = 0;
			if (tempF) {
				Debug.Log("CubeAtPosition  BUG");
			}
			return;
		}
		// Each non-fixed landing speeds up later movement: speedFactor grows by SPEED_FACTOR_ACC
		// and is capped at SPEED_MAX.
		this.speedFactor += SPEED_FACTOR_ACC;
		if (this.speedFactor > SPEED_MAX) {
			this.speedFactor = SPEED_MAX;
		}
		// Before game init finishes, cubes stay where they land and no fall or slide is tried.
		if (this.gameInitFinished) {
			// Straight fall applies only if the next lower row is inside the window, not a wall,
			// not fixed, not already targeted by another cube, and empty in _data. The loop then
			// calls FallOneLevel for each consecutive free cell down to _currentWindowStartRow and
			// stops at the first blocked one. For example, landing at row 6 with rows 5 and 4 free
			// and row 3 filled calls FallOneLevel(5) and FallOneLevel(4), so temp=2.
			if (xCo > this._currentWindowStartRow && !StageManager.GetInstance ().BackgroundBlockWall (xCo - 1, yCo) && !this.IsCubeFixed (xCo - 1, yCo) && !this.HaveCubeWithTarget (xCo - 1, yCo) && this._data [xCo - 1, yCo] == 0) {
				int temp = 0;
				for (int i = xCo - 1; i >= this._currentWindowStartRow; i--) {
					if (this._data [i, yCo] == 0 && !StageManager.GetInstance ().BackgroundBlockWall (i, yCo) && !this.IsCubeFixed (i, yCo) && !this.HaveCubeWithTarget (i, yCo)) {
						this.FallOneLevel (i, yCo);
						temp++;
					} else {
						break;
					}
				}
				// When any fall was issued, the cube is not recorded at this cell.
				if (temp > 0) {
					return;
				}
			}

			// Diagonal slide is tried only when slideFlag is set. Random.Range(1,3) returns 1 or
			// 2, so this is a coin flip choosing whether the yCo-1 side or the yCo+1 side is tried
			// first. Each side has two rules, and the first one that succeeds retargets the cube
			// and returns.
			if (this.slideFlag) {
				bool tempL;
					if(Random.Range(1,3)==1) {
					tempL=true;
				}else{
					tempL=false;
				}
				if(tempL)
				{
					if(tempF){
						Debug.Log("CubeAtPosition      tempF  TRUE");
					}
					// Rule one: the same-row neighbour on this side is a wall or fixed, so the
					// diagonal cell only needs to be untargeted, not a wall, not fixed and valid,
					// and the engine must not be in state 1. IsValidXY comes last in the chain, so
					// the earlier helpers may receive coordinates like yCo-1 = -1.
					if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo-1)||this.IsCubeFixed(xCo,yCo-1))
					{
						if (!this.HaveCubeWithTarget(xCo-1,yCo-1) && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo-1) && !this.IsCubeFixed(xCo-1,yCo-1)&&!this.InState(1) && this.IsValidXY(xCo-1,yCo-1))
						{
							// A slide retargets the cube to the diagonal cell, starts move 1 on
							// it, and calls FallOneLevel on the cell it is leaving.
							GameCube tempGS01=cube.GetComponent(typeof(GameCube)) as GameCube;
							tempGS01.SetGameCoordinate(xCo-1,yCo-1);
							tempGS01.StartMove(1);
							this.FallOneLevel(xCo,yCo);
							if (tempF) {
								Debug.Log("KKKKKKKKKKK  1 cubeatposition slide from["+xCo+","+yCo+"] to left");
							}
							return;
						}
					}
					// Rule two: the slide is allowed when nothing is above the diagonal cell
					// according to DoNotHaveCubesAbove, with the same target, state and validity
					// checks but no wall test on the diagonal cell.
					if(this.DoNotHaveCubesAbove(xCo-1,yCo-1)&&!this.HaveCubeWithTarget(xCo-1,yCo-1)&&!this.InState(1)&&this.IsValidXY(xCo-1,yCo-1))
					{
						GameCube tempGS01=cube.GetComponent(typeof(GameCube)) as GameCube;
						tempGS01.SetGameCoordinate(xCo-1,yCo-1);
						tempGS01.StartMove(1);
						this.FallOneLevel(xCo,yCo);
						if (tempF) {
							Debug.Log("KKKKKKKKKKK cubeatposition slide from["+xCo+","+yCo+"] to left");
						}
						return;
					}
					// Same two rules for the yCo+1 side.
					if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo+1)||this.IsCubeFixed(xCo,yCo+1))
					{
						if (!this.HaveCubeWithTarget(xCo-1,yCo+1) && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo+1) && !this.IsCubeFixed(xCo-1,yCo+1)&&!this.InState(1) && this.IsValidXY(xCo-1,yCo+1))
						{
							GameCube tempGS01=cube.GetComponent(typeof(GameCube)) as GameCube;
							tempGS01.SetGameCoordinate(xCo-1,yCo+1);
							tempGS01.StartMove(1);
							this.FallOneLevel(xCo,yCo);
							if (tempF) {
								Debug.Log("KKKKKKKKKKK  2 cubeatposition slide from["+xCo+","+yCo+"] to left");
							}
							return;
						}
					}
					if(this.DoNotHaveCubesAbove(xCo-1,yCo+1)&&!this.HaveCubeWithTarget(xCo-1,yCo+1)&&!this.InState(1)&&this.IsValidXY(xCo-1,yCo+1))
					{
						GameCube tempGS01=cube.GetComponent(typeof(GameCube)) as GameCube;
						tempGS01.SetGameCoordinate(xCo-1,yCo+1);
						tempGS01.StartMove(1);
						this.FallOneLevel(xCo,yCo);
						if (tempF) {
							Debug.Log("KKKKKKKKKKK 3 cubeatposition slide from["+xCo+","+yCo+"] to right");
						}
						return;
					}
				}else{
					if(tempF){
						Debug.Log("CubeAtPosition  enter  [8,5]  tempF  FALSE");
					}
					if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo+1)||this.IsCubeFixed(xCo,yCo+1))
					{
						if (!this.HaveCubeWithTarget(xCo-1,yCo+1) && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo+1) && !this.IsCubeFixed(xCo-1,yCo+1)&&!this.InState(1) && this.IsValidXY(xCo-1,yCo+1))
						{
							GameCube tempGS01=cube.GetComponent(typeof(GameCube)) as GameCube;
							tempGS01.SetGameCoordinate(xCo-1,yCo+1);
							tempGS01.StartMove(1);
							this.FallOneLevel(xCo,yCo);
							if (tempF) {
								Debug.Log("KKKKKKKKKKK  4 cubeatposition slide from["+xCo+","+yCo+"] to left");
							}
							return;
						}
					}
					if(this.DoNotHaveCubesAbove(xCo-1,yCo+1)&&!this.HaveCubeWithTarget(xCo-1,yCo+1)&&!this.InState(1)&&this.IsValidXY(xCo-1,yCo+1))
					{
						GameCube tempGS01=cube.GetComponent(typeof(GameCube)) as GameCube;
						tempGS01.SetGameCoordinate(xCo-1,yCo+1);
						tempGS01.StartMove(1);
						this.FallOneLevel(xCo,yCo);
						if (tempF) {
							Debug.Log("KKKKKKKKKKK 5 cubeatposition slide from["+xCo+","+yCo+"] to right");
						}
						return;
					}




					if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo-1)||this.IsCubeFixed(xCo,yCo-1))
					{
						if (!this.HaveCubeWithTarget(xCo-1,yCo-1) && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo-1) && !this.IsCubeFixed(xCo-1,yCo-1)&&!this.InState(1) && this.IsValidXY(xCo-1,yCo-1))
						{
							GameCube tempGS01=cube.GetComponent(typeof(GameCube)) as GameCube;
							tempGS01.SetGameCoordinate(xCo-1,yCo-1);
							tempGS01.StartMove(1);
							this.FallOneLevel(xCo,yCo);
							if (tempF) {
								Debug.Log("KKKKKKKKKKK  6 cubeatposition slide from["+xCo+","+yCo+"] to left");
							}
							return;
						}
					}
					if(this.DoNotHaveCubesAbove(xCo-1,yCo-1)&&!this.HaveCubeWithTarget(xCo-1,yCo-1)&&!this.InState(1)&&this.IsValidXY(xCo-1,yCo-1))
					{
						GameCube tempGS01=cube.GetComponent(typeof(GameCube)) as GameCube;
						tempGS01.SetGameCoordinate(xCo-1,yCo-1);
						tempGS01.StartMove(1);
						this.FallOneLevel(xCo,yCo);
						if (tempF) {
							Debug.Log("KKKKKKKKKKK 7 cubeatposition slide from["+xCo+","+yCo+"] to left");
						}
						return;
					}




				}
			}
		}
		// No fall or slide was started, so the cube's type and object are recorded at this cell.
		this._data [xCo, yCo] = type;
		// A cell the stage marks as BackgroundBlockBlankNoCube is switched to blank once a cube
		// lands on it.
		if (StageManager.GetInstance ().BackgroundBlockBlankNoCube (xCo, yCo)) {
			StageManager.GetInstance ().SetBackgroundBlank (xCo, yCo);
		}
		this._cubeData [xCo, yCo] = cube;
		if (tempF) {
			Debug.Log("CubeAtPosotion  cubedata["+xCo+","+yCo+"]="+this._cubeData [xCo, yCo]);
		}
		GameCube tempGs=this._cubeData [xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		// A type 64 cube that lands on the stage's bottom row is queued for diamond gathering.
		if (type == 64 && xCo == StageManager.GetInstance ().GetBottomRow ()) {
			tempGs=this._cubeData [xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			tempGs.PendingDiamondGather();
		}

			// Swap handling runs only while a swap is in progress and this cell is one of the two
			// swapped cells. Each arrival increments _switchingCount, so the match check at the
			// end runs once both cubes have landed.
			if (this._switching && ((xCo == this._switchingCube1X && yCo == this._switchingCube1Y) || (xCo == this._switchingCube2X && yCo == this._switchingCube2Y))) {
				// A power super bomb always makes the swap pass. When both swapped power types are
				// 5, cube 1 becomes power cube 7 and is destroyed with true, and cube 2 is
				// destroyed with false. Otherwise only the landed cube is destroyed and the super
				// target's rotation is reset.
				if(tempGs.IsPowerSuperBomb()){
					this._switchingPass = true;
					if(this._powerCubeType1==5&&this._powerCubeType2==5){
						_powerCubeScript1.ChangeToPowerCube(7);
						this._powerCubeScript1.PowerFruitsLiveOneStepFlag=true;
						if(this._powerCubeScript1!=null){
							this._powerCubeScript1.DestroyMe(0,true);
							this._powerCubeScript1.ResetCubeRotation(); 
						}
						if(this._powerCubeScript2!=null){
							this._powerCubeScript2.DestroyMe(0,false);
							this._powerCubeScript2.ResetCubeRotation();
						}
					}else{
						tempGs.DestroyMe(0,true);
						tempGs.ResetCubeRotation();
						this._superTargetCubeScript.ResetCubeRotation();
					}
					// A user drag is charged exactly one move. _userDragFlag is cleared first, so
					// the other charging blocks in this swap skip it. The move count is
					// decremented, the banner and UFO lives are updated, and the post-move board
					// steps are flagged.
					if (this._userDragFlag) {
						this._userDragFlag = false;
						this.ResetCubesOutputNums ();
						StageManager.GetInstance ().StageMoves--;
						GameTopBannerView.GetInstance().UpdateMoves();
						this.UpdateUFOLives();
						this._checkFruitsMovingFlag = true;
					}
				}else if (this._powerCubesCombine) {
					this._switchingPass = true;
					if (this._userDragFlag) {
						this._userDragFlag = false;
						this.ResetCubesOutputNums ();
						StageManager.GetInstance ().StageMoves--;
						GameTopBannerView.GetInstance().UpdateMoves();
						UpdateUFOLives();
						this._checkFruitsMovingFlag = true;
					}
					// Types 6 and 6: both swapped cubes are destroyed, then eight cells at
					// distance 3 around the pair's bounding box are set off. For a swap of (5,2)
					// and (5,3) the targets are
					// (2,-1),(5,-1),(8,-1),(8,2),(8,6),(5,6),(2,6),(2,3). Cells outside the window
					// are dropped by ChangeToPowerCubeAndInvoke.
					if(this._powerCubeType1==6&&this._powerCubeType2==6&&this._switchingCount>0){
						this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
						this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
						this.DestroyCube(this._switchingCube1X,this._switchingCube1Y,0);
						this.DestroyCube(this._switchingCube2X,this._switchingCube2Y,0);
						int tempMax;
						int tempMin;
						int tempMax2;
						int tempMin2;
						if(this._switchingCube1X>this._switchingCube2X){
							tempMin=this._switchingCube2X;
							tempMax=this._switchingCube1X;
						}else{
							tempMin=this._switchingCube1X;
							tempMax=this._switchingCube2X;
						}
						if(this._switchingCube1Y>this._switchingCube2Y){
							tempMin2=this._switchingCube2Y;
							tempMax2=this._switchingCube1Y;
						}else{
							tempMin2=this._switchingCube1Y;
							tempMax2=this._switchingCube2Y;
						}
						this.ChangeToPowerCubeAndInvoke(tempMin-3,tempMin2-3);
						this.ChangeToPowerCubeAndInvoke(tempMin,tempMin2-3);
						this.ChangeToPowerCubeAndInvoke(tempMax+3,tempMin2-3);
						this.ChangeToPowerCubeAndInvoke(tempMax+3,tempMin2);
						this.ChangeToPowerCubeAndInvoke(tempMax+3,tempMax2+3);
						this.ChangeToPowerCubeAndInvoke(tempMax,tempMax2+3);
						this.ChangeToPowerCubeAndInvoke(tempMin-3,tempMax2+3);
						this.ChangeToPowerCubeAndInvoke(tempMin-3,tempMax2);
					}
					// Types 6 and 1 in either order: the same eight-point pattern, but at distance
					// 2.
					if((this._powerCubeType1==6&&this._powerCubeType2==1)||
						(this._powerCubeType1==1&&this._powerCubeType2==6)){
						if(this._switchingCount>0){
							this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
							this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
							this.DestroyCube(this._switchingCube1X,this._switchingCube1Y,0);
							this.DestroyCube(this._switchingCube2X,this._switchingCube2Y,0);
							int tempMax;
							int tempMin;
							int tempMax2;
							int tempMin2;
							if(this._switchingCube1X>this._switchingCube2X){
								tempMin=this._switchingCube2X;
								tempMax=this._switchingCube1X;
							}else{
								tempMin=this._switchingCube1X;
								tempMax=this._switchingCube2X;
							}
							if(this._switchingCube1Y>this._switchingCube2Y){
								tempMin2=this._switchingCube2Y;
								tempMax2=this._switchingCube1Y;
							}else{
								tempMin2=this._switchingCube1Y;
								tempMax2=this._switchingCube2Y;
							}
							this.ChangeToPowerCubeAndInvoke(tempMin-2,tempMin2-2);
							this.ChangeToPowerCubeAndInvoke(tempMin,tempMin2-2);
							this.ChangeToPowerCubeAndInvoke(tempMax+2,tempMin2-2);
							this.ChangeToPowerCubeAndInvoke(tempMax+2,tempMin2);
							this.ChangeToPowerCubeAndInvoke(tempMax+2,tempMax2+2);
							this.ChangeToPowerCubeAndInvoke(tempMax,tempMax2+2);
							this.ChangeToPowerCubeAndInvoke(tempMin-2,tempMax2+2);
							this.ChangeToPowerCubeAndInvoke(tempMin-2,tempMax2);
						}
					}
					// Types 1 and 1: only the four corners at distance 1 are set off. For example,
					// (5,2) and (5,3) give (4,1),(6,1),(6,4),(4,4).
					if(this._powerCubeType1==1&&this._powerCubeType2==1&&this._switchingCount>0){
						this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
						this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
						this.DestroyCube(this._switchingCube1X,this._switchingCube1Y,0);
						this.DestroyCube(this._switchingCube2X,this._switchingCube2Y,0);
						int tempMax;
						int tempMin;
						int tempMax2;
						int tempMin2;
						if(this._switchingCube1X>this._switchingCube2X){
							tempMin=this._switchingCube2X;
							tempMax=this._switchingCube1X;
						}else{
							tempMin=this._switchingCube1X;
							tempMax=this._switchingCube2X;
						}
						if(this._switchingCube1Y>this._switchingCube2Y){
							tempMin2=this._switchingCube2Y;
							tempMax2=this._switchingCube1Y;
						}else{
							tempMin2=this._switchingCube1Y;
							tempMax2=this._switchingCube2Y;
						}
						this.ChangeToPowerCubeAndInvoke(tempMin-1,tempMin2-1);
						this.ChangeToPowerCubeAndInvoke(tempMax+1,tempMin2-1);
						this.ChangeToPowerCubeAndInvoke(tempMax+1,tempMax2+1);
						this.ChangeToPowerCubeAndInvoke(tempMin-1,tempMax2+1);

					}
					// Types 6 and 2 in either order: only when the landed cube is the type 6 one,
					// rows are set off around xCo. Row 0 takes rows 0..3, the window's top row
					// takes xCo down to xCo-3, and otherwise xCo-2..xCo+2 are used, so xCo=4 sets
					// off rows 2..6.
					if((this._powerCubeType1==6&&this._powerCubeType2==2)||
						(this._powerCubeType2==6&&this._powerCubeType1==2)){
						this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
						this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
						if(tempGs.GetPowerType()==6){
							if(xCo==0){
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo+1,yCo);
								this.InvokeRowPowerAt(xCo+2,yCo);
								this.InvokeRowPowerAt(xCo+3,yCo);
							}else if(xCo==this._currentWindowStartRow+CURRENT_WINDOW_HEIGHT-1){
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo-1,yCo);
								this.InvokeRowPowerAt(xCo-2,yCo);
								this.InvokeRowPowerAt(xCo-3,yCo);
							}else{
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo-1,yCo);
								this.InvokeRowPowerAt(xCo+1,yCo);
								this.InvokeRowPowerAt(xCo-2,yCo);
								this.InvokeRowPowerAt(xCo+2,yCo);
							}
						}
					}
					// Types 1 and 2, with the other order handled further down: when the landed
					// cube is type 1, three rows are set off, shifted inward at the window edges.
					if(this._powerCubeType1==1&&this._powerCubeType2==2){
						this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
						this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
						if(tempGs.GetPowerType()==1){
							if(xCo==0){
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo+1,yCo);
								this.InvokeRowPowerAt(xCo+2,yCo);
							}else if(xCo==this._currentWindowStartRow+CURRENT_WINDOW_HEIGHT-1){
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo-1,yCo);
								this.InvokeRowPowerAt(xCo-2,yCo);
							}else{
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo-1,yCo);
								this.InvokeRowPowerAt(xCo+1,yCo);
							}
						}
					}
					// Types 6 and 3 in either order: when the landed cube is type 6, columns are
					// set off around yCo. An edge column takes four columns inward, and otherwise
					// yCo-2..yCo+2 are used.
					if((this._powerCubeType1==6&&this._powerCubeType2==3)||
						(this._powerCubeType2==6&&this._powerCubeType1==3)){
						this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
						this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
						if(tempGs.GetPowerType()==6){
							if(yCo==0){
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo+1);
								this.InvokeColumPowerAt(xCo,yCo+2);
								this.InvokeColumPowerAt(xCo,yCo+3);
							}else if(yCo==this.colum-1){
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo-1);
								this.InvokeColumPowerAt(xCo,yCo-2);
								this.InvokeColumPowerAt(xCo,yCo-3);
							}else{
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo+1);
								this.InvokeColumPowerAt(xCo,yCo+2);
								this.InvokeColumPowerAt(xCo,yCo-1);
								this.InvokeColumPowerAt(xCo,yCo-2);
							}
						}
					}
					// Types 1 and 3: when the landed cube is type 1, three columns are set off,
					// shifted inward at column 0 or colum-1.
					if(this._powerCubeType1==1&&this._powerCubeType2==3){
						this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
						this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
						if(tempGs.GetPowerType()==1){
							if(yCo==0){
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo+1);
								this.InvokeColumPowerAt(xCo,yCo+2);
							}else if(yCo==this.colum-1){
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo-1);
								this.InvokeColumPowerAt(xCo,yCo-2);
							}else{
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo+1);
								this.InvokeColumPowerAt(xCo,yCo-1);
							}
						}
					}
					// Mirror of the types 1 and 2 case with the stored order reversed.
					if(this._powerCubeType2==1&&this._powerCubeType1==2){
						this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
						this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
						if(tempGs.GetPowerType()==1){
							if(xCo==0){
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo+1,yCo);
								this.InvokeRowPowerAt(xCo+2,yCo);
							}else if(xCo==this._currentWindowStartRow+CURRENT_WINDOW_HEIGHT-1){
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo-1,yCo);
								this.InvokeRowPowerAt(xCo-2,yCo);
							}else{
								this.InvokeRowPowerAt(xCo,yCo);
								this.InvokeRowPowerAt(xCo-1,yCo);
								this.InvokeRowPowerAt(xCo+1,yCo);
							}
						}
					}
					// Mirror of the types 1 and 3 case with the stored order reversed.
					if(this._powerCubeType2==1&&this._powerCubeType1==3){
						this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
						this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
						if(tempGs.GetPowerType()==1){
							if(yCo==0){
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo+1);
								this.InvokeColumPowerAt(xCo,yCo+2);
							}else if(yCo==this.colum-1){
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo-1);
								this.InvokeColumPowerAt(xCo,yCo-2);
							}else{
								this.InvokeColumPowerAt(xCo,yCo);
								this.InvokeColumPowerAt(xCo,yCo+1);
								this.InvokeColumPowerAt(xCo,yCo-1);
							}
						}
					}
					// Two line powers, any mix of types 2 and 3: rotations are reset, and on the
					// second arrival a splash is notified at both swapped cells.
					if(this._powerCubeType1==2||this._powerCubeType1==3){
						if(this._powerCubeType2==2||this._powerCubeType2==3){
							this.ResetRotateCubeScriptWithTarget(this._switchingCube1X,this._switchingCube1Y);
							this.ResetRotateCubeScriptWithTarget(this._switchingCube2X,this._switchingCube2Y);
							if(this._switchingCount>0){
								this.NotifySplashAt(this._switchingCube1X,this._switchingCube1Y);
								this.NotifySplashAt(this._switchingCube2X,this._switchingCube2Y);
							}
						}
					}
				}
				this._switchingCount++;
				if (this._switchingCount >= 2) {
					// Both CheckDisappear calls are made before the test, so both cells are always
					// checked. A match on either one passes the swap and charges the drag if it
					// has not been charged yet.
					bool flag1=this.CheckDisappear(this._switchingCube1X,this._switchingCube1Y);
					bool flag2=this.CheckDisappear(this._switchingCube2X,this._switchingCube2Y) ;
					if(flag1||flag2)
					{
						this._switchingPass = true;
						if (this._userDragFlag) {
							this._userDragFlag = false;
							this.ResetCubesOutputNums ();
							StageManager.GetInstance ().StageMoves--;
							GameTopBannerView.GetInstance().UpdateMoves();
							this._checkFruitsMovingFlag = true;
							UpdateUFOLives();
						}
					}
					// When nothing passed, ReSwitch is called and _switching stays set.
					if (this._switchingPass) {
						this._switching = false;
					}
					else {
						this.ReSwitch ();
					}
				}
				
			}
		
		// The cube is dropped from the falling set whatever the swap outcome. Empty cells are then
		// rechecked if sliding is on and the engine is not in state 1.
		this.RemoveFalling (cube);
		if(!this.InState (1)&&this.slideFlag){
			this.CheckEmptyCubeAll();
		}
		if (tempF) {
			Debug.Log("CubeAtPosotion 1 cubedata["+xCo+","+yCo+"]="+this._cubeData[xCo,yCo]);
		}
		// Settling work runs only when no cube is moving.
		if (!this.HaveMovingCubes ()) {
			MessageWindow.GetInstance ().CheckNextTrainingStepForStage4 ();
			// Cube data is synced only after a matched user drag.
			if(this._userDragMatched){
				this.SyncCubeDatas();
			}
			this.ResetBackgroundBlockFlags();
			this.CheckViewWindowMoving ();
			// If an empty-cell slide is started, the method returns before the combo text, victory
			// and lose checks, and the can-switch recheck.
			if(this.slideFlag&&this.CheckEmptyCubeSlide()){
				if (tempF) {
					Debug.Log("CubeAtPosotion 1 CheckEmptyCubeSlide");
				}
				Debug.Log("CubeAtPosotion   have slide cube");
				return;
			}
				this.ShowComboText();
			// The post-move board steps are not called here. Setting _pendingCheckFruitsMoveFlag
			// with frame index 0 defers them, while CheckUFORevert runs now.
			if(this._checkFruitsMovingFlag){
					this._pendingCheckFruitsMoveFlag=true;
					this._pendingCheckFruitsFrameIndex=0;
				this.CheckUFORevert();
			}
			
			
			
			// Victory is checked before lose, so if both would report true the game goes to
			// victory.
			if (StageManager.GetInstance ().CheckVictory ()) {
				this.GameVictoryPending ();
				if (tempF) {
					Debug.Log("CubeAtPosotion 1 GameVictoryPending");
				}
				Debug.Log("CubeAtPosotion   checkVictory  TRUE");
				return;
			}
			else if (StageManager.GetInstance ().CheckLose ()) {
				this.GameLosePending ();
				if (tempF) {
					Debug.Log("CubeAtPosotion 1 GameLosePending");
				}
				Debug.Log("CubeAtPosotion   CheckLose  TRUE");
				return;
			}

				// Power tips and lastMatchTime are only updated when the game continues.
				this.UpdateAllCubesPowerTips ();
			this.lastMatchTime=System.DateTime.Now;
		}
		// A can-switch recheck is scheduled on every path that reaches this point, including
		// landings while other cubes are still moving.
		this._pendingCheckIfCanSwitch = true;
				this._pendingCheckFrameIndex = 0;
		if (tempF) {
			Debug.Log("CubeAtPosotion  leave");
		}
	}

	/// <summary>
	/// Stores the super power block's coordinates. Only the Y value is exposed below.
	/// </summary>
	public void NotifySuperPowerBlockPos(int xCo,int yCo)
	{
		this._superPowerBlockPosX = xCo;
		this._superPowerBlockPosy = yCo;
	}
	public int SuperPowerBlockPosY {
		get {
			return this._superPowerBlockPosy;
		}
	}
}
