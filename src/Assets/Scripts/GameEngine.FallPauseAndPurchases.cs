/*
 * Fills holes in the board and handles pause, resume, teardown and in-app purchase results for the
 * game engine. FallOneLevel fills one empty cell by moving a cube down into it, or by spawning a
 * new one at the top of the column. After moving a cube it calls itself on the cell that cube
 * left, so one hole travels upward until a new cube is spawned or nothing can fill it. Purchase
 * handling routes a result string to rewards, persists running purchase totals in PlayerPrefs, and
 * grants a bonus on the first purchase. The remaining members are guarded per-cell queries on the
 * shared grid arrays.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Fills the empty cell (xCo, yCo), where x is the row and y the column, and higher x is
	/// further up. It tries these sources in order: an unchained diamond cube diagonally above, a
	/// cube from a frame exit mapped to the cell above, a diagonal slide when nothing is above, and
	/// a scan up the column. If none moves into the cell, it may spawn a new cube. When a cube
	/// moves, the method recurses on that cube's old cell.
	/// </summary>
	public void FallOneLevel(int xCo,int yCo){
		bool alreadyFindWall = false;
		bool noBirth = false;
		int wallPos = 0;
		// Debug logging switch. It is false here, so every needChecking block below is skipped.
		bool needChecking = false;
		if (needChecking) {
			Debug.Log("FallOneLevel  enter  [" + xCo + "," + yCo + "]");
		}
		// Rows below the visible window start are never filled.
		if(xCo < _currentWindowStartRow) {
			return;
		}

		int toppestRow = GetToppestRow();
		
		// Finds the first wall or fixed cube at or above the hole and records its row in wallPos.
		// noBirth is set if any wall or fixed cube sits at or below the topmost row, and it later
		// stops spawning in slide mode.
		for (int i = xCo; i < row; i++) {
			if (alreadyFindWall) {
				if(StageManager.GetInstance().BackgroundBlockWall(i,yCo) || IsCubeFixed(i,yCo)){
					if(i <= toppestRow){
						noBirth = true;
					}
				}
			}else {
				if(StageManager.GetInstance().BackgroundBlockWall(i,yCo) || IsCubeFixed(i,yCo)){
					alreadyFindWall = true;
					wallPos = i;
					if(i <= toppestRow){
						noBirth = true;
					}
					if(needChecking){
						Debug.Log("FallOneLevel   find wall  [i=" + i + ",y=" + yCo + "]");
					}
					continue;
				}
			}
		}
		if(needChecking){
			Debug.Log("FallOneLevel   DoNotHaveCubesAbove(xCo,yCo)=" + DoNotHaveCubesAbove(xCo,yCo));
		}
		
		bool foundGo = false;
		GameCube goGo = null;
		int startx = 0;
		int starty = 0;
		int desx = 0;
		int desy = 0;
		// Diamond cubes take priority: the upper-right diagonal is tried first, then the
		// upper-left. Their source cell is cleared later in the foundGo block.
		if(IsDiamondCube(xCo + 1,yCo + 1) && !IsCubeChained(xCo + 1,yCo + 1)){
			goGo = cubesScriptReflection[xCo + 1, yCo + 1];
			foundGo = true;
			startx = xCo + 1;
			starty = yCo + 1;
			desx = xCo;
			desy = yCo;
		}else if(IsDiamondCube(xCo + 1,yCo - 1) && !IsCubeChained(xCo + 1,yCo - 1)){
			goGo = cubesScriptReflection[xCo + 1, yCo - 1];
			foundGo = true;
			startx = xCo + 1;
			starty = yCo - 1;
			desx = xCo;
			desy = yCo;
		}else {
			int outx;
			int outy;
			// A frame exit at the cell above names a source cell (outx, outy) elsewhere. The cube
			// there is removed from the grid and moved with StartMoveVolution, starting half a
			// tile below its old position and ending half a tile above the hole. The old cell is
			// then filled recursively, and the method returns at once.
			if(StageManager.GetInstance().BackgroundFrameVolumOut(xCo + 1,yCo,out  outx,out outy) && IsFallableCube(outx,outy)){
				if(needChecking){
					Debug.Log("Volum Out [" + xCo + "," + yCo + "].pos = [" + outx + "," + outy + "]");
				}
				goGo = cubesScriptReflection[outx,outy];
				foundGo = true;
				startx = outx;
				starty = outy;
				desx = xCo;
				desy = yCo;
				_data[outx,outy] = 0;
				_cubeData[outx,outy] = null;
				goGo.SetGameCoordinate(desx,desy);
				Vector3 start = GetCubePosition(outx,outy);
				Vector3 des = GetCubePosition(desx,desy);
				goGo.StartMoveVolution(4,new Vector3(start.x,start.y - tileHeight/2,start.z),new Vector3(des.x,des.y + tileHeight/2,des.z));
				FallOneLevel(startx,starty);
				return;
			}else if(!InState(1) && slideFlag && DoNotHaveCubesAbove(xCo,yCo)) {
				if(needChecking){
					Debug.Log("FallOneLevel   Check slide");
				}
				int xCo1 = xCo;
				int yCo1 = yCo;

				bool drct;
				// Random.Range with int arguments excludes the upper bound, so this gives 1 or 2.
				// Each slide direction is therefore tried first half the time.
				if(UnityEngine.Random.Range(1,3) == 1){
					drct = true;
				}else {
					drct = false;
				}
				if(drct){
					if(CubeValid(xCo1 + 1,yCo1 - 1)){
						goGo = (GameCube) _cubeData[xCo1 + 1,yCo1 - 1].GetComponent(typeof(GameCube));
						foundGo = true;
						startx = goGo.GetCOX();
						starty = goGo.GetCOY();
						desx = xCo1;
						desy = yCo1;
						
						if(needChecking){
							Debug.Log("Slide from [" + (xCo1 + 1).ToString() + "," + (yCo1 - 1).ToString() + "] to [" + xCo1 + "," + yCo1 + "]");
						}
					}else if(CubeValid(xCo1 + 1,yCo1 + 1)){
						goGo = (GameCube) _cubeData[xCo1 + 1,yCo1 + 1].GetComponent(typeof(GameCube));
						foundGo = true;
						startx = goGo.GetCOX();
						starty = goGo.GetCOY();
						desx = xCo1;
						desy = yCo1;
						if(needChecking){
							Debug.Log("Slide from [" + (xCo1 + 1).ToString() + "," + (yCo1 + 1).ToString() + "] to [" + xCo1 + "," + yCo1 + "]");
						}
					}else {
						if(needChecking){
							Debug.Log("FallOneLevel   NO valid cube");
						}
					}
				}else {
					if(CubeValid(xCo1 + 1,yCo1 + 1)){
							goGo = (GameCube) _cubeData[xCo1 + 1,yCo1 + 1].GetComponent(typeof(GameCube));
							foundGo = true;
							startx = goGo.GetCOX();
							starty = goGo.GetCOY();
							desx = xCo1;
							desy = yCo1;
							
							if(needChecking){
								Debug.Log("Slide from [" + (xCo1 + 1).ToString() + "," + (yCo1 + 1).ToString() + "] to [" + xCo1 + "," + yCo1 + "]");
							}
					}else if(CubeValid(xCo1 + 1,yCo1 - 1)){
						goGo = (GameCube) _cubeData[xCo1 + 1,yCo1 - 1].GetComponent(typeof(GameCube));
						foundGo = true;
						startx = goGo.GetCOX();
						starty = goGo.GetCOY();
						desx = xCo1;
						desy = yCo1;
						
						if(needChecking){
							Debug.Log("Slide from [" + (xCo1 + 1).ToString() + "," + (yCo1 - 1).ToString() + "] to [" + xCo1 + "," + yCo1 + "]");
						}
					}else {
						if(needChecking){
							Debug.Log("FallOneLevel   NO valid cube 1");
						}
					}
				}
			}else {
				// Scans up the column from the row just above the hole. Fixed cubes and cells
				// whose cube reports a different coordinate are skipped.
				for (int i = xCo + 1; i < row; i++) {
					if(cubesTypeReflection[i,yCo] > 0 && cubesScriptReflection[i,yCo] != null) {
						GameObject tCube = cubesScriptReflection[i,yCo].gameObject;
						GameCube cScript = cubesScriptReflection[i,yCo];
						if(cScript.GetCOY() == yCo && cScript.GetCOX() > xCo && cScript.GetCOX() < row){	
							if(cScript.IsFixedCube()){
								continue;
							}else {
								// Without sliding, each movable cube clears its cell and falls by
								// count levels. count starts at 1 and grows by one for each
								// occupied cell directly below it, stopping at the first empty
								// one. For example, a cube at row 5 with row 4 empty falls 1.
								if(!slideFlag) {
									_data[cScript.GetCOX(),cScript.GetCOY()] = 0;
									_cubeData[cScript.GetCOX(),cScript.GetCOY()] = null;
									
									int count = 1;
									for (int k = cScript.GetCOX() - 1; k >= 0; k--) {
										if(IsEmptyCube(k,cScript.GetCOY())){
											break;
										}else {
											count ++;
										}
									}
									cScript.FallNLevel(count);
								}else {
									// In slide mode with a wall above the hole, only cubes at or
									// below the wall row fall, and only if they are neither
									// chained nor musked. After falling one level, a cube that is
									// blocked above or has nothing above looks for a diagonal
									// neighbour to slide into its old cell.
									if(alreadyFindWall){
										if(cScript.GetCOX() <= wallPos && !cScript.IsChained() && !cScript.IsMusked()){
											
											int tmpXCo = cScript.GetCOX();
											int tmpYCo = cScript.GetCOY();
											_data[cScript.GetCOX(),cScript.GetCOY()] = 0;
											_cubeData[cScript.GetCOX(),cScript.GetCOY()] = null;
											cScript.FallOneLevel();
											cScript.StartMove(1f);
											if(StageManager.GetInstance().BackgroundBlockWall(tmpXCo + 1,tmpYCo) || IsCubeFixed(tmpXCo + 1,tmpYCo) || DoNotHaveCubesAbove(tmpXCo,tmpYCo)){
												
												int xCo1 = tmpXCo;
												int yCo1 = tmpYCo;
												
												bool drct;
												if(UnityEngine.Random.Range(1,3) == 1){
													drct = true;
												}else {
													drct = false;
												}
												if(drct){
													if(CubeValid(xCo1 + 1,yCo1 - 1)){
														goGo = (GameCube) _cubeData[xCo1 + 1,yCo1 - 1].GetComponent(typeof(GameCube));
														foundGo = true;
														startx = goGo.GetCOX();
														starty = goGo.GetCOY();
														desx = xCo1;
														desy = yCo1;
														
														if(needChecking){
															Debug.Log("Slide from [" + (xCo1 + 1).ToString() + "," + (yCo1 - 1).ToString() + "] to [" + xCo1 + "," + yCo1 + "]");
														}
													}else if(CubeValid(xCo1 + 1,yCo1 + 1)){
														goGo = (GameCube) _cubeData[xCo1 + 1,yCo1 + 1].GetComponent(typeof(GameCube));
														foundGo = true;
														startx = goGo.GetCOX();
														starty = goGo.GetCOY();
														desx = xCo1;
														desy = yCo1;
														
														if(needChecking){
															Debug.Log("Slide from [" + (xCo1 + 1).ToString() + "," + (yCo1 + 1).ToString() + "] to [" + xCo1 + "," + yCo1 + "]");
														}
													}
												}else {
													if(CubeValid(xCo1 + 1,yCo1 + 1)){
														goGo = (GameCube) _cubeData[xCo1 + 1,yCo1 + 1].GetComponent(typeof(GameCube));
														foundGo = true;
														startx = goGo.GetCOX();
														starty = goGo.GetCOY();
														desx = xCo1;
														desy = yCo1;
														
														if(needChecking){
															Debug.Log("Slide from [" + (xCo1 + 1).ToString() + "," + (yCo1 + 1).ToString() + "] to [" + xCo1 + "," + yCo1 + "]");
														}
													}else if(CubeValid(xCo1 + 1,yCo1 - 1)){
														goGo = (GameCube) _cubeData[xCo1 + 1,yCo1 - 1].GetComponent(typeof(GameCube));
														foundGo = true;
														startx = goGo.GetCOX();
														starty = goGo.GetCOY();
														desx = xCo1;
														desy = yCo1;
														
														if(needChecking){
															Debug.Log("Slide from [" + (xCo1 + 1).ToString() + "," + (yCo1 - 1).ToString() + "] to [" + xCo1 + "," + yCo1 + "]");
														}
													}
												}
											}
										}
									}else {
										// In slide mode with no wall found, every movable cube in
										// the scan drops exactly one level.
										_data[cScript.GetCOX(),cScript.GetCOY()] = 0;
										_cubeData[cScript.GetCOX(),cScript.GetCOY()] = null;
										cScript.FallOneLevel();
										cScript.StartMove(1f);
									}
								}
							}
						}else {
							continue;
						}
					}else {
						// An empty cell at or below the wall row may be a frame exit. The fed cube
						// lands one row below that empty cell, at i - 1, rather than in the
						// original hole.
						if(i <= wallPos){
							if(StageManager.GetInstance().BackgroundFrameVolumOut(i,yCo,out  outx,out outy) && IsFallableCube(outx,outy)){
								if(needChecking){
									Debug.Log("Volum Out EXX [" + i + "," + yCo + "].pos = [" + outx + "," + outy + "]");
								}
								goGo = cubesScriptReflection[outx,outy];
								foundGo = true;
								startx = outx;
								starty = outy;
								desx = i - 1;
								desy = yCo;
								_data[outx,outy] = 0;
								_cubeData[outx,outy] = null;
								goGo.SetGameCoordinate(desx,desy);
								Vector3 start = GetCubePosition(outx,outy);
								Vector3 des = GetCubePosition(desx,desy);
								goGo.StartMoveVolution(4,new Vector3(start.x,start.y - tileHeight/2,start.z),new Vector3(des.x,des.y + tileHeight/2,des.z));
								FallOneLevel(startx,starty);
								return;
							}
						}else {
							continue;
						}
					}
				}
			}
		}
		// The grid's source cell is cleared only if it still holds this cube's object, because the
		// frame-exit path has already nulled it. The recursion then fills the cell the cube
		// vacated.
		if(foundGo){
			goGo.SetGameCoordinate(desx,desy);
			goGo.StartMove(1f);
			
			if((_cubeData[startx,starty] != null) && (((GameObject)_cubeData[startx,starty]).Equals(goGo.gameObject))){
				_cubeData[startx,starty] = null;
				_data[startx,starty] = 0;
			}
			
			FallOneLevel(startx,starty);
		}else {
			if(needChecking){
				Debug.Log("FallOneLevel   noBirth=" + noBirth);
			}
			// Without sliding, spawning ignores noBirth. The birth row is the top row minus the
			// walls or fixed cubes stacked at the column's top. For example, with 9 rows and two
			// blocked top cells, needDropRow is 2 and the cube is born at row 6.
			if(!slideFlag){
				int needDropRow = 0;
				for (int i = row - 1; i >= 0 ; i--) {
					if(StageManager.GetInstance().BackgroundBlockWall(i,yCo) || IsCubeFixed(i,yCo)){
						needDropRow ++;
						continue;
					}else {
						break;
					}
				}
				if(needChecking){
					Debug.Log("FallOneLevel   count=" + needDropRow);
					Debug.Log("FallOneLevel   HaveCubeWithTarget=" + HaveCubeWithTarget(row - 1 - needDropRow,yCo));
				}
				
				// No cube is spawned if one already targets the birth cell, so repeated calls do
				// not stack duplicates.
				if(!HaveCubeWithTarget(row - 1 - needDropRow,yCo)){
					int type = GenerateRandomType(row - 1 - needDropRow,yCo);
					GameObject gameObject = (GameObject) Instantiate(cubePrefab);
					gameObject.transform.parent = _gamePanel.transform;
					gameObject.transform.localScale = new Vector3(1,1,1);
					// The new cube is placed 100 units above its start so it visibly drops in. If
					// the cell below has a positive target y, it starts one tile above that;
					// otherwise it starts half a tile above the grid top. x is the column centre:
					// with tileWidth 80 and yCo 2, x is 3*80 - 40 = 200.
					float y = GetCubePosYWithTarget(row - 1 - needDropRow - 1,yCo);
					if(y > 0){
						gameObject.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth/2,y + tileHeight + 100,0);	
					}else {
						gameObject.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth/2,row * tileHeight + tileHeight/2 + 100,0);	
					}
					
					GameCube _cube = (GameCube) gameObject.GetComponent(typeof(GameCube));
					// The target coordinate is set before StartMove, so the move heads to the
					// birth cell. The type is applied after the move starts.
					_cube.SetGameCoordinate(row - 1 - needDropRow,yCo);
					
					_cube.StartMove(1f);
					
					_cube.SetCubeType(type, false);
					
					// The cube is registered as falling and in allCubes before birth listeners are
					// notified.
					AddFalling(gameObject);
					
					allCubes.Add(gameObject);
					NotifyCubeBirth(gameObject,type,row - 1 - needDropRow,yCo);
					if(needChecking){
						Debug.Log("FallOneLevel  birth a cubebbbbbbb  [x=" + (row - 1 - needDropRow) + ",y=" + yCo + "]    ");
					}
				}
				
			}else {
				if(!noBirth){

					int needDropRow = 0;
					for (int i = row - 1; i >= 0 ; i--) {
						if(StageManager.GetInstance().BackgroundBlockWall(i,yCo) || IsCubeFixed(i,yCo)){
							needDropRow ++;
							continue;
						}else {
							break;
						}
					}
					if(needChecking){
						Debug.Log("FallOneLevel   count=" + needDropRow);
						Debug.Log("FallOneLevel   HaveCubeWithTarget=" + HaveCubeWithTarget(row - 1 - needDropRow,yCo));
					}
					
					// In slide mode, spawning also needs noBirth to be false and
					// CanTouchToppestRow for this column.
					if(GetInstance().CanTouchToppestRow(yCo) && !HaveCubeWithTarget(row - 1 - needDropRow,yCo)){
						
						int type = GenerateRandomType(row - 1 - needDropRow,yCo);
						GameObject gameObject = (GameObject) Instantiate(cubePrefab);
						gameObject.transform.parent = _gamePanel.transform;
						gameObject.transform.localScale = new Vector3(1,1,1);

						float y = GetCubePosYWithTarget(row - 1 - needDropRow - 1,yCo);
						if(y > 0){
							gameObject.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth/2,y + tileHeight + 100,0);	
						}else {
							gameObject.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth/2,row * tileHeight + tileHeight/2 + 100,0);	
						}
						
						GameCube _cube = (GameCube) gameObject.GetComponent(typeof(GameCube));
						_cube.SetGameCoordinate(row - 1 - needDropRow,yCo);
						
						_cube.StartMove(1f);
						
						_cube.SetCubeType(type, false);
						
						// Four types get a random bomb counter from their own stage base. Because
						// the upper bound is exclusive, a base below 5 gives 2 to base+2, so base
						// 3 gives 2 to 5. Otherwise the range is base-3 to base+2, so base 8 gives
						// 5 to 10.
						if(type == 111){
							if(_stageBomb1CounterBase < 5){
								_cube.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb1CounterBase + 3));	
							}else {
								_cube.SetBombCounter(UnityEngine.Random.Range(_stageBomb1CounterBase - 3,_stageBomb1CounterBase + 3));
							}
							
						}else if(type == 136){
							if(_stageBomb2CounterBase < 5){
								_cube.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb2CounterBase + 3));	
							}else {
								_cube.SetBombCounter(UnityEngine.Random.Range(_stageBomb2CounterBase - 3,_stageBomb2CounterBase + 3));
							}
						}else if(type == 161){
							if(_stageBomb3CounterBase < 5){
								_cube.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb3CounterBase + 3));	
							}else {
								_cube.SetBombCounter(UnityEngine.Random.Range(_stageBomb3CounterBase - 3,_stageBomb3CounterBase + 3));
							}
						}else if(type == 186){
							if(_stageBomb5CounterBase < 5){
								_cube.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb5CounterBase + 3));	
							}else {
								_cube.SetBombCounter(UnityEngine.Random.Range(_stageBomb5CounterBase - 3,_stageBomb5CounterBase + 3));
							}
						}
	
						
						AddFalling(gameObject);
						
						allCubes.Add(gameObject);
						NotifyCubeBirth(gameObject,type,row - 1 - needDropRow,yCo);
						if(needChecking){
							Debug.Log("FallOneLevel  birth a cubebbbbbbb  [x=" + (row - 1 - needDropRow) + ",y=" + yCo + "]    ");
						}
						
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks down from the row below xCo to the window start. It returns true at the first cell
	/// that is neither a wall nor a fixed, indestructible cube. An empty range returns false.
	/// </summary>
	public bool HasNoneFixedCubeBelow(int xCo,int yCo){
		for (int i = xCo - 1; i >= CurrentWindowStartRow; i--) {
			if(!StageManager.GetInstance().BackgroundBlockWall(i,yCo) && !IsCubeFixedAndCanNotDestroy(i,yCo)){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only when a cube object occupies an in-range cell and is not moving. Empty or
	/// out-of-range cells give false.
	/// </summary>
	public bool ISStatic(int xCo,int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo, yCo] != null) {
			GameCube cScript = (GameCube) _cubeData [xCo, yCo].GetComponent (typeof(GameCube));
			if (!cScript.IsMoving ()) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// A cell counts as destroying if its cube script says so or if _data holds the destroying
	/// state. Out-of-range or untyped cells give false before the script array is read.
	/// </summary>
	public bool ISDestroying(int xCo,int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		if (cubesScriptReflection[xCo, yCo] == null) {
			return false;
		}
		if (cubesScriptReflection[xCo, yCo].IsDestroying()) {
			return true;
		}
		if(_data[xCo, yCo] == (int)GameCube.GameCubeState.DESTORYING)
			return true;
		
		return false;
	}

	/// <summary>
	/// In time mode, the pause moment is stored so GameResume can exclude the paused span.
	/// lastMatchTime is reset and the hint is hidden in every mode.
	/// </summary>
	public void GamePause(){
		_gamePause = true;
		if(timeMode){
			backupPauseTime = DateTime.Now;
		}

		lastMatchTime = DateTime.Now;

		GameHint.GetInstance ().Hide ();
	}
	/// <summary>
	/// Moves the start time forward by the paused duration. For example, a 5000 ms pause shifts
	/// _gameStartTime 5 s later, so elapsed play time ignores the pause. It relies on
	/// backupPauseTime having been set by GamePause.
	/// </summary>
	public void GameResume(){
		if(timeMode){
			DateTime now = DateTime.Now;
			_gameStartTime = _gameStartTime.AddMilliseconds(now.Subtract(backupPauseTime).TotalMilliseconds);
		}
		_gamePause = false;
	}

	public bool IsGamePause () {
		return _gamePause;
	}

	/// <summary>
	/// Ends the session. It clears play flags, resets booster buttons, switches music, hides the
	/// banner, destroys the cube objects and backgrounds, and hides the hint.
	/// </summary>
	public void GameDestroy() {
		_gamePause = false;
		_gamePlaying = false;
		_pendingCheckFruitsMoveFlag = false;

		// reset boosters button states.
		JMBoosterPanel.GetInstance().ResetEnableFlags();

		// hide particle
		HideGameBackgroundParticle();

		MusicManager.GetInstance ().PlayBGM (3, 36);
		GameTopBannerView.GetInstance ().HideWindow ();

		// The child count is read once before the loop. Every child with a GameCube component is
		// told to destroy itself via DestroyMeIm.
		int childCount = _gamePanel.transform.childCount;
		for (int j = 0; j < childCount; j++) {
			GameObject gameObject = _gamePanel.transform.GetChild (j).gameObject;
			if (gameObject == null) {
				continue;
			}
			
			GameCube script = gameObject.GetComponent (typeof(GameCube)) as GameCube;
			if (script != null) {
				script.DestroyMeIm ();
			}
		}
		
		
		if(_cubeBackground != null){
			UnityEngine.Object.Destroy(_cubeBackground);
		}

		DestroyGameBackground ();

		lastMatchTime = DateTime.Now;

		GameHint.GetInstance ().Hide ();
	}

	public void GameDestroyDelay(int frames) {
		
	}

	/// <summary>
	/// The int Random.Range excludes its upper bound, so damage is BLOCKS_POWER_COLUM to
	/// BLOCKS_POWER_COLUM + 5.
	/// </summary>
	public int GetCubeDamage() {
		return UnityEngine.Random.Range (BLOCKS_POWER_COLUM, BLOCKS_POWER_COLUM + 6);
	}

	/// <summary>
	/// Runs the normal purchase handler with _purchaseTestFlag set, which skips only the analytics
	/// payment calls. The flag is cleared again afterwards.
	/// </summary>
	public void PurchaseCornsTest(string result) {
		_purchaseTestFlag = true;
		PurchaseCorns (result);
		_purchaseTestFlag = false;
	}

	#region PurchaseRecord
	public int PurchaseTotalTimes {
		get { return _purchaseTotalTimes;}
	}
	
	
	/// <summary>
	/// Loads the running purchase amount and count from PlayerPrefs, with 0 when no value is
	/// stored.
	/// </summary>
	private void ReadPurchaseRecords() {
		_purchaseTotalAmount = PlayerPrefs.GetInt(PURCHASE_TOTAL_AMT_RECORD, 0);
		_purchaseTotalTimes =PlayerPrefs.GetInt(PURCHASE_TOTAL_TIMES_RECORD, 0);
	}
	
	/// <summary>
	/// Zeroes both totals and writes them to PlayerPrefs at once, so the reset survives a restart.
	/// </summary>
	public void ResetPurchaseRecords() {
		_purchaseTotalAmount = 0;
		_purchaseTotalTimes = 0;
		
		PlayerPrefs.SetInt(PURCHASE_TOTAL_AMT_RECORD,_purchaseTotalAmount);
		PlayerPrefs.SetInt(PURCHASE_TOTAL_TIMES_RECORD,_purchaseTotalTimes);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Adds the amount, increments the count and persists both. When the count becomes exactly 1,
	/// the first-purchase bonus is granted: two extra max lives, 30 diamonds, 500 corns and 5 of
	/// boost 1. The amount is then uploaded to the data server.
	/// </summary>
	private void PurchaseComplete(int dollarsAmt) {
		_purchaseTotalAmount += dollarsAmt;
		_purchaseTotalTimes ++;

		PlayerPrefs.SetInt(PURCHASE_TOTAL_AMT_RECORD,_purchaseTotalAmount);
		PlayerPrefs.SetInt(PURCHASE_TOTAL_TIMES_RECORD,_purchaseTotalTimes);
		PlayerPrefs.Save();


		if (_purchaseTotalTimes == 1) {
			MessageWindow.GetInstance().ShowFirstPurchaseSplashWindow();

			LifeManager.GetInstance().ExpandMaxLivesTo(LifeManager.GetInstance().MaxLives + 2);
			UserManager.GetInstance().AddDiamonds(30);
			UserManager.GetInstance().AddCorns(500);
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 5);
		}

		DataServerManager.GetInstance().UploadPaymentData(dollarsAmt);
	}

	/// <summary>
	/// Dispatches on the store result string. Each success grants its rewards, closes the purchase
	/// UI, clears IAPConnection.Purchasing, resets the engine position and records the amount
	/// through PurchaseComplete. Any unmatched string does nothing.
	/// </summary>
	public void PurchaseCorns(string result) {
		Debug.Log("PurchaseCorns   callback result=" + result);

		if(result.Equals("dPack1")){
			UserManager.GetInstance().AddDiamonds(8);
			MessageWindow.GetInstance().PurchaseDiamondsClose();
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			MyUIRoot.GetInstance().ResetGameEnginePos();
			PurchaseComplete(1);
			if(!_purchaseTestFlag){
				Umeng.GA.Pay(1,Umeng.GA.PaySource.AppStore,8);
			}
		}else if(result.Equals("dPack2")){
			UserManager.GetInstance().AddDiamonds(42);
			MessageWindow.GetInstance().PurchaseDiamondsClose();
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			MyUIRoot.GetInstance().ResetGameEnginePos();
			PurchaseComplete(5);
			if(!_purchaseTestFlag){
				Umeng.GA.Pay(5,Umeng.GA.PaySource.AppStore,42);
			}
		}else if(result.Equals("dPack3")){
			// The diamond grant is split into two adds. For example, 88 + 40 gives the 128
			// reported to analytics.
			UserManager.GetInstance().AddDiamonds(88);
			UserManager.GetInstance().AddDiamonds(40);
			MessageWindow.GetInstance().PurchaseDiamondsClose();
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			// Larger packs also turn ads off, both in the user flag and in the banner manager.
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			PurchaseComplete(10);
			if(!_purchaseTestFlag){
				Umeng.GA.Pay(10,Umeng.GA.PaySource.AppStore,128);
			}
		}else if(result.Equals("dPack4")){
			UserManager.GetInstance().AddDiamonds(276);
			UserManager.GetInstance().AddDiamonds(200);
			MessageWindow.GetInstance().PurchaseDiamondsClose();
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			PurchaseComplete(30);
			if(!_purchaseTestFlag){
				Umeng.GA.Pay(30,Umeng.GA.PaySource.AppStore,476);
			}
		}else if(result.Equals("dPack5")){
			UserManager.GetInstance().AddDiamonds(480);
			UserManager.GetInstance().AddDiamonds(500);
			MessageWindow.GetInstance().PurchaseDiamondsClose();
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			MessageWindow.GetInstance().ShowChristmasPurchaseSplashWindow(500);
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			PurchaseComplete(50);
			if(!_purchaseTestFlag){
				Umeng.GA.Pay(50,Umeng.GA.PaySource.AppStore,480);
			}
		}else if(result.Equals("dPack6")){
			UserManager.GetInstance().AddDiamonds(1000);
			UserManager.GetInstance().AddDiamonds(1200);
			MessageWindow.GetInstance().PurchaseDiamondsClose();
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			MessageWindow.GetInstance().ShowChristmasPurchaseSplashWindow(1200);
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			PurchaseComplete(100);
			if(!_purchaseTestFlag){
				Umeng.GA.Pay(100,Umeng.GA.PaySource.AppStore,1000);
			}
		}else if(result.Equals("LPack")){
			int amtD;
			int amtC;
			int amtL;
			int amtB1;
			int amtB2;
			int amtB3;
			int amtB4;

			// Reward amounts come from the current limited-time offer. Diamonds, corns, lives and
			// boosts 1 to 4 are then granted, and the offer is disabled and its window closed.
			LimitTimeProductManager.GetInstance().GetOfferNums(out amtD,out  amtC,out  amtL,out amtB1,out amtB2,out amtB3,out amtB4);

			UserManager.GetInstance().AddDiamonds(amtD);
			UserManager.GetInstance().AddCorns(amtC);
			LifeManager.GetInstance().AddLife(amtL);
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(1,amtB1);
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(2,amtB2);
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(3,amtB3);
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(4,amtB4);


			MessageWindow.GetInstance().ShowWarning("Purchase succeed. All items have been added to your game. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			MyUIRoot.GetInstance().ResetGameEnginePos();
			PurchaseComplete(1);
			if(!_purchaseTestFlag){
				Umeng.GA.Pay(1,Umeng.GA.PaySource.AppStore,100);
			}

			LimitTimeProductManager.GetInstance().DisalbeCurrentOffer();
			MessageWindow.GetInstance().CloseLimitOfferWindow();
		}else if(result.Equals("ads")){
			MessageWindow.GetInstance().PurchaseDiamondsClose();
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			PurchaseComplete(1);
			if(!_purchaseTestFlag){
				Umeng.GA.Pay(1,Umeng.GA.PaySource.AppStore,8);
			}
		}else if(result.Equals("FAIL")){
			MessageWindow.GetInstance().ShowWarning("Purchase failed! Try it later!");
			IAPConnection.GetInstance().Purchasing = false;
		}else if(result.Equals("RESTORE-F")){
			MessageWindow.GetInstance().ShowWarning("Restore failed! Try it later!");
			IAPConnection.GetInstance().Purchasing = false;
		}
	}
	#endregion

	/// <summary>
	/// Turning the mode off moves the ChuiScript object to y 2000 and resets ChuiX and ChuiY to -1.
	/// </summary>
	public bool ChuiMode {
		get { return chuiMode;}
		set { 
			chuiMode = value;
			if(!chuiMode) {
				ChuiScript.GetInstance().transform.localPosition = new Vector3(0f, 2000f, -2f);
				chuiX = chuiY = -1;
			}
		}
	}

	public int ChuiX {
		get { return chuiX; }
		set { chuiX = value; }
	}
	
	public int ChuiY {
		get { return chuiY; }
		set { chuiY = value; }
	}

	#region scoreFactorMagic
	public int ScoreFactorMagic {
		get { return scoreFactorMagic; }
	}
	#endregion

	#region Fixed trapped fruit
	/// <summary>
	/// True only for an in-range, typed cell whose cube is trapped with TrappedType 2.
	/// </summary>
	public bool IsFixedTrappedFruit(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		if (cubesScriptReflection [xCo, yCo].Trapped && (cubesScriptReflection [xCo, yCo].TrappedType == 2)) {
			return true;
		}
		return false;
	}
	#endregion

	#region chained cube
	/// <summary>
	/// Like the other cell queries here, it checks bounds and a positive type before reading
	/// cubesScriptReflection. Out-of-range or empty cells give false.
	/// </summary>
	public bool IsCubeChained(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsChained();
	}

	public bool IsCubeChainedSingle(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsChainedSingle();
	}
	#endregion

	#region musk cube
	public bool IsCubeMusked(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection [xCo, yCo].IsMusked();
	}

	public bool IsCubeSpreadIce(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsMuskSpreadIce();
	}
	#endregion
}
