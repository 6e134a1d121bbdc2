/*
 * Answers per-cell questions about which kind of cube is on the board, and moves the vertical view
 * window over boards taller than ten rows. Each IsCube* query returns false for coordinates
 * outside row by colum or for an empty cell, so callers can probe neighbours without their own
 * bounds checks. CheckViewWindowMoving combines these queries with StageManager's gather goals. It
 * finds the highest-indexed row that still holds a goal item and lowers the window start row
 * toward it. MoveViewWindowTo only records a target and raises the slipping flag. SetViewWindowByY
 * places the panels, and InitViewWindow resets the window to row 0 and records the game panel's
 * resting position.
 */
using UnityEngine;


public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// These queries read cubesTypeReflection and cubesScriptReflection rather than _cubeData. A
	/// type value of zero or below marks a cell with no initialised cube and yields false before
	/// the script array is touched.
	/// </summary>
	public bool IsCubeFixed(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		// Possibility invoked before GameCube is init
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsFixedCube();
	}
	/// <summary>
	/// Uses the same guard sequence as IsCubeFixed; only the final GameCube predicate differs, as
	/// in every query down to IsCubeCloudWall.
	/// </summary>
	public bool IsCubeFixedAndCanNotDestroy(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		// Possibility invoked before GameCube is init
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsFixedCubeAndCanNotDestroy();
	}
	public bool IsCubeFixedAndCanDestroy(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		// Possibility invoked before GameCube is init
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsFixedCubeAndCanDestroy();
	}
	public bool IsCubeEnemy(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		// Possibility invoked before GameCube is init
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsEnemyCube();
	}
	public bool IsCubePiggy(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsPiggyCube();
	}
	public bool IsCubeBall(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsBallCube();
	}
	public bool IsCubeEggy(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsEggyCube();
	}
	public bool IsCubeUFO(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsUFOCube();
	}
	public bool IsCubeHat(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsHatCube();
	}

	public bool IsCubeFoam(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsFoamCube();
	}
	public bool IsCubeFoamFix(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsFoamCubeFix();
	}

	public bool IsCubeMushroom(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsMushroomCube();
	}

	public bool IsCubeCloudWall(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		return cubesScriptReflection[xCo, yCo].IsCloudWallCube();
	}

	/// <summary>
	/// From here the queries look up _cubeData instead. A null GameObject counts as empty;
	/// otherwise the GameCube component is fetched again on every call.
	/// </summary>
	public bool IsCubeFlower(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
			return false;
		// The as-cast gives null for an object without a GameCube, so each occupied _cubeData cell
		// is expected to carry one.
		GameCube curCube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return curCube.IsFlowerCube();
	}

	public bool IsCubeCandyPot(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
			return false;
		GameCube curCube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return curCube.IsCandyPotCube();
	}
	public bool IsCubeWasher(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
			return false;
		GameCube curCube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return curCube.IsWasherCube();
	}
	public bool IsCubeSoap(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
			return false;
		GameCube curCube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return curCube.IsSoapCube();
	}

	public bool IsCubeTrapped(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
			return false;
		GameCube curCube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		// Reads the Trapped property rather than a kind predicate, so any kind of cube can answer
		// true.
		return curCube.Trapped;
	}

	public bool IsCube6(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
			return false;
		GameCube curCube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		// Compares the raw type code returned by GetCubeType with 6; no predicate method is
		// involved.
		return curCube.GetCubeType() == 6;
	}

	public bool IsCubePumpkin(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
			return false;
		GameCube curCube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return curCube.IsPumpkinCube();
	}

	public bool IsCubeHoneyPot(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
			return false;
		GameCube curCube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return curCube.IsHoneyPotCube();
	}
	/// <summary>
	/// Counts over allCubes, which covers the whole board rather than only the visible window; each
	/// element must carry a GameCube.
	/// </summary>
	public int CubeEnemyNum() {
		int ret = 0;
		foreach (GameObject go in allCubes) {
			GameCube curGC = go.GetComponent(typeof(GameCube)) as GameCube;
			if (curGC.IsEnemyCube()) {
				ret ++;
			}
		}
		return ret;
	}

	public int CubeSpreadIceNum()
	{
		int ret = 0;
		// Unlike the other two counters, a null allCubes gives 0 here instead of being enumerated.
		if (allCubes == null)
			return ret;
		foreach (GameObject go in allCubes)
		{
			GameCube curGC = go.GetComponent(typeof(GameCube)) as GameCube;
			if (curGC.IsMuskSpreadIce())
			{
				ret++;
			}
		}
		return ret;
	}

	public int CubePiggyNum() {
		int ret = 0;
		foreach (GameObject go in allCubes) {
			GameCube curGC = go.GetComponent(typeof(GameCube)) as GameCube;
			if (curGC.IsPiggyCube()) {
				ret ++;
			}
		}
		return ret;
	}

	/// <summary>
	/// The board row index where the visible window starts; only InitViewWindow and
	/// MoveViewWindowTo assign it.
	/// </summary>
	public int CurrentWindowStartRow {
		get {return _currentWindowStartRow;}
	}

	public int CurrentTopRow {
		// The row index just past the window: the start row plus CURRENT_WINDOW_HEIGHT.
		get {return _currentWindowStartRow + CURRENT_WINDOW_HEIGHT;}
	}

	// move window if there's background mud behind on the bottom row
	public void CheckViewWindowMoving() {
		// Does nothing while a slide is under way, so a new target is chosen only after the window
		// has stopped.
		if (IsViewWindowMoving()) {
			return;
		}
		// windowTop is the candidate start row for one goal kind. maxWindowTop keeps the largest
		// candidate over all active kinds and starts at 0, the lowest allowed start.
		int windowTop = 0;
		int maxWindowTop = 0;
		// Each row where a goal is found becomes a start row five below it, clamped at 0.
		const int VIEW_WINDOW_MAX_ROW = 5;

		// Only stage mode 3 moves the window; mode 13 and every other mode leave it untouched.
		switch (StageManager.GetInstance().StageMode) {
		case 3: {
			if (StageManager.GetInstance().IsGatherMud()) {
				// Scans rows from the highest index down, so the first row with a match decides
				// windowTop for this goal kind. For example, a match at row 12 gives 12 - 5 = 7,
				// and one at row 3 gives -2, which is clamped to 0.
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (StageManager.GetInstance().BackgroundMudAll(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							// Setting i to -1 ends the outer scan once the inner loop exits, so
							// lower rows are never examined. If the inner loop keeps running, any
							// further hit computes -1 - 5, which clamps to 0 and cannot raise
							// maxWindowTop.
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			// Every following block repeats the same scan with a different predicate. Each gather
			// goal that the stage reports as active can only raise maxWindowTop, never lower it.
			if (StageManager.GetInstance().IsGatherChain()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeChainedSingle(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherMushroom()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeMushroom(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherFoam()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeFoam(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherFoamFix()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeFoamFix(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}

			if (StageManager.GetInstance().IsGatherEnemy()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeEnemy(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			// Balls count only when HaveBallSpot is false, so on a board with a ball spot they
			// never affect the window.
			if (StageManager.GetInstance().IsGatherBall() && !HaveBallSpot()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeBall(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			// Likewise, eggy cubes are skipped when StageData reports an eggy pot.
			if (StageManager.GetInstance().IsGatherEggy() && !StageData.GetInstance().HaveEggyPot()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeEggy(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherPiggy()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubePiggy(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherUFO()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeUFO(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherMusk())
			{
				for (int i = row - 1; i >= 0; i--)
				{
					for (int j = 0; j < colum; j++)
					{
						if (IsCubeMusked(i, j))
						{
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0)
							{
								windowTop = 0;
							}
							if (windowTop > maxWindowTop)
							{
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherSpreadIce())
			{
				for (int i = row - 1; i >= 0; i--)
				{
					for (int j = 0; j < colum; j++)
					{
						if (IsCubeSpreadIce(i, j))
						{
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0)
							{
								windowTop = 0;
							}
							if (windowTop > maxWindowTop)
							{
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherCandy()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeCandyPot(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}

			if (StageManager.GetInstance().IsGatherFlower()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeFlower(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherCube6()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCube6(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			if (StageManager.GetInstance().IsGatherTrapped()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (IsCubeTrapped(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			// Sand, like mud, is read from StageManager's background data rather than from the
			// cubes.
			if (StageManager.GetInstance().IsGatherSand()) {
				for (int i = row - 1; i >= 0; i--) {
					for (int j = 0; j < colum; j++) {
						if (StageManager.GetInstance().BackgroundFrameSandAll(i, j)) {
							windowTop = i;
							windowTop = windowTop - VIEW_WINDOW_MAX_ROW;
							if (windowTop < 0) {
								windowTop = 0;
							}
							if (windowTop > maxWindowTop) {
								maxWindowTop = windowTop;
							}
							i = -1;
							j = VIEW_WINDOW_MOVE_INIT_SPEED;
						}
					}
				}
			}
			// The window only ever moves to a lower start row here. With a current start of 6 and
			// a result of 4 it moves to 4, while a result of 8 leaves it at 6. If no goal is
			// found, maxWindowTop stays 0 and the window heads to row 0.
			if (maxWindowTop < _currentWindowStartRow) {
                MoveViewWindowTo(maxWindowTop);
			}
			break;
		}
		case 13:
		{
			break;
		}
		default: break;
        }
	}

	public void CheckStartupViewWindowMove() {
		// Runs the startup move only while initialisation is unfinished. StartupViewWindowMove
		// itself sets gameInitFinished only for boards of ten rows or fewer.
		if (!gameInitFinished) {
			StartupViewWindowMove();
		}
	}

	public void StartupViewWindowMove() {
		// A board of ten rows or fewer fits in the window, so initialisation finishes at once.
		// Duplicate pigs and empty cells are checked, and a switch check is queued starting from
		// frame 0.
		if (row <= 10) {
			gameInitFinished = true;
			CheckPigDuplicate();
			CheckEmptyCubeAll();
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
		} else {
			// Taller boards start a slide to start row row - 10; for example, 16 rows slides to
			// row 6. gameInitFinished is not set on this path.
			MoveViewWindowTo(row - 10);
		}
	}

	public void InitViewWindow() {
		// Both branches are identical: regardless of board height, the panels are placed for y 0
		// and the start row is reset to 0.
		if (row <= 10) {
			SetViewWindowByY((0) * tileHeight);
			_currentWindowStartRow = 0;
		} else {
			SetViewWindowByY((0) * tileHeight);
			_currentWindowStartRow = 0;
		}
		// Records the game panel's local position after placement.
		_orignalPosition = _gamePanel.transform.localPosition;
	}

	public void MoveViewWindowTo(int startIndex = -1) {
		// A request for the current start row is ignored, so repeated calls with the same target
		// do not restart the slide or reset its speed.
		if (startIndex == _currentWindowStartRow) {return;}
		// Boards of ten rows or fewer snap back to row 0 at once, whatever startIndex was. They
		// also call CheckDisappearAll and clear the slipping flag.
		if (row <= 10) {
			SetViewWindowByY((0) * tileHeight);
            Debug.Log("MoveViewWindowTo 1 _currentWindowStartRow=" + _currentWindowStartRow);
            _currentWindowStartRow = 0;
			CheckDisappearAll();
			_viewWindowSlipping = false;
		} else {
			// A negative startIndex, including the default -1, means row - 10; any other value is
			// taken as given, without a range check.
			if(startIndex < 0) {
				_currentWindowStartRow = row - 10;
			} else {
				_currentWindowStartRow = startIndex;
			}
			// Only the target and the starting speed are recorded; the panels are not moved here.
			// IsViewWindowMoving reports true until the flag is cleared.
			_viewWindowSlipping = true;
			viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
		}
	}

	private void SetViewWindowByY(float yPos) {
		// Boards of ten rows or fewer are never shifted. Only the y component of each clip range
		// is set, to half of ten tile heights, and yPos is ignored.
		if (row <= 10) {
			_gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x, (10) * tileHeight / 2, _gamePanel.clipRange.z, _gamePanel.clipRange.w);
			_backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x, (10) * tileHeight / 2, _backgroundPanel.clipRange.z, _backgroundPanel.clipRange.w);
			_backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x, (10) * tileHeight / 2, _backgroundTilePanel.clipRange.z, _backgroundTilePanel.clipRange.w);
			_orignalPosition = _gamePanel.transform.localPosition;
		} else {
			// The game, power, background and background tile panels move together to yPos; the
			// power panel's clip range is not changed.
			_gamePanel.transform.localPosition = new Vector3(_gamePanel.transform.localPosition.x, yPos, _gamePanel.transform.localPosition.z);
			_powerPanel.transform.localPosition = new Vector3(_powerPanel.transform.localPosition.x, yPos, _powerPanel.transform.localPosition.z);
			// Offsetting the clip y by -yPos keeps the clipped area in place while the content
			// shifts. For example, tileHeight 80 and yPos -160 give 160 + 400 = 560.
			_gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x, -yPos + (10) * tileHeight / 2, _gamePanel.clipRange.z, _gamePanel.clipRange.w);
			_backgroundPanel.transform.localPosition = new Vector3(_backgroundPanel.transform.localPosition.x, yPos, _backgroundPanel.transform.localPosition.z);
			_backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x, -yPos + (10) * tileHeight / 2, _backgroundPanel.clipRange.z, _backgroundPanel.clipRange.w);
			_backgroundTilePanel.transform.localPosition = new Vector3(_backgroundTilePanel.transform.localPosition.x, yPos, _backgroundTilePanel.transform.localPosition.z);
			_backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x, -yPos + (10) * tileHeight / 2, _backgroundTilePanel.clipRange.z, _backgroundTilePanel.clipRange.w);
			// Keeps _orignalPosition in step with the newly placed game panel.
			_orignalPosition = _gamePanel.transform.localPosition;
		}
	}

	/// <summary>
	/// Mirrors _viewWindowSlipping; CheckViewWindowMoving consults it before choosing a new target.
	/// </summary>
	public bool IsViewWindowMoving() {
		if (_viewWindowSlipping) {
			return true;
		}
		return false;
	}

}
