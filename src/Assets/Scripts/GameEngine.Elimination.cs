/*
 * Handles a player's press or click on a cube in a same-colour popping puzzle, covering both the
 * checks and the removal. NotifyClickCube rejects clicks while the board is busy or the stage is
 * over. Otherwise it flood-fills the group of same-type neighbours with CheckCanEliminate, spends
 * a move, and passes the group to DoElimination. The board state lives in the shared grids
 * _cubeData, _data, cubesScriptReflection and cubesTypeReflection, and a cube's Focus flag marks
 * membership of the current group. The file also holds grid queries for movability, frame borders
 * and cube type, a background teardown, and the power-tip preview, which uses the same group-size
 * thresholds as DoElimination.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Records the pressed cell before any guard, so _pressedCubeX/_pressedCubeY change even when
	/// the press is then ignored. The guards run in order: game state, moves left, view window,
	/// animations, moving or destroying cubes, chains, and a final lose check. lastMatchTime is
	/// stamped only if every guard passes.
	/// </summary>
	public void NotifyCubePress(int xCo, int yCo, GameCube cubeS, Vector3 startP)
	{
		// debugFlag is a local constant false, so the Debug.Log calls below never run unless it is
		// edited.
		bool debugFlag=false;
		if(debugFlag){
			Debug.Log ("NotifyCubePress  ["+xCo+","+yCo+"]");
		}
		_pressedCubeX = xCo;
		_pressedCubeY = yCo;
		if(!_gamePlaying || _loseAnimingFlag)
		{
			return;
		}
		// With no moves left a press can only trigger the lose check, and only if one is not
		// already pending, so repeated presses don't queue GameLosePending twice.
		if(StageManager.GetInstance ().StageMoves <= 0)
		{
			if(!StageManager.GetInstance().IsPendingCheckLose()
			   &&StageManager.GetInstance ().CheckLose())
			{
				GameLosePending();
			}
			return;
		}
		// Only rows inside the visible window, [_currentWindowStartRow, _currentWindowStartRow +
		// CURRENT_WINDOW_HEIGHT), accept presses.
		if(xCo < _currentWindowStartRow
		   || xCo >= (_currentWindowStartRow+CURRENT_WINDOW_HEIGHT)) 
		{
			return;
		}
		if(victoryAnimingFlag||_victoryDialogAniming){
			return;
		}
		if(BossAtttacking)
		{
			return;
		}
		if(IsViewWindowMoving())
		{
			PrintDebugMessage("GameEngine NotifyCubePress ViewWindow moving");
			return;
		}
		if(_pendingGameLose || _pendingGameVictory||_gamePendingV)
		{
			PrintDebugMessage("GameEngine NotifyCubePress _pendingGameVictory");
			return;
		}
		if(HaveMovingCubesEx())
		{
			PrintDebugMessage("GameEngine NotifyCubePress HaveMovingCubes");
			return;
		}
		if(DestroyingCubes)
		{
			PrintDebugMessage("GameEngine NotifyCubePress DestroyingCubes");
			return;
		}
		if(ISDestroying(xCo,yCo)) {
			PrintDebugMessage("GameEngine NotifyCubePress ISDestroying(xCo,yCo)");
			return;
		}
		if(IsCubeChained (xCo,yCo))
		{
			PrintDebugMessage("GameEngine NotifyCubePress BackgroundBlockDChain");
			return;
		}
		if(StageManager.GetInstance ().CheckLose())
		{
			GameLosePending();
			return;
		}
		if(debugFlag){
			Debug.Log ("NotifyCubePressed  pressed xy=["+_pressedCubeX+","+_pressedCubeY+"]");
		}
		lastMatchTime = System.DateTime.Now;

	}

	/// <summary>
	/// Returns true as soon as any column of row r holds a cube that passes IsMovableCube; false
	/// for a row with none.
	/// </summary>
	public bool HaveMovableCubeRow(int r)
	{
		for(int c=0;c<colum;c++)
		{
			if(IsMovableCube(r,c))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Column counterpart of HaveMovableCubeRow, scanning every row of the board and not just the
	/// view window.
	/// </summary>
	public bool HaveMovableCubeColum(int c)
	{
		for(int r=0;r<row;r++)
		{
			if(IsMovableCube(r,c))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A cell can fall only if both _cubeData and cubesScriptReflection hold an entry for it and
	/// the cube is not fixed; out-of-range coordinates return false instead of throwing.
	/// </summary>
	public bool IsFallableCube(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row )
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum )
		{
			return false;
		}
		if(_cubeData[xCo,yCo] == null )
		{
			return false;
		}
		if(cubesScriptReflection[xCo,yCo] == null )
		{
			return false;
		}
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(cubeScript.IsFixedCube())
		{
			return false;
		}
		return true;

	}

	/// <summary>
	/// Treats a cell as empty when it is neither a wall on the background nor occupied by a cube
	/// headed for it (HaveCubeWithTarget).
	/// </summary>
	public bool IsEmptyCube(int xCo, int yCo)
	{
		if(xCo < 0 || xCo > row )
		{
			return false;
		}
		if(yCo < 0 || yCo > colum )
		{
			return false;
		}
		if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo))
		{
			return false;
		}
		if(HaveCubeWithTarget(xCo,yCo))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A cube counts as movable unless it is fixed or one of the special kinds listed below
	/// (diamond, enemy, piggy, eggy, UFO, ball); the order of the checks does not matter, since
	/// every one of them returns false.
	/// </summary>
	public bool IsMovableCube(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row )
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum )
		{
			return false;
		}
		if(_cubeData[xCo,yCo] == null )
		{
			return false;
		}
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(cubeScript.IsFixedCube())
		{
			return false;
		}
		if(cubeScript.IsDiamondCube())
		{
			return false;
		}
		if(cubeScript.IsEnemyCube())
		{
			return false;
		}
		if(cubeScript.IsPiggyCube())
		{
			return false;
		}
		if(cubeScript.IsEggyCube())
		{
			return false;
		}
		if(cubeScript.IsUFOCube())
		{
			return false;
		}
		if(cubeScript.IsBallCube())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Compares the cube's local x position against every other draggable cube that targets a cell
	/// in the same row. It returns false if any of them sits further left, so the result reflects
	/// where cubes are on screen mid-drag and not their grid columns.
	/// </summary>
	private bool IsMostLeftCube(GameCube cubeScript){
		for(int y=0;y<colum;y++)
		{
			GameCube otherCube = GetCubeScriptWithTarget(cubeScript.GetCOX(),y);
			if(otherCube == null)
			{
				continue;
			}
			if(otherCube.Equals(cubeScript))
			{
				continue;
			}
			if(otherCube.IsNonDraggingCube())
			{
				continue;
			}
			if(cubeScript.IsDiamondCube())
			{
				continue;
			}
			if(otherCube.transform.localPosition.x < cubeScript.transform.localPosition.x)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Mirror of IsMostLeftCube: false as soon as another draggable cube in the same row has a
	/// larger local x.
	/// </summary>
	private bool IsMostRightCube(GameCube cubeScript){
		for(int y=0;y<colum;y++)
		{
			GameCube otherCube = GetCubeScriptWithTarget(cubeScript.GetCOX(),y);
			if(otherCube == null)
			{
				continue;
			}
			if(otherCube.Equals(cubeScript))
			{
				continue;
			}
			if(otherCube.IsNonDraggingCube())
			{
				continue;
			}
			if(cubeScript.IsDiamondCube())
			{
				continue;
			}
			if(otherCube.transform.localPosition.x > cubeScript.transform.localPosition.x)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Scans only the rows of the view window in the cube's column and returns false if another
	/// draggable cube has a greater local y, which in Unity's y-up space is higher on screen.
	/// </summary>
	private bool IsMostTopCube(GameCube cubeScript){
		for(int x=_currentWindowStartRow;x<(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);x++)
		{
			GameCube otherCube = GetCubeScriptWithTarget(x,cubeScript.GetCOY());
			if(otherCube == null)
			{
				continue;
			}
			if(otherCube.Equals(cubeScript))
			{
				continue;
			}
			if(otherCube.IsNonDraggingCube())
			{
				continue;
			}
			if(cubeScript.IsDiamondCube())
			{
				continue;
			}
			if(otherCube.transform.localPosition.y > cubeScript.transform.localPosition.y)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Mirror of IsMostTopCube: false if another draggable cube in the window column has a smaller
	/// local y.
	/// </summary>
	private bool IsMostBottomCube(GameCube cubeScript){
		for(int x=_currentWindowStartRow;x<(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);x++)
		{
			GameCube otherCube = GetCubeScriptWithTarget(x,cubeScript.GetCOY());
			if(otherCube == null)
			{
				continue;
			}
			if(otherCube.Equals(cubeScript))
			{
				continue;
			}
			if(otherCube.IsNonDraggingCube())
			{
				continue;
			}
			if(cubeScript.IsDiamondCube())
			{
				continue;
			}
			if(otherCube.transform.localPosition.y < cubeScript.transform.localPosition.y)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Borders are looked up only as right-side or bottom-side entries, so each direction maps to a
	/// cell and an edge kind. 1 reads the right border of (x, y-1), 2 the right border of (x, y), 3
	/// the bottom border of (x+1, y), and 4 the bottom border of (x, y). Any other direction
	/// returns false. A border counts if any of the five variants (1 to 4 or Fix) is set.
	/// </summary>
	public bool CheckFrameBorder(int xCo, int yCo,int direction)
	{
		switch(direction)
		{
		case 1:
			if( StageManager.GetInstance ().BackgroundFrameBorderRight1 (xCo,yCo-1)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight2 (xCo,yCo-1)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight3 (xCo,yCo-1)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight4 (xCo,yCo-1)
			   || StageManager.GetInstance ().BackgroundFrameBorderRightFix (xCo,yCo-1))
			{
				return true;
			}
			break;
		case 2:
			if( StageManager.GetInstance ().BackgroundFrameBorderRight1 (xCo,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight2 (xCo,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight3 (xCo,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight4 (xCo,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderRightFix (xCo,yCo))
			{
				return true;
			}
			break;
		case 3:
			if( StageManager.GetInstance ().BackgroundFrameBorderBottom1 (xCo+1,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom2 (xCo+1,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom3 (xCo+1,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom4 (xCo+1,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottomFix (xCo+1,yCo))
			{
				return true;
			}
			break;
		case 4:
			if( StageManager.GetInstance ().BackgroundFrameBorderBottom1 (xCo,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom2 (xCo,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom3 (xCo,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom4 (xCo,yCo)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottomFix (xCo,yCo))
			{
				return true;
			}
			break;
		default:
			break;
		}
		return false;
	}

	/// <summary>
	/// True if any cell across the full width of row r has a right-side frame border of any
	/// variant.
	/// </summary>
	public bool CheckFrameBorderRow(int r)
	{
		for(int c=0;c<colum;c++)
		{
			if(StageManager.GetInstance ().BackgroundFrameBorderRight1 (r,c)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight2 (r,c)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight3 (r,c)
			   || StageManager.GetInstance ().BackgroundFrameBorderRight4 (r,c)
			   || StageManager.GetInstance ().BackgroundFrameBorderRightFix (r,c))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True if any row of the view window has a bottom-side frame border in column c; rows outside
	/// the window are not checked.
	/// </summary>
	public bool CheckFrameBorderColum(int c)
	{
		for(int r=_currentWindowStartRow;r<(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT);r++)
		{
			if(StageManager.GetInstance ().BackgroundFrameBorderBottom1 (r,c)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom2 (r,c)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom3 (r,c)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottom4 (r,c)
			   || StageManager.GetInstance ().BackgroundFrameBorderBottomFix (r,c))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// When the group earns a power (resPower &gt; 0), every destroyed cube except the clicked one
	/// spawns a semi-transparent bullet at its own position. The bullet is aimed at the clicked
	/// cube and carries the power code. The cube then gets its score value and is destroyed with no
	/// frame delay.
	/// </summary>
	private void DestroyCubePopStone(int xCo, int yCo, int index, int resPower, GameCube clickedCubeScript)
	{
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(resPower > 0 && !cubeScript.Equals (clickedCubeScript))
		{
			GameObject bullet = Instantiate(cubePowerGenBulletPrefab) as GameObject;
			bullet.transform.parent = _gamePanel.transform;
			bullet.transform.localPosition = cubeScript.transform.localPosition;
			bullet.transform.localScale = new Vector3(tileWidth,tileHeight,1F);
			UISprite bulletSprite = bullet.GetComponent (typeof(UISprite)) as UISprite;
			bulletSprite.alpha = 0.7F;
			CubePowerGenBulletScript bulletScr = bullet.GetComponent (typeof(CubePowerGenBulletScript)) as CubePowerGenBulletScript;
			bulletScr.TargetCubeScript = clickedCubeScript;
			bulletScr.PowerType = resPower;
		}
		cubeScript.FruitScore = VIEW_WINDOW_MOVE_INIT_SPEED+10*scoreFactor;
		cubeScript.DestroyMeNormal(0);
	}

	/// <summary>
	/// Handles at most one focused cube per call, scanning from the window's first row to the
	/// bottom of the board. It clears that cube's Focus so the next call moves on, and returns
	/// false once no focused cube is left. The clicked cube is not destroyed when a power is
	/// earned; it is flagged PowerToBeFlag instead.
	/// </summary>
	public bool DoEliminationOneCube(int resPower, GameCube clickedCubeScript)
	{
		for(int x=_currentWindowStartRow;x<=(row-1);x++)
		{
			for(int y=0;y<colum;y++)
			{
				if(_cubeData[x,y] != null)
				{
					GameCube cubeScript = _cubeData[x,y].GetComponent(typeof(GameCube)) as GameCube;
					if(cubeScript.Focus)
					{
						if(resPower > 0 && cubeScript.Equals (clickedCubeScript))
						{
							cubeScript.Focus = false;
							cubeScript.PowerToBeFlag = true;
							return true;
						}
						cubeScript.Focus = false;
						DestroyCubePopStone(x,y,0,resPower,clickedCubeScript);
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// destroyNum counts focused cubes in the window rows and below.
	/// </summary>
	private void DoElimination(int blocksNum, GameCube clickedCubeScript)
	{
		int destroyNum=0;

		for(int x=_currentWindowStartRow;x<row;x++)
		{
			for(int y=0;y<colum;y++)
			{
				if(_cubeData[x,y] != null)
				{
					GameCube cubeScript = _cubeData[x,y].GetComponent(typeof(GameCube)) as GameCube;
					if(cubeScript.Focus)
					{
						destroyNum++;
					}
				}
			}
		}
		// The power code is picked from the group size, gated by the player's stage, and the
		// largest threshold wins. For example, 9 blocks at stage 4 or higher gives 15, while 9
		// blocks at stage 3 gives BLOCKS_POWER_BOMB3. Fewer than 5 blocks, or stage 1, leave 0,
		// meaning no power.
		int powerFlag=0;
		if(blocksNum >= 11 && UserManager.GetInstance().Stage>=5)
		{
			powerFlag = 14;
		}else if(blocksNum >= 9 && UserManager.GetInstance().Stage>=4)
		{
			powerFlag = 15;
		}else if(blocksNum >= 7 && UserManager.GetInstance().Stage>=3)
		{
			powerFlag = BLOCKS_POWER_BOMB3;
		}else if(blocksNum >= 5 && UserManager.GetInstance().Stage>=2)
		{
			// Random.Range with int arguments excludes the upper bound, so this yields 1 or 2 with
			// even odds.
			if(UnityEngine.Random.Range(1,3) == 1)
			{
				powerFlag = 11;
			}else{
				powerFlag = BLOCKS_POWER_COLUM;
			}
		}else{
		}

		// Repeats DoEliminationOneCube until it finds no focused cube, then stamps destroyingTime
		// and starts DestroyingCubesStopCo once; the loop ends because each successful call clears
		// one Focus flag.
		while(true)
		{
			if(DoEliminationOneCube(powerFlag,clickedCubeScript))
			{
			}else{
				destroyingTime = System.DateTime.Now;
				StartCoroutine("DestroyingCubesStopCo");
				break;
			}
		}
	}


	/// <summary>
	/// Recursive 4-way flood fill that counts connected cubes whose _data equals type, staying
	/// inside the view window and skipping power and masked cubes. Setting Focus before recursing
	/// both marks the group for DoElimination and stops a cell being counted twice. Example: a
	/// vertical pair with a third match beside the lower one returns 3. Focus must be clear
	/// beforehand or cells are missed.
	/// </summary>
	private int CheckCanEliminate(int xCo, int yCo, int type)
	{
		int count=0;
		if(xCo<_currentWindowStartRow||xCo>=(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT))
		{
			return count;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return count;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return count;
		}
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(cubeScript.IsPowerCube())
		{
			return count;
		}
		if(cubeScript.IsMusked ())
		{
			return count;
		}
		if(_data[xCo,yCo] != type)
		{
			return count;
		}
		if(cubeScript.Focus == true)
		{
			return count;
		}
		count++;
		cubeScript.Focus = true;
		count += CheckCanEliminate(xCo-1,yCo,type);
		count += CheckCanEliminate(xCo+1,yCo,type);
		count += CheckCanEliminate(xCo,yCo-1,type);
		count += CheckCanEliminate(xCo,yCo+1,type);
		return count;

	}


	/// <summary>
	/// Same flood fill as CheckCanEliminate but over the whole board height, without the mask
	/// check. It also shows a hint on every cube it reaches, and the Focus flags it sets stay set
	/// after it returns.
	/// </summary>
	private int CheckHintCanEliminate(int xCo, int yCo, int type)
	{
		int count=0;
		if(xCo<0||xCo>=row)
		{
			return count;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return count;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return count;
		}
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(cubeScript.IsPowerCube())
		{
			return count;
		}
		if(_data[xCo,yCo] != type)
		{
			return count;
		}
		if(cubeScript.Focus == true)
		{
			return count;
		}
		count++;
		cubeScript.Focus = true;
		cubeScript.ShowHint();
		count += CheckHintCanEliminate(xCo-1,yCo,type);
		count += CheckHintCanEliminate(xCo+1,yCo,type);
		count += CheckHintCanEliminate(xCo,yCo-1,type);
		count += CheckHintCanEliminate(xCo,yCo+1,type);
		return count;
	}

	/// <summary>
	/// Board-wide type test; empty, out-of-range or masked cells never match.
	/// </summary>
	private bool CubeOfType(int xCo, int yCo, int type)
	{
		if(xCo<0||xCo>=row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(cubeScript.IsMusked ())
		{
			return false;
		}
		return _data[xCo,yCo] == type;
	}

	/// <summary>
	/// Stricter variant used for click validation: limited to the view window and also rejecting
	/// power cubes, so a lone cube beside a power cube of the same _data value is not clickable.
	/// </summary>
	private bool CubeOfType1(int xCo, int yCo, int type)
	{
		if(xCo<_currentWindowStartRow||xCo>=(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT))
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(cubeScript.IsMusked ())
		{
			return false;
		}
		if(cubeScript.IsPowerCube())
		{
			return false;
		}
		return _data[xCo,yCo] == type;
	}

	/// <summary>
	/// Every path returns false; the click's effect comes entirely from the side effects below.
	/// </summary>
	public bool NotifyClickCube(int xCo, int yCo,GameObject cube)
	{
		if(_switching)
		{
			return false;
		}
		if(!gameInitFinished && !MessageWindow.GetInstance().IsShowTrainingBanner()){
			return false;
		}
		if(StageManager.GetInstance ().StageMoves <= 0)
		{
			return false;
		}
		if(_pendingGameLose || _pendingGameVictory || victoryAnimingFlag || _gamePendingV)
		{
			return false;
		}
		if(!_gamePlaying)
		{
			return false;
		}
		if(ISDestroying (xCo,yCo)) 
		{
			return false;
		}
		_pressedCubeX=xCo;
		_pressedCubeY=yCo;
		GameCube cubeScript = cube.GetComponent (typeof(GameCube)) as GameCube;
		
		if(HaveMovingCubes ())
		{
			return false;
		}

		// Power cubes, except the super bomb, are triggered directly. The click costs a move, the
		// cube destroys itself, and the per-move flags are reset just as in the group path, with
		// no flood fill.
		if(cubeScript.IsPowerCube() && !cubeScript.IsPowerSuperBomb())
		{
			ResetBackgroundBlockFlags();
			StageManager.GetInstance ().StageMoves--;
			GameTopBannerView.GetInstance().UpdateMoves();
			cubeScript.DestroyMe(0, true);
			GameHint.GetInstance().Hide();
			_checkFruitsMovingFlag = true;
			BugDestroyed=false;
			SpreadIceDestroyed=false;
			UpdateUFOLives();
			return false;
		}

		// Only cube types up to 6 can form groups; anything higher is ignored without spending a
		// move.
		if(cubeScript.GetCubeType () > 6)
		{
			return false;
		}

		// A group needs at least one same-type neighbour, so a single isolated cube is rejected
		// before a move is spent.
		if(!CubeOfType1(xCo-1,yCo,_data[xCo,yCo]) && !CubeOfType1(xCo+1,yCo,_data[xCo,yCo]) 
		   && !CubeOfType1(xCo,yCo-1,_data[xCo,yCo]) && !CubeOfType1(xCo,yCo+1,_data[xCo,yCo]))
		{
			return false;
		}

		ResetBackgroundBlockFlags();
		GameHint.GetInstance().Hide();
		// Clears Focus on the whole board first, since leftover Focus flags from a hint pass would
		// stop CheckCanEliminate from entering those cells.
		ClearSelection();
		// The group size feeds the fruit tally, the move counter and DoElimination's power
		// selection.
		int blocksNum = CheckCanEliminate(xCo,yCo,_data[xCo,yCo]);
		popStoneFocusNum = blocksNum;
		UpdateFruitNumDragged(blocksNum);
		StageManager.GetInstance ().StageMoves--;
		GameTopBannerView.GetInstance().UpdateMoves();
		MessageWindow.GetInstance().CloseTrainingBanner();
		DoElimination(blocksNum,cubeScript);
		
		_checkFruitsMovingFlag = true;
		BugDestroyed=false;
		SpreadIceDestroyed=false;
		UpdateUFOLives();
		return false;

	}

	/// <summary>
	/// Clears Focus on every cube of the board, not just the view window.
	/// </summary>
	public void ClearSelection() {
		for(int x=0;x<row;x++)
		{
			for(int y=0;y<colum;y++)
			{
				if(_cubeData[x,y] != null)
				{
					GameCube cubeScript = _cubeData[x,y].GetComponent(typeof(GameCube)) as GameCube;
					cubeScript.Focus = false;
				}
			}
		}
	}

	/// <summary>
	/// Swaps the two cubes recorded by Switch back to their original cells. _switchingPass = true
	/// marks this as the reverse move. Both _data cells hold -2 while the cubes travel, so type
	/// comparisons don't match them mid-move. The switching flags are set before the null checks,
	/// so they change even if a cube is missing.
	/// </summary>
	private void ReSwitch()
	{
		_switching = true;
		_switchingPass = true;
		_switchingCount = 0;
		if(_cubeData[_switchingCube1X,_switchingCube1Y] == null)
		{
			return;
		}
		if(_cubeData[_switchingCube2X,_switchingCube2Y] == null)
		{
			return;
		}
		GameCube swingingCubeScr = _cubeData[_switchingCube1X,_switchingCube1Y].GetComponent(typeof(GameCube)) as GameCube;
		swingingCubeScr.SetGameCoordinate(_switchingCube2X,_switchingCube2Y);
		swingingCubeScr.StartMoveSwitch();
		_data[_switchingCube1X,_switchingCube1Y] = -2;

		swingingCubeScr = _cubeData[_switchingCube2X,_switchingCube2Y].GetComponent(typeof(GameCube)) as GameCube;
		swingingCubeScr.SetGameCoordinate(_switchingCube1X,_switchingCube1Y);
		swingingCubeScr.StartMoveSwitch();
		_data[_switchingCube2X,_switchingCube2Y] = -2;

		ComboManager.GetInstance().Wrong();

	}

	/// <summary>
	/// Begins swapping the pressed cube with (xCo, yCo) and stores both cells so ReSwitch can undo
	/// the swap. Each cube gets the other's coordinates and starts moving, and both _data cells
	/// become -2 until the move is resolved.
	/// </summary>
	private void Switch(int xCo, int yCo)
	{
		if(_cubeData[_pressedCubeX,_pressedCubeY] == null||_cubeData[xCo,yCo] == null)
		{
			Debug.Log ("Switch   one null");
			return;
		}
		matchCombo = 0;
		_switching = true;
		_switchingPass = false;
		_switchingCube1X = _pressedCubeX;
		_switchingCube1Y = _pressedCubeY;
		_switchingCube2X = xCo;
		_switchingCube2Y = yCo;
		_switchingCount = 0;
		GameCube cubeScr;

		cubeScr = _cubeData[_pressedCubeX,_pressedCubeY].GetComponent(typeof(GameCube)) as GameCube;
		cubeScr.SetGameCoordinate(xCo,yCo);
		cubeScr.StartMoveSwitch();
		_data[_pressedCubeX,_pressedCubeY] = -2;

		cubeScr = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		cubeScr.SetGameCoordinate(_pressedCubeX,_pressedCubeY);
		cubeScr.StartMoveSwitch();
		_data[xCo,yCo] = -2;
	}

	/// <summary>
	/// Destroys the cube at a cell, with an optional frame delay, and returns the number of gold
	/// items that cube drops. The cell must be on the board and inside the view window.
	/// </summary>
	private int DestroyCube(int xCo, int yCo, int delayFrames = 0, GameCube lastScript = null)
	{
		int droppedGoldNum = 0;
		if(xCo<0||xCo>=row)
		{
			return 0;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return 0;
		}
		if(xCo<_currentWindowStartRow||xCo>=(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT))
		{
			return 0;
		}
		// With no cube present, a blank background cell is turned into gold instead, and 0 is
		// returned.
		if(_cubeData[xCo, yCo] == null)
		{
			if(StageManager.GetInstance().BackgroundBlockBlank(xCo,yCo))
			{
				StageManager.GetInstance ().SetBackgroundGold(xCo,yCo);
			}
		}else{
			GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
			// Only cubes of type 7 or below whose type is currently being gathered report their
			// OutputNum as dropped gold.
			if(cubeScript.GetCubeType() <= 7 
			   && StageManager.GetInstance().IsCubeTypeInGather(cubeScript.GetCubeType()))
			{
				droppedGoldNum = cubeScript.OutputNum;
			}
			// Power cubes keep their existing FruitScore; other cubes get the standard score value
			// before destruction.
			if(cubeScript.IsPowerCube())
			{
			}else{
				cubeScript.FruitScore = VIEW_WINDOW_MOVE_INIT_SPEED+10*scoreFactor;
			}
			cubeScript.LastEggScript = lastScript;
			cubeScript.DestroyMeNormal(delayFrames);
		}
		return droppedGoldNum;
	}

	/// <summary>
	/// Type test on the reflection grids. The cube must exist, have a positive reflected type and
	/// be stationary, and must not be a super bomb or masked. It matches if its _data equals type
	/// or if it is a bomb of that type. Unlike IsCubeOfType it does not skip egg cubes that are
	/// already being destroyed.
	/// </summary>
	private bool IsCubeOfTypeExDestroying(int xCo, int yCo, int type)
	{
		if(xCo<0||xCo>=row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}
		if(cubesTypeReflection[xCo,yCo] <= 0)
		{
			return false;
		}
		if(cubesScriptReflection[xCo,yCo].IsMoving())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsMusked ())
		{
			return false;
		}
		return _data[xCo,yCo] == type
			|| cubesScriptReflection[xCo, yCo].IsBombOfCubeType (type);
	}

	/// <summary>
	/// Same as IsCubeOfTypeExDestroying, with one extra rule: an egg cube that is already being
	/// destroyed does not match.
	/// </summary>
	private bool IsCubeOfType(int xCo, int yCo, int type)
	{
		if(xCo<0||xCo>=row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}
		if(cubesTypeReflection[xCo,yCo] <= 0)
		{
			return false;
		}
		if(cubesScriptReflection[xCo,yCo].IsMoving())
		{
			return false;
		}

		if(cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsEggCube () && cubesScriptReflection[xCo, yCo].IsDestroying ())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsMusked ())
		{
			return false;
		}
		return _data[xCo,yCo] == type 
			|| cubesScriptReflection[xCo, yCo].IsBombOfCubeType (type);
	}

	/// <summary>
	/// True only for an existing cube with Trapped set; out-of-range or empty cells return false.
	/// </summary>
	private bool IsTrappedCube(int xCo, int yCo)
	{
		if(xCo<0||xCo>=row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(cubeScript.Trapped)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Object.Destroy is deferred to the end of the frame, so childCount and the GetChild indices
	/// stay valid while the loop destroys children. The four named hint and label children are
	/// kept.
	/// </summary>
	private void DestroyGameBackground()
	{
		if(_background1Panel!=null)
		{
			_background1Panel.gameObject.SetActive (false);
			_backgroundTilePanel.gameObject.SetActive (false);
		}
		int count = _backgroundPanel.transform.childCount;
		for(int c=0;c<count;c++)
		{
			if(_backgroundPanel.transform.GetChild (c).name.Equals ("NOTHint"))
			{
				continue;
			}
			if(_backgroundPanel.transform.GetChild (c).name.Equals ("NOTHintDrag"))
			{
				continue;
			}
			if(_backgroundPanel.transform.GetChild (c).name.Equals ("NOTLabel"))
			{
				continue;
			}
			if(_backgroundPanel.transform.GetChild (c).name.Equals ("NOTLabelBg"))
			{
				continue;
			}
			Destroy(_backgroundPanel.transform.GetChild (c).gameObject);
		}
		DestroyGameTileBackground();
	}

	/// <summary>
	/// Returns the cube's type as text, or "F" for a cell with no cube object.
	/// </summary>
	private string GetCubeTypeStringEx(int xCo, int yCo)
	{
		if(_cubeData[xCo,yCo] == null)
		{
			return "F";
		}
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return cubeScript.GetCubeType().ToString();
	}

	/// <summary>
	/// Builds a "data:cube type:reflected type" string, e.g. "3:3:3" for a consistent cell or
	/// "-2:F:0" for an emptied one.
	/// </summary>
	public string GetCubeType(int x, int y)
	{
		return _data[x,y].ToString()+":"+GetCubeTypeStringEx(x,y)+":"+cubesTypeReflection[x,y];
	}

	/// <summary>
	/// Only checks the reflection grid, so it can differ from _cubeData while the two are out of
	/// step.
	/// </summary>
	public bool HasCubeObject(int x, int y)
	{
		return cubesScriptReflection[x,y] != null;
	}

	/// <summary>
	/// Clears tip state for window cubes only; rows outside the window keep their flags and
	/// targets.
	/// </summary>
	public void ResetAllCubesPowerTipsFlag()
	{
		for(int x=(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT-1);x>=_currentWindowStartRow;x--)
		{
			for(int y=0;y<colum;y++)
			{
				if(_cubeData[x,y] == null)
				{
					continue;
				}
				GameCube cube = _cubeData[x,y].GetComponent(typeof(GameCube)) as GameCube;
				cube.PowerTipsFlag=false;
				cube.PowerTipsTargetCube = null;
			}
		}
	}

	public void HideAllCubesPowerTips()
	{
		for(int x=(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT-1);x>=_currentWindowStartRow;x--)
		{
			for(int y=0;y<colum;y++)
			{
				if(_cubeData[x,y] == null)
				{
					continue;
				}
				GameCube cube = _cubeData[x,y].GetComponent(typeof(GameCube)) as GameCube;
				cube.HidePowerTips();
			}
		}
	}

	/// <summary>
	/// Resets every tip first. Cubes of type 6 or below then either follow the target cube already
	/// assigned to them, or run CheckPowerTips for their own group size.
	/// </summary>
	public void UpdateAllCubesPowerTips()
	{
		ResetAllCubesPowerTipsFlag();
		int checkResult;
		for(int x=(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT-1);x>=_currentWindowStartRow;x--)
		{
			for(int y=0;y<colum;y++)
			{
				if(_cubeData[x,y] == null)
				{
					continue;
				}
				GameCube cube = _cubeData[x,y].GetComponent(typeof(GameCube)) as GameCube;
				if(cube.GetCubeType() > 6)
				{
					continue;
				}
				// The reset above cleared every target in the window, so a non-null target here
				// was assigned earlier in this same pass. The cube follows that target's tip type
				// and hides its tip when the type is 0.
				if(cube.PowerTipsTargetCube!=null)
				{
					cube.PowerTipsFlag = true;
					if(cube.PowerTipsTargetCube.PowerTipsType>0)
					{
						cube.ShowPowerTips(cube.PowerTipsTargetCube.PowerTipsType);
					}else{
						cube.HidePowerTips();
					}
				}else{
					checkResult = CheckPowerTips(x,y,_data[x,y],cube);
					cube.PowerTipsTargetBlockNum=checkResult;
					// Same size and stage thresholds as DoElimination, largest first. The group
					// size is stored on the cube as PowerTipsTargetBlockNum, and a group under 5
					// (or stage 1) shows no tip while still being flagged.
					if(checkResult>=11 && UserManager.GetInstance().Stage>=5)
					{
						cube.PowerTipsFlag=true;
						cube.ShowPowerTips(6);
					}else if(checkResult>=9 && UserManager.GetInstance().Stage>=4)
					{
						cube.PowerTipsFlag=true;
						cube.ShowPowerTips(5);
					}else if(checkResult >= 7 && UserManager.GetInstance().Stage>=3)
					{
						cube.PowerTipsFlag=true;
						cube.ShowPowerTips(1);
					}else if(checkResult >= 5 && UserManager.GetInstance().Stage>=2)
					{
						if(UnityEngine.Random.Range(1,3) == 1)
						{
							cube.PowerTipsFlag=true;
							cube.ShowPowerTips(3);
						}else{
							cube.PowerTipsFlag=true;
							cube.ShowPowerTips(2);
						}
					}else{
						cube.PowerTipsFlag=true;
						cube.HidePowerTips();
					}
				}
			}
		}
	}
}
