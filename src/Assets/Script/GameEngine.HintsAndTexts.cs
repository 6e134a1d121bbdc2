/*
 * Holds GameEngine helpers for floating text and combo banners, hint bookkeeping, and board-state
 * queries that gate play. The text methods instantiate a prefab under _powerPanel, start it at
 * zero scale and hand depth and timing to its animation component. The queries scan the grid from
 * _currentWindowStartRow using _data for type codes, _cubeData for cube objects and the
 * cubesTypeReflection/cubesScriptReflection arrays, returning at the first busy cube or match.
 * CheckIfCanSwitch records the cell it finds in hintX/hintY, which ShowHint and ShowHint2 later
 * read. The Notify methods react to cube changes either by walking a column with FallOneLevel or
 * by setting pending-check flags with their frame index reset to zero.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour 
{
	/// <summary>
	/// Places a floating label at (xCo, yCo) in _powerPanel local space; it does nothing when the
	/// game is not playing or the string is empty, and a null str throws at the Equals call.
	/// </summary>
	public void ShowGameTextAt(float xCo, float yCo, string str)
	{
		if (_gamePlaying == false)
		{
			return;
		}
		if (!str.Equals(string.Empty))
		{
			GameObject gameTextObj = (GameObject)Instantiate(gameTextPrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			// The object spawns at zero scale, so it is invisible until its LabelUpInDownOut
			// component changes the scale.
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(xCo, yCo, -10.0f); 
			
			LabelUpInDownOut src = (LabelUpInDownOut)gameTextObj.GetComponent(typeof(LabelUpInDownOut));
			src.LabelText = str;
			// Depth 100 sits above the 34 and 35 used by the centered combo banners and
			// ShowGameText.
			src.Depth = 100;
			src.InYOffsetPos = 80;
			src.InTime = 0.4f;
			src.LastTime = 0.4f;
		}
		
	}

	/// <summary>
	/// Calls TrappedRefill on each cube in allCubes whose GameCube reports Trapped; untrapped cubes
	/// are left alone. An object without a GameCube makes the cast yield null and the Trapped read
	/// throws.
	/// </summary>
	public void ResetCubesOutputNums()
	{
		foreach (GameObject obj in allCubes)
		{
			if (((GameCube)obj.GetComponent(typeof(GameCube))).Trapped)
			{
				((GameCube)obj.GetComponent(typeof(GameCube))).TrappedRefill();
			}
		}
	}

	/// <summary>
	/// Counter behind BossAtttacking; the setter stores any value without checks.
	/// </summary>
	public int FlyingBossBullet
	{
		get{return flyingBossBullet;}
		set{flyingBossBullet = value;}
	}

	public bool BossAtttacking
	{
		// True only while the counter is positive, so zero and negative values both mean no
		// attack.
		get{return flyingBossBullet > 0;}
	}

	/// <summary>
	/// Scans columns 1 to colum-1 inside the view window for vertical runs of valid stars and
	/// shifts each run left with MoveColumSecToLeft, returning true if any run moved. Column 0 is
	/// never a source because nothing lies to its left.
	/// </summary>
	public bool CheckMoveLeft()
	{
		bool isMoved = false;
		
		int topMostMatchRow = 0;
		
		int topMostMatchRowEnd = 0;
		
		int leftMostColNeedMove = 0;
		
		bool log = false;
		
		if (log)
		{
			Debug.Log("CheckMoveLeft  enter=====================");
		}
		
		for(int j = 1; j < this.colum; j++)
		{
			
			// The while loop below advances i past each run, so this for's i++ then skips the cell
			// just after the run, which was already found not valid.
			for (int i = _currentWindowStartRow; i < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT; i++)
			{
				if (IsValidStar(i, j))
				{
					topMostMatchRow = i;
					
					// The run grows downward until IsValidStar fails; its end is not limited to
					// the window's last row.
					while (IsValidStar(i, j))
					{
						i++;
					}
					
					topMostMatchRowEnd = i - 1;
					
					leftMostColNeedMove = j - 1;
					
					// A run starting on the window's top row may slide several columns:
					// leftMostColNeedMove walks left while the section is empty, and the run lands
					// one column right of the first non-empty one. Example: run in column 4,
					// columns 3 and 2 empty, column 1 not: the walk stops at 1 and the run moves
					// to column 2.
					if (topMostMatchRow == _currentWindowStartRow)
					{
						//have cube in viewwindow towp
						
						while (IsEmyptColum(leftMostColNeedMove, topMostMatchRow, topMostMatchRowEnd))
						{
							leftMostColNeedMove--;
						}
						
						// Moves only when the landing column differs from j, which needs column
						// j-1 to be empty over the run's rows.
						if (leftMostColNeedMove + 1 < j)
						{
							MoveColumSecToLeft(j, topMostMatchRow, topMostMatchRowEnd, leftMostColNeedMove + 1);
							isMoved = true;
						}
					}
					else
					{
						//all above is empty
						if (IsEmyptColum(leftMostColNeedMove, topMostMatchRow, topMostMatchRowEnd))
						{
							// A run that starts below the window top moves at most one column, and
							// only when column j-1 is empty over the run's rows.
							MoveColumSecToLeft(j, topMostMatchRow, topMostMatchRowEnd, leftMostColNeedMove);
							isMoved = true;
						}
					}
					
				}
				
			}
		}
		
		return isMoved;
	}
	
	/// <summary>
	/// Reports whether the cube at row xCo, column yCo lies in the view window, exists, is
	/// draggable and has an orthogonal neighbour that CubeOfType matches against its _data value.
	/// Logging is on, so each call writes several Debug.Log lines.
	/// </summary>
	bool CheckIfCanSwitchSingle(int xCo, int yCo, int type)
	{
		bool can = false;
		
		bool log = true;
		
		if (log)
		{
			Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "] type=" + type);
		}
		
		// Four specific values are remapped to small ones before the type > 6 check; other values
		// pass through, so any other value above 6 returns false.
		if (type == 111)
		{
			type = 1;
		}
		else if(type == 136)
		{
			type = 2;
		}
		else if (type == 161)
		{
			type = 3;
		}
		else if (type == 186)
		{
			type = 5;
		}
		
		// xCo is a row index checked against the view window, not the whole grid; yCo is checked
		// against colum.
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  x out window");
			}
			return can;
		}
		
		if (yCo < 0 || yCo >= colum)
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  y out window");
			}
			return can;
		}
		
		
		if (_cubeData[xCo, yCo] == null)
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  cubeData null");
			}
			return can;
		}
		
		GameCube cubeScript = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		
		if (cubeScript.IsNonDraggableCube())
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  Non-Draggable");
			}
			return can;
		}
		
		if (log)
		{
			Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  goon");
		}
		
		
		if (type > 6)
		{
			return can;
		}
		if (log)
		{
			Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  nex");
		}
		// The neighbour test uses _data at the cell rather than the type argument, which only
		// affects the early return above.
		if (CubeOfType(xCo -1, yCo, _data[xCo, yCo]) || 
		    CubeOfType(xCo + 1, yCo, _data[xCo, yCo]) || 
		    CubeOfType(xCo, yCo - 1, _data[xCo, yCo]) || 
		    CubeOfType(xCo, yCo + 1, _data[xCo, yCo])
		    )
		{
			can = true;
		}
		
		if (log)
		{
			Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  leave");
		}
		
		return can;
	}

	/// <summary>
	/// True while _powerFlyNum is positive.
	/// </summary>
	bool HavePowerSplashing()
	{
		return _powerFlyNum > 0;
	}

	/// <summary>
	/// Same scan as HaveMovingCubesEx, except that a moving, destroying or falling cube is ignored
	/// when IsBugCube reports true, so only non-bug cubes keep the board busy. DestroyingCubes or a
	/// reinit in progress report busy before any cell is read.
	/// </summary>
	public bool HaveMovingCubesExBug()
	{
		if (this.DestroyingCubes)
		{
			return true;
		}
		
		if (this.IsGameReiniting())
		{
			return true;
		}
		
		// Rows run from the window top to the last grid row, so cells below the window count and
		// rows above it are skipped.
		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				// A cell is examined only when its reflected type is positive and a script is
				// cached for it; empty or uncached cells never count as moving.
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if(cubesScriptReflection[i, j].IsMoving() || cubesScriptReflection[i, j].IsDestroying() || cubesScriptReflection[i, j].IsFalling())
					{
						if (!cubesScriptReflection[i, j].IsBugCube())
						{
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Returns true at the first cell found moving, destroying or falling; its body matches
	/// HaveMovingCubes.
	/// </summary>
	public bool HaveMovingCubesEx()
	{
		if (this.DestroyingCubes)
		{
			return true;
		}

		if (this.IsGameReiniting())
		{
			return true;
		}
		
		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if(cubesScriptReflection[i, j].IsMoving() || cubesScriptReflection[i, j].IsDestroying() || cubesScriptReflection[i, j].IsFalling())
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// CheckIfCanSwitch calls this as its last busy test before searching for a match.
	/// </summary>
	public bool HaveMovingCubes()
	{
		if (this.DestroyingCubes)
		{
			return true;
		}

		if (this.IsGameReiniting())
		{
			return true;
		}

		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if(cubesScriptReflection[i, j].IsMoving() || cubesScriptReflection[i, j].IsDestroying() || cubesScriptReflection[i, j].IsFalling())
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Plays the hint animation on the stored hint cube and on its neighbour in hintDirection,
	/// giving the neighbour the paired code: 1 and 2 pair as column -1/+1, 3 and 4 as row +1/-1.
	/// Example: hintDirection 3 at (5,2) targets (6,2) with code 4. Any other direction keeps the
	/// initial values, column +1 with code 3.
	/// </summary>
	public void ShowHint2()
	{
		GameCube cubeScript;
		int xCoOffset = hintX;
		int yCoOffset = hintY + 1;
		int offsetShowOppo = 3;

		switch (hintDirection)
		{
		case 4:
			xCoOffset = hintX - 1;
			yCoOffset = hintY;
			offsetShowOppo = 3;
			break;
		case 3:
			xCoOffset = hintX + 1;
			yCoOffset = hintY;
			offsetShowOppo = 4;
			break;
		case 1:
			xCoOffset = hintX;
			yCoOffset = hintY - 1;
			offsetShowOppo = 2;
			break;
		case 2:
			xCoOffset = hintX;
			yCoOffset = hintY + 1;
			offsetShowOppo = 1;
			break;
		}

		// A null script skips that cube only; the other cube is still animated.
		cubeScript = GetCubeScriptWithTarget(hintX, hintY);
		if (cubeScript != null)
		{
			cubeScript.ShowHintSniff(hintDirection, 3);
		}

		cubeScript = GetCubeScriptWithTarget(xCoOffset, yCoOffset);
		if (cubeScript != null)
		{
			cubeScript.ShowHintSniff(offsetShowOppo, 3);
		}
	}

	/// <summary>
	/// Runs CheckHintCanEliminate on the stored hint cell with its _data type, then clears the
	/// selection; hintX and hintY must lie inside _data or the indexing throws.
	/// </summary>
	public void ShowHint()
	{
		int matchNum;

		matchNum = CheckHintCanEliminate(hintX, hintY, _data[hintX, hintY]);

		ClearSelection();
	}
	
	/// <summary>
	/// Records a pair of hint cells and their cube type in the hintX1/Y1, hintX2/Y2 and
	/// hintCubeType fields.
	/// </summary>
	void StoreHint2(int x1, int y1, int x2, int y2, int cType)
	{
		this.hintX1 = x1;
		this.hintY1 = y1;
		
		this.hintX2 = x2;
		this.hintY2 = y2;

		this.hintCubeType = cType;
	}
	
	/// <summary>
	/// Sets hintX/hintY, the cell that ShowHint and ShowHint2 read.
	/// </summary>
	void StoreHint(int x, int y, int direction)
	{
		this.hintX = x;
		this.hintY = y;
	}

	/// <summary>
	/// True only for an in-grid cell with a positive _data type and an existing cube object that is
	/// neither trapped nor chained. The bounds tests must come before the array reads, or an
	/// out-of-range cell would throw.
	/// </summary>
	bool CanMovingCube(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}

		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		
		if (_data[xCo, yCo] <= 0)
		{
			return false;
		}

		if (_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		
		GameCube cubeScript = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		
		if (cubeScript.Trapped)
		{
			return false;
		}

		if (IsCubeChained(xCo, yCo))
		{
			return false;	
		}

		return true;
	}

	
	/// <summary>
	/// While the board is busy or not yet in play it reports true without scanning. Otherwise it
	/// searches the view window for a selectable cube and returns true at the first power cube or
	/// the first cube with a same-type neighbour per CubeOfType1, storing that cell in hintX/hintY.
	/// False means no such cube exists in the window.
	/// </summary>
	bool CheckIfCanSwitch()
	{
		bool can = false;
		
		bool log = false;
		
		if (log)
		{
			Debug.Log("CheckIfCanSwitch  enter");
		}
		
		// Each busy test returns true, so the first one that holds decides and the rest are not
		// evaluated.
		if (Splashing)
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitch  splashing");
			}
			return true;
		}

		if (!gameInitFinished)
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitch  !gameInitFinished");
			}
			return true;
		}
		
		if(InState(GAME_STATE_INIT))
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitch  GAME_STATE_INIT");
			}
			return true;
		}
		
		if(!GameTimePlaying())
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitch  !GameTimePlaying");
			}
			return true;
		}
		
		if(destroyingCubesFlag)
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitch  DestroyingCubes");
			}
			return true;
		}

		if (IsViewWindowMoving())
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitch  IsViewWindowMoving");
			}
			return true;
		}

		if (this.HaveMovingCubes())
		{
			if (log)
			{
				Debug.Log("CheckIfCanSwitch  have moving cubes");
			}
			return true;
		}
		
		for (int i = _currentWindowStartRow; i < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (log)
				{
					Debug.Log("[" + i + "," + j + "] loop once");
				}

				// Walls, blank background cells and mushroom, foam, fixed foam and hat cubes are
				// skipped before _cubeData is read.
				if (StageManager.GetInstance().BackgroundBlockWall(i, j) ||
				    StageManager.GetInstance().BackgroundBlockBlankNoCube(i, j) ||
				    IsCubeMushroom(i, j) ||
				    IsCubeFoam(i, j) ||
				    IsCubeFoamFix(i, j) ||
				    IsCubeHat(i, j))
				{
					continue;
				}

				
				if (_cubeData[i, j] == null)
				{
					continue;
				}

				
				GameCube cubeScript = (GameCube)_cubeData[i, j].GetComponent(typeof(GameCube));

				if (cubeScript.IsNonClickableCube())
				{
					continue;
				}
				
				if (cubeScript.IsChained())
				{
					continue;
				}
				
				int cubeType = cubeScript.GetCubeType();
				
				// Types above 6 are skipped, the same cutoff CheckIfCanSwitchSingle uses.
				if (cubeType > 6)
				{
					continue;
				}
				
				// A power cube counts as a hint without any neighbour check.
				if (cubeScript.IsPowerCube())
				{
					if (log)
					{
						Debug.Log("CheckIfCanSwitch  find a power block");
					}
					hintX = i;
					hintY = j;
					return true;
				}
				
				if (CubeOfType1(i - 1, j, cubeType) || 
				    CubeOfType1(i + 1, j, cubeType) 
				    || 
				    CubeOfType1(i, j - 1, cubeType) 
				    || 
				    CubeOfType1(i, j + 1, cubeType)
				    )
				{
					if (log)
					{
						Debug.Log("CheckIfCanSwitch  find a match");
					}
					hintX = i;
					hintY = j;
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Logs _data and _cubeData for every row of column c; c must be a valid column index.
	/// </summary>
	private void DebugColum(int c)
	{
		for (int i = 0; i < row; i++)
		{
			Debug.Log("_data[" + i + "," + c + "]=" + _data[i, c]);
			Debug.Log("_cubeData[" + i + "," + c + "]=" + _cubeData[i, c]);
		}
	}

	/// <summary>
	/// Ignores its arguments and only requests a deferred empty-cell check, resetting
	/// _pendingCheckEmptyFrameIndex to 0 on each call.
	/// </summary>
	public void NotifyCubeArrowMoveFinish(int xCo, int yCo, GameCube cubeScript)
	{
		_pendingCheckEmpty = true;
		
		_pendingCheckEmptyFrameIndex = 0;
	}

	/// <summary>
	/// A fixed cube only schedules a switch check. Otherwise, if the cell above is open (no wall,
	/// not fixed, no targeted cube, type 0), this cell's type is cleared and the loop walks upward
	/// calling FallOneLevel on each open cell until a blocked one or the window top; if not,
	/// CheckEmptyCubeSlide handles it.
	/// </summary>
	public void NotifyCubeNMusked(int xCo, int yCo, GameCube cubeScript)
	{
		if (cubeScript.IsFixedCube())
		{
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
			return;
		}

		// xCo > _currentWindowStartRow keeps row xCo-1 inside the window, so neither this check
		// nor the loop reads a row above it.
		if (xCo > _currentWindowStartRow && 
		    !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
		    !IsCubeFixed(xCo - 1, yCo) &&
		    !HaveCubeWithTarget(xCo - 1, yCo) &&
		    _data[xCo-1, yCo] == 0)
		{
			// The cell's type is zeroed before any FallOneLevel call. Example: xCo 5, window top
			// 2, rows 4 and 3 open, row 2 blocked: FallOneLevel runs on rows 4 and then 3.
			_data[xCo, yCo] = 0;
			
			int countMarked = 0;
			for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
			{
				if (_data[i, yCo] == 0 && 
				    !StageManager.GetInstance().BackgroundBlockWall(i, yCo) &&
				    !IsCubeFixed(i, yCo) &&
				    !HaveCubeWithTarget(i, yCo))
				{
					countMarked = countMarked + 1;
					FallOneLevel(i, yCo);
				}
				else
				{
					break;
				}
			}
		}
		else
		{
			CheckEmptyCubeSlide();
		}
	}

	/// <summary>
	/// Same fixed-cube check and column walk as NotifyCubeNMusked, with the script read from the
	/// passed object. When the walk does not apply, only a diamond cube is passed to CubeAtPosition
	/// with code 64; other cubes get no further handling.
	/// </summary>
	public void NotifyCubeNChained(int xCo, int yCo, int type, GameObject cube)
	{
		GameCube cubeScript = (GameCube)cube.GetComponent(typeof(GameCube));
		
		if (cubeScript.IsFixedCube())
		{
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
			return;
		}

		if (xCo > _currentWindowStartRow && 
		    !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
		    !IsCubeFixed(xCo - 1, yCo) &&
		    !HaveCubeWithTarget(xCo - 1, yCo) &&
		    _data[xCo-1, yCo] == 0)
		{
			_data[xCo, yCo] = 0;
			
			int countMarked = 0;
			for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
			{
				if (_data[i, yCo] == 0 && 
				    !StageManager.GetInstance().BackgroundBlockWall(i, yCo) &&
				    !IsCubeFixed(i, yCo) &&
				    !HaveCubeWithTarget(i, yCo))
				{
					countMarked = countMarked + 1;
					FallOneLevel(i, yCo);
				}
				else
				{
					break;
				}
			}
		}
		else if (cubeScript.IsDiamondCube())
		{
			CubeAtPosition(xCo, yCo, 64, cube);
		}
	}
	
	/// <summary>
	/// Receives drag-swipe completion but takes no action.
	/// </summary>
	public void NotifyCubeDragSwipeFinished(int lastX, int lastY, GameObject cube)
	{
	}

	/// <summary>
	/// Stores the object as _superBombTargetCube as given, null included.
	/// </summary>
	public void SetSuperBombTargetCube(GameObject c)
	{
		this._superBombTargetCube = c;
	}

	/// <summary>
	/// When playing, shows a two-layer banner for matchCombo: a background sprite at depth 34 and a
	/// word sprite at depth 35 with an 80-unit entry offset and a longer LastTime, plus a sound
	/// effect. Counts 2 to 6 each get their own word; counts above 6 reuse the count-6 word and
	/// sound. Each banner shown resets matchCombo to 0, and counts of 1 or less leave it as is.
	/// </summary>
	public void ShowComboText()
	{
		if (_gamePlaying == false)
		{
			return;
		}

		GameObject gameTextObj;
		SpriteUpInDownOut1 src;
		
		// Checked before the switch so every count above 6 is handled without a case of its own.
		if (matchCombo > 6)
		{
			MusicManager.GetInstance().PlaySE(36, GameEngine.VIEW_WINDOW_MOVE_INIT_SPEED, 2);
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			// Subtracting the panel's local position cancels its offset, so for an unscaled,
			// unrotated panel the sprite sits at (320,420) in the panel's parent space.
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextBg";
			src.Depth = 34;
			src.InYOffsetPos = 1;
			src.InTime = 0.4f;
			src.LastTime = 0.4f;
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextUnblievable";
			src.Depth = 35;
			src.InYOffsetPos = 80;
			src.InTime = 0.4f;
			src.LastTime = 0.55f;
			
			matchCombo = 0;
			
			return;
		}
		
		switch (matchCombo)
		{
		// A single match shows nothing and keeps the counter.
		case 1:
			break;
		case 2:
			MusicManager.GetInstance().PlaySE(32, GameEngine.VIEW_WINDOW_MOVE_INIT_SPEED, 2);
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextBg";
			src.Depth = 34;
			src.InYOffsetPos = 1;
			src.InTime = 0.4f;
			src.LastTime = 0.4f;
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextGood";
			src.Depth = 35;
			src.InYOffsetPos = 80;
			src.InTime = 0.4f;
			src.LastTime = 0.55f;
			
			matchCombo = 0;
			
			break;
		case 3:
			MusicManager.GetInstance().PlaySE(33, GameEngine.VIEW_WINDOW_MOVE_INIT_SPEED, 2);
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextBg";
			src.Depth = 34;
			src.InYOffsetPos = 1;
			src.InTime = 0.4f;
			src.LastTime = 0.4f;
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextGreat";
			src.Depth = 35;
			src.InYOffsetPos = 80;
			src.InTime = 0.4f;
			src.LastTime = 0.55f;
			
			matchCombo = 0;
			
			break;
		case 4:
			MusicManager.GetInstance().PlaySE(34, GameEngine.VIEW_WINDOW_MOVE_INIT_SPEED, 2);
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextBg";
			src.Depth = 34;
			src.InYOffsetPos = 1;
			src.InTime = 0.4f;
			src.LastTime = 0.4f;
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextExcellent";
			src.Depth = 35;
			src.InYOffsetPos = 80;
			src.InTime = 0.4f;
			src.LastTime = 0.55f;
			
			matchCombo = 0;
			
			break;
		case 5:
			MusicManager.GetInstance().PlaySE(35, GameEngine.VIEW_WINDOW_MOVE_INIT_SPEED, 2);
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextBg";
			src.Depth = 34;
			src.InYOffsetPos = 1;
			src.InTime = 0.4f;
			src.LastTime = 0.4f;
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextAmazing";
			src.Depth = 35;
			src.InYOffsetPos = 80;
			src.InTime = 0.4f;
			src.LastTime = 0.55f;
			
			matchCombo = 0;
			
			break;
		case 6:
			MusicManager.GetInstance().PlaySE(36, GameEngine.VIEW_WINDOW_MOVE_INIT_SPEED, 2);
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextBg";
			src.Depth = 34;
			src.InYOffsetPos = 1;
			src.InTime = 0.4f;
			src.LastTime = 0.4f;
			
			gameTextObj = (GameObject)Instantiate(victorySpritePrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			src = (SpriteUpInDownOut1)gameTextObj.GetComponent(typeof(SpriteUpInDownOut1));
			src.SpriteName = "ComboTextUnblievable";
			src.Depth = 35;
			src.InYOffsetPos = 80;
			src.InTime = 0.4f;
			src.LastTime = 0.55f;
			
			matchCombo = 0;
			
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Accepts a message and does nothing with it.
	/// </summary>
	public void PrintDebugMessage(string m)
	{
	}

	/// <summary>
	/// Centered counterpart of ShowGameTextAt at the combo banner point with depth 35 and a
	/// LastTime of 0.55. Unlike ShowGameTextAt it logs each call during play, empty strings
	/// included.
	/// </summary>
	public void ShowGameText(string str)
	{
		if (_gamePlaying == false)
		{
			return;
		}
		Debug.Log("ShowGameText  enter str=" + str);
		if (!str.Equals(string.Empty))
		{
			GameObject gameTextObj = (GameObject)Instantiate(gameTextPrefab);
			
			gameTextObj.transform.parent = this._powerPanel.transform;
			gameTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			gameTextObj.transform.localPosition = new Vector3(320f -  this._powerPanel.transform.localPosition.x, 420f - this._powerPanel.transform.localPosition.y, -10.0f); 
			
			LabelUpInDownOut src = (LabelUpInDownOut)gameTextObj.GetComponent(typeof(LabelUpInDownOut));
			src.LabelText = str;
			src.Depth = 35;
			src.InYOffsetPos = 80;
			src.InTime = 0.4f;
			src.LastTime = 0.4f + 0.15f;
		}
		
	}
	
	/// <summary>
	/// Shows the cube's power debug message at (320,320) on _gamePanel through FloatingTextManager.
	/// </summary>
	public void PringCubePowerDebugMessage(GameCube cubeScript)
	{
		FloatingTextManager.GetInstance().DisplayTextAt(_gamePanel.transform, 320f, 320f, cubeScript.GetPowerDebugMessage());
	}
}
