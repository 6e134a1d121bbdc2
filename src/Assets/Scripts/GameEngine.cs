/*
 * Runs the game's stage flow around the board grid. GameStart resets flags, reads stage data from
 * StageManager, centres the panels and rebuilds the [row, column] grids. GenerateRandomType then
 * picks cube types, keeping runs of three out while state 1 (the initial fill) is active and
 * adding diamonds, birth balls or special types later. Reinitialising only raises flags and frame
 * counters; WaitForCheckNewReinit clears them and either stops or starts another round, with
 * GameReinitNew ending the stage after too many tries. The file also holds the victory animation
 * coroutine, the spawning of super-power projectiles and the booster effects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public partial class GameEngine : MonoBehaviour
{	
    /// <summary>
    /// Coroutine that keeps victoryAnimingFlag true while it runs and raises the pending-victory
    /// flags only at its very end, after every wait has passed.
    /// </summary>
    private IEnumerator GameVictoryAnim1Co()
	{
		victoryAnimingFlag = true;
        // The long sequence with particles and power-panel prefabs runs only when moves remain;
        // with zero moves left only the splash and victory particle play.
        if (StageManager.GetInstance().StageMoves > 0)
        {
            // Polling every 0.4 s means the effects start up to 0.4 s after the last cube stops
            // and the last gather bullet lands.
            while (HaveMovingCubes() || HaveGatherBulletFlying())
            {
                yield return new WaitForSeconds(0.4f);
            }
            MusicManager.GetInstance().PlaySE(11, 100, 3);

            // The two particles are kept in fields rather than locals because the iTween
            // completion callbacks below find and destroy them there.
            particleObj1 = GameObject.Instantiate(myStarParticle1) as GameObject;
            particleObj1.transform.parent = GameView.GetInstance().transform;
            particleObj1.transform.localScale = new Vector3(1f, 1f, 1f);
            // The particles start 400 units left and right of the GameView centre, 80 units toward
            // the camera, and each tweens to x = 0, y = 0 at its own z.
            particleObj1.transform.localPosition = new Vector3(-400f, 0f, -80f);
            particleObj2 = GameObject.Instantiate(myStarParticle1) as GameObject;
            particleObj2.transform.parent = GameView.GetInstance().transform;
            particleObj2.transform.localScale = new Vector3(1f, 1f, 1f);
            particleObj2.transform.localPosition = new Vector3(400f, 0f, -80f);

            // iTween calls onComplete by method name on onCompleteTarget, so the string must match
            // VictoryParticle1TweenComplete exactly.
            iTween.MoveTo(particleObj1, iTween.Hash(
					"position", new Vector3(0.0f, 0.0f, particleObj1.transform.localPosition.z),
					"time", .5f,
					"islocal", true,
					"easetype", iTween.EaseType.linear, 
					"onComplete", "VictoryParticle1TweenComplete", "onCompleteTarget", this.gameObject
			));         
            iTween.MoveTo(particleObj2, iTween.Hash(
					"position", new Vector3(0.0f, 0.0f, particleObj2.transform.localPosition.z),
					"time", .5f,
					"islocal", true,
					"easetype", iTween.EaseType.linear, 
					"onComplete", "VictoryParticle2TweenComplete", "onCompleteTarget", this.gameObject
			)); 
            // 0.45 s is just under the 0.5 s tween time, so the splash begins as the particles
            // meet in the centre.
            yield return new WaitForSeconds(0.45f);

            BackgroundSplashSprite.GetInstance().StartVictorySplash(0.4f);

            ShowVictoryParticle();
            // The panel's own offset is subtracted so that, on an unrotated unit-scale panel, the
            // child lands at (320, 400) in the panel's parent space; for example, a panel at (40,
            // -20) gives a local position of (280, 420).
            float magicX = _powerPanel.transform.localPosition.x;
            float magicY = _powerPanel.transform.localPosition.y;

            GameObject obj = GameObject.Instantiate(wellDownPrefab) as GameObject;
            obj.transform.parent = _powerPanel.transform;
            obj.transform.localScale = new Vector3(0f, 0f, 0f);
            obj.transform.localPosition = new Vector3(320 - magicX, (400 - magicY), 0f);
            yield return new WaitForSeconds(1.2f);
            obj = GameObject.Instantiate(finalCatchPrefab) as GameObject;
            obj.transform.parent = _powerPanel.transform;
            obj.transform.localPosition = new Vector3(320 - magicX, (400 - magicY), 0f);
            yield return new WaitForSeconds(1.2f);
        }
        else
        {
            BackgroundSplashSprite.GetInstance().StartVictorySplash(0.4f);
            ShowVictoryParticle();
        }

        // The frame counter restarts at 0 together with the pending-victory flags, so anything
        // that counts frames for the pending victory starts from a fresh count.
        _pendingFrameCount = 0;
        _pendingGameVictory = true;
        _gamePendingV = true;

        victoryAnimingFlag = false;
	}
	
	/// <summary>
	/// iTween completion callback for the left particle; it removes the object once the move to the
	/// centre ends.
	/// </summary>
	void VictoryParticle1TweenComplete()
	{
		Destroy(particleObj1);
	}
	
	/// <summary>
	/// iTween completion callback for the right particle, handled the same way as the left one.
	/// </summary>
	void VictoryParticle2TweenComplete()
	{
		Destroy(particleObj2);
	}

    /// <summary>
    /// Waits 0.8 s and clears _gameReinitFlaging. It starts another reinit only when no match is
    /// found and CheckIfCanSwitch reports no valid swap.
    /// </summary>
    IEnumerator WaitForCheckReinit()
    {
        yield return new WaitForSeconds(0.8f);
        _gameReinitFlaging = false;
        // CheckDisappear as shown always returns false, so CheckDisappearAll is false here and the
        // decision rests on CheckIfCanSwitch.
        if (CheckDisappearAll())
        {

        }
        else if (!CheckIfCanSwitch())
        {
            GameReinit();
        }
    }

	 
    /// <summary>
    /// Returns true at the first cube still in its reinit flight, and false when none is flying or
    /// allCubes is empty.
    /// </summary>
    bool HaveCubesReinitFlying()
    {
		GameCube cubeScript;
		
		foreach(GameObject cube in allCubes)
		{	
			cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
        	if(cubeScript.IsReinitFlying())
			{
				return true;
			}
		}
		return false;
    }
	
    /// <summary>
    /// Polls every 0.2 s until no cube is still flying from the reshuffle, then waits another 0.4 s
    /// before clearing _gameNewReinitFlaging and judging the new board.
    /// </summary>
    IEnumerator WaitForCheckNewReinit()
    {
        while (HaveCubesReinitFlying())
        {
            yield return new WaitForSeconds(0.2f);
        }
        // Background block flags are reset only once every cube has landed, before the settle
        // delay.
        ResetBackgroundBlockFlags();
        yield return new WaitForSeconds(0.4f);
        _gameNewReinitFlaging = false;
        if (CheckDisappearAll())
        {
            // A board with a match counts as a success, so the retry counter goes back to zero.
            reinitTryTimes = 0;
        }
        else if (!CheckIfCanSwitch())
        {
            // A board with no possible swap loops back through GameReinitNew, which ends the stage
            // as failed once reinitTryTimes has passed 9.
            GameReinit();
        }
        else
        {
            // A playable board also clears the retry counter and refreshes the power hints on the
            // new layout.
            reinitTryTimes = 0;
            UpdateAllCubesPowerTips();
        }
    }

	/// <summary>
	/// Arms the row-by-row reinit. Its cursor starts at the last row (row - 1), column 0, with the
	/// frame index at 0.
	/// </summary>
	public void GameReinitEx()
	{
		_gameReinitFlaging = true;
		_gameReinitFrameIndex = 0;
        _gameReinitX = row - 1;
        _gameReinitY = 0;
	}
	
	/// <summary>
	/// True while either reinit path is still in progress.
	/// </summary>
	public bool IsGameReiniting()
	{
		return _gameReinitFlaging || _gameNewReinitFlaging;
	}
	
	/// <summary>
	/// Sets x and y scale to ts and keeps z at 1. Cubes marked as not reinitable keep their current
	/// scale.
	/// </summary>
	private void SetAllCubesScale(float ts)
	{
		GameCube cubeScript;
		foreach(GameObject cube in allCubes)
		{	
			cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
			if (cubeScript.IsNonCanReinitCube ()) 
            {
                continue;
            }
			cube.transform.localScale = new Vector3(ts, ts, 1);
		}
	}
	
	/// <summary>
	/// Walks the children of _gamePanel rather than allCubes, so children without a GameCube, such
	/// as projectiles, are skipped by the null check.
	/// </summary>
	private void ReinitCubesTypes()
	{
		GameCube cubeScript;
		int cubeType;
		for (int ii = 0; ii < _gamePanel.transform.childCount; ++ii)
		{
            cubeScript = _gamePanel.transform.GetChild(ii).GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript == null) 
            {
                continue;
            }
            if (cubeScript.IsNonCanReinitCube ()) 
            {
                continue;
            }
            // Random.Range with int bounds excludes the upper bound, so a count of 5 gives types 1
            // to 5. Unlike GenerateRandomType, no check against ready-made runs is done here.
            cubeType = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
            cubeScript.SetCubeType(cubeType, false);
			// Reports the new type with the cube's own grid coordinates, taken from GetCOX and
			// GetCOY.
			NotifyCubeTypeChangedNoCheck(cubeScript.GetCOX(), cubeScript.GetCOY(), cubeType, cubeScript);
		}
	}
	
	public void GameReinit()
	{
        GameReinitNew();
	}
	
	public void GameReinitNew()
	{
        // Once reinitTryTimes is above 9, the game is torn down and the stage-failed window opens
        // instead of another shuffle.
        if (reinitTryTimes > 9)
        {
            GetInstance().GameDestroy();
            MessageWindow.GetInstance().StageFailed(true);
            return;
        }

        // Only flags and a frame index are set here; the reshuffle itself is driven from these
        // fields, and WaitForCheckNewReinit clears the flag.
        _gameNewReinitFlaging = true;
        _gameNewReinitFrameIndex = 0;
	}
	
	/// <summary>
	/// Caches the four gather types from the stage; GameStart calls this only in stage mode 3.
	/// </summary>
	public void GenerateGatherType()
	{
		this.gatherType1 = StageManager.GetInstance ().GetGatherType (1);
		this.gatherType2 = StageManager.GetInstance ().GetGatherType (2);
        this.gatherType3 = StageManager.GetInstance().GetGatherType(3);
        this.gatherType4 = StageManager.GetInstance().GetGatherType(4);
	}
	
	/// <summary>
	/// Indices 1 to 4 return the cached values; any other index returns 0.
	/// </summary>
	public int GetGatherType(int ii)
	{
		if (ii == 1)
		{
			return gatherType1;
		}
		if (ii == 2)
		{
			return gatherType2;
		}
        if (ii == 3)
        {
            return gatherType3;
        }
        if (ii == 4)
        {
            return gatherType4;
        }
        return 0;
	}

	public void GenerateTrappedCubes()
	{
		
	}

    /// <summary>
    /// Read-only view of _userPlayedThisRound, which GameStart resets to false.
    /// </summary>
    public bool UserPlayedThisRound
    {
        get
        {
            return _userPlayedThisRound;
        }
    }

    /// <summary>
    /// Resets per-game state, loads the stage, positions the panels and builds the grids, in that
    /// order.
    /// </summary>
    public void GameStart()
    {
        // Range(1, 100) yields 1 to 99, so odd values (50 of 99) choose background 1 and even
        // values (49 of 99) choose background 3.
        int tmpNum = UnityEngine.Random.Range(1, 100);
        if (tmpNum % 2 == 1)
        {
            tileBgType = 1;
        }
        else
        {
            tileBgType = 3;
        }

        _stageBomb1Flag = false;
        _stageBomb2Flag = false;
        _stageBomb3Flag = false;
        _stageBomb5Flag = false;

        gameInitFinished = false;

        _switching = false;
        _checkFruitsMovingFlag = false;
        _userPlayedThisRound = false;

        lastMatchTime = System.DateTime.Now;
        _newGameFlag = true;
        GameView.GetInstance().Score = 0;
        matchCombo = 0;
        totalJewels = 0;

        stage3PowerFlag = true;
        stage2PowerFlag = true;

        _currentDiamondNum = 0;

        // State 1 marks the initial fill; GenerateRandomType uses it to avoid ready-made runs and
        // to hold back diamonds and special types.
        ToState(1);
        // The start time is kept when a game is already running, so a restart mid-play keeps the
        // first start time.
        if (!_gamePlaying)
        {
            _gameStartTime = System.DateTime.Now;
        }

        _gamePause = false;
        _pendingGameLose = false;
        _gamePlaying = true;
        _gamePendingV = false;

        // The stage data is rebuilt first, so the cube count, diamond target and gaps read below
        // belong to the current stage.
        StageManager.GetInstance().ReInitStageData(GameView.GetInstance().Stage);

        _cubeTypeCount = StageManager.GetInstance().CubeTypeCount;
        _leftDiamondNum = StageManager.GetInstance().TargetDiamondNum;

        int leftGap = StageManager.GetInstance().GetLeftGap();
        int rightGap = StageManager.GetInstance().GetRightGap();
        int topGap = StageManager.GetInstance().GetTopGap();
        int bottomGap = StageManager.GetInstance().GetBottomGap();

        // The offset works out to (rightGap - leftGap) / 2 tiles. For example, with tileWidth 80,
        // leftGap 1 and rightGap 3, gapWidth is 320 and x = 160 - 80 = 80, which centres the used
        // columns.
        float gapWidth = (leftGap + rightGap) * tileWidth;
        float gapHeight = (topGap + bottomGap) * tileHeight;
        // Vertical centring by gaps applies only to boards of 10 rows or fewer; taller boards keep
        // y = 0.
        if (row <= 10)
        {
            _gamePanel.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, gapHeight / 2 - bottomGap * tileHeight, 0); 
            _backgroundPanel.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, gapHeight / 2 - bottomGap * tileHeight, 0);
            _backgroundTilePanel.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, gapHeight / 2 - bottomGap * tileHeight, 0);
            // The power panel sits at z = -10, in front of the board layers, which share one x/y
            // offset.
            _powerPanel.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, gapHeight / 2 - bottomGap * tileHeight, -10);
            _gameParticleObjs.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, gapHeight / 2 - bottomGap * tileHeight, 0);
        }
        else
        {
            _gamePanel.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, 0, 0);
            _backgroundPanel.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, 0, 0);
            _backgroundTilePanel.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, 0, 0);
            _powerPanel.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, 0, -10);
            _gameParticleObjs.transform.localPosition = new Vector3(gapWidth / 2 - leftGap * tileWidth, 0, 0);
        }

		if (StageManager.GetInstance().StageMode == 3)
		{	
			GenerateGatherType();
		}
        // A first diamond column is picked for diamond mode 4 or diamond-gathering stages.
        if (StageManager.GetInstance().StageMode == 4 || StageManager.GetInstance().IsGatherDiamond())
        {
            GenerateDiamondPos();
        }
        // Booster 1 adds 5 moves before the top banner redraws the move count.
        if (JMBoosterPanel.GetInstance().IsBoostEnable(1))
		{	
			StageManager.GetInstance().StageMoves += 5;
		}
		// _output2Flag mirrors whether booster 3 is enabled at game start.
		if (JMBoosterPanel.GetInstance().IsBoostEnable(3))
		{
			_output2Flag = true;
		}
		else
		{
			_output2Flag = false;
		}

        GameTopBannerView.GetInstance().UpdateMoves();

        InitViewWindow();
        InitCubeData();
        GenerateGameBackground();

        InitCubeFocus();
    }
    private void InitCubeFocus()
    {
    }
    /// <summary>
    /// Allocates fresh grids indexed [row, column], replacing any from a previous game, and resets
    /// the fill cursor and frame index to 0.
    /// </summary>
    private void InitCubeData()
    {
        _data = new int[row, colum];
        _cubeData = new GameObject[row, colum];
        _backgroundBlockObjs = new GameObject[row, colum];
        birthQueue = new Queue();
        fallingCubes = new ArrayList();
        allCubes = new ArrayList();

        cubesTypeReflection = new int[row, colum];
        cubesScriptReflection = new GameCube[row, colum];

        
        for (int ii = 0; ii < row; ii++)
        {
            for (int jj = 0; jj < colum; jj++)
            {
                cubesTypeReflection[ii, jj] = 0;
            }
        }

        _gameInitIndexX = 0;
        _gameInitIndexY = 0;
        _gameInitFrameIndex = 0;
        
        // The value -1 in both coordinates stands for no pressed cube.
        _pressedCubeX = -1;
        _pressedCubeY = -1;
    }
	
	/// <summary>
	/// Switches state and returns the previous one, so a caller can restore it later.
	/// </summary>
	private int ToState(int newState)
	{
		int temp = _gameState;
		_gameState = newState;
		return temp;
	}
	
	bool InState(int state)
	{
		return _gameState == state;
	}
	
	/// <summary>
	/// The x value is the centre of column yCo, yCo * w + w / 2; for example, tileWidth 80 and
	/// column 2 give 200. The y value, (row + 1) tile heights, places the cube above the top row.
	/// </summary>
	void SetBirthPlace(GameObject obj, int xCo, int yCo)
	{
		obj.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth/2, (row + 1) * tileHeight, 0);
	}
   
	/// <summary>
	/// Returns -1 for coordinates off the grid or an empty cell; otherwise returns the type stored
	/// in _data.
	/// </summary>
	public int GetCubeTypeEx(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return -1;
		}
			
		if (yCo < 0 || yCo >= colum)
		{
			return -1;
		}

        if (_cubeData[xCo, yCo] == null)
        {
            return -1;
        }
		return _data[xCo,yCo];
	}

    public int CurrentDiamondNum
    {
        get
        {
            return _currentDiamondNum;
        }
        set
        {
            _currentDiamondNum = value;
        }
    }
    
    /// <summary>
    /// Draws random columns until the toppest row of that column has none of the listed background
    /// blockers and the column allows diamond births. The loop has no draw limit; it ends only when
    /// an acceptable column is drawn.
    /// </summary>
    private void GenerateDiamondPos()
    {
        _nextDiamondPos = UnityEngine.Random.Range(0, colum);
        while(StageManager.GetInstance().BackgroundBlankFruitBug(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
         || StageManager.GetInstance().BackgroundCube6ChainAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
         || StageManager.GetInstance().BackgroundMushroomAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
         || StageManager.GetInstance().BackgroundFlower1(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
         || StageManager.GetInstance().BackgroundBlockEnemyAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
         || StageManager.GetInstance().BackgroundCloudWallAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
         || StageManager.GetInstance().IsDiamondForbiddenBirthInColum(_nextDiamondPos) 
         || StageManager.GetInstance().BackgroundBlockWall(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
         )
        {
            _nextDiamondPos = UnityEngine.Random.Range(0, colum);
        }
        Debug.Log("GenerateDiamondPos IIIIIIIIIII  pos=" + _nextDiamondPos);
    }
	
	/// <summary>
	/// Searches allCubes by each cube's own grid coordinates instead of reading _data. It does no
	/// bounds check and returns -1 when no cube matches.
	/// </summary>
	private int GetCubeTypeEx1(int xCo, int yCo)
	{
		GameCube cubeScript;
		
		foreach(GameObject cube in allCubes)
		{	
			cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
			if (cubeScript.GetCOX() == xCo && cubeScript.GetCOY() == yCo)
			{
				return cubeScript.GetCubeType();
			}
		}
		return -1;
	}
	
	/// <summary>
	/// The values 111, 136, 161 and 186 are the types GenerateRandomType gives under _stageBomb1,
	/// 2, 3 and 5Flag. Each counts as equal to base type 1, 2, 3 or 5 in either argument order;
	/// type 4 has no such partner.
	/// </summary>
	public bool IsTheSameType(int t1, int t2)
	{
		if (t1 == t2)
		{
			return true;
		}

		if (t1 == 111 && t2 == 1)
		{
			return true;
		}
		if (t1 == 136 && t2 == 2)
		{
			return true;
		}
		
		if (t1 == 161 && t2 == 3)
		{
			return true;
		}
		
		if (t1 == 186 && t2 == 5)
		{
			return true;
		}

		if (t2 == 111 && t1 == 1)
		{
			return true;
		}
		if (t2 == 136 && t1 == 2)
		{
			return true;
		}
		
		if (t2 == 161 && t1 == 3)
		{
			return true;
		}
		
		if (t2 == 186 && t1 == 5)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Builds a cube type in steps: a random base type, a run guard or birth-ball roll, a diamond
	/// override, bird remapping and bomb rolls. Diamonds and bombs return early.
	/// </summary>
	private int GenerateRandomType(int xCo, int yCo)
	{
        int cubetType = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
        // During the initial fill, the two cells at lower row indices (xCo - 1, xCo - 2) and lower
        // column indices (yCo - 1, yCo - 2) are read, so the new cube cannot complete a run of
        // three with them.
        if (InState(1))
        {
            int t1 = -1;
            int t2 = -1;
            int t3 = -1;
            int t4 = -1;
            t1 = GetCubeTypeEx1(xCo - 1, yCo);
			// In gather-bird stages, a neighbour of the bird start type is counted as type 4,
			// which matches a fresh draw of 4, since 4 is later turned into that same bird type.
			if (StageManager.GetInstance ().IsGatherBird()) 
			{
				if (t1 == StageManager.GetInstance().GetGatherBirtStartType())
				{
					t1 = 4;
				}
			}
            t2 = GetCubeTypeEx1(xCo - 2, yCo);
			if (StageManager.GetInstance ().IsGatherBird()) 
			{
				if (t2 == StageManager.GetInstance().GetGatherBirtStartType())
				{
					t2 = 4;
				}
			}
            t3 = GetCubeTypeEx1(xCo, yCo - 1);
			if (StageManager.GetInstance ().IsGatherBird()) 
			{
				if (t3 == StageManager.GetInstance().GetGatherBirtStartType())
				{
					t3 = 4;
				}
			}
            t4 = GetCubeTypeEx1(xCo, yCo - 2);
			if (StageManager.GetInstance ().IsGatherBird()) 
			{
				if (t4 == StageManager.GetInstance().GetGatherBirtStartType())
				{
					t4 = 4;
				}
			}

            // && binds tighter than ||, so a draw is rejected when it matches both row neighbours
            // or both column neighbours. For example, with t1 = t2 = 2, t3 = 1 and t4 = 3, a draw
            // of 2 is redrawn and a draw of 1 is kept.
            while (IsTheSameType(cubetType, t1) && IsTheSameType(cubetType, t2) || IsTheSameType(cubetType, t3) && IsTheSameType(cubetType, t4))
            {
                cubetType = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
            }
        }
        else if (StageManager.GetInstance().IsBirthBall())
        {
            // Range(1, count + 2) yields 1 to count + 1, so type 745 comes up with chance 1 /
            // (count + 1); a count of 5 gives 1 in 6.
            if (UnityEngine.Random.Range(1, _cubeTypeCount + 2) == _cubeTypeCount + 1)
            {
                cubetType = 745;
            }
        }

        // Diamonds appear only after the initial fill, on the toppest row, in columns that allow
        // them, and only while fewer than one is on the board and some are still owed; the
        // counters move together.
        if (!InState(1) && xCo == StageManager.GetInstance().GetToppestRow() &&  !StageManager.GetInstance().IsDiamondForbiddenBirthInColum(yCo))
        {
            if (StageManager.GetInstance().StageMode == 4 || StageManager.GetInstance().IsGatherDiamond())
            {
                if (_leftDiamondNum > 0)
                {
                    if (_currentDiamondNum < 1)
                    {
                        cubetType = 64;
                        _currentDiamondNum ++;
                        _leftDiamondNum --;
                        return cubetType;
                    }
                }
            }
        }
		// Type 4 is replaced by the stage's bird start type, matching the remapping of neighbours
		// above.
		if (StageManager.GetInstance ().IsGatherBird ()) 
		{
			if (cubetType == 4) 
			{
				cubetType = StageManager.GetInstance ().GetGatherBirtStartType();
			}
		}
        // A type of 64 is returned here so the bomb rolls below cannot replace it.
        if (cubetType == 64)
        {
            return cubetType;
        }
        // Range(1, 30) yields 1 to 29, so each enabled bomb kind has a 1 in 29 chance. They are
        // tried in the order 1, 2, 3, 5, and the first hit returns.
        if (!InState(1) && _stageBomb1Flag)
        {
            if (UnityEngine.Random.Range(1, 30) == 2)
            {
                cubetType = 111;
                return cubetType;
            }
        }
        if (!InState(1) && _stageBomb2Flag)
        {
            if (UnityEngine.Random.Range(1, 30) == 2)
            {
                cubetType = 136;
                return cubetType;
            }

        }
        if (!InState(1) && _stageBomb3Flag)
        {
            if (UnityEngine.Random.Range(1, 30) == 2)
            {
                cubetType = 161;
                return cubetType;
            }

        }
        // Bomb kind 5 also needs the stage's cubeTypeCount to be at least 5.
        if (!InState(1) && StageManager.GetInstance().cubeTypeCount >= 5 && _stageBomb5Flag)
        {
            if (UnityEngine.Random.Range(1, 30) == 2)
            {
                cubetType = 186;
                return cubetType;
            }

        }
        return cubetType;
    }
	
	public int GetMagicFactor()
	{
		return magicFactor;
	}
	
	/// <summary>
	/// Scans only rows from _currentWindowStartRow through CURRENT_WINDOW_HEIGHT rows, skipping
	/// cells being destroyed. It has no early exit, so every cell is checked.
	/// </summary>
	public bool CheckDisappearAll()
	{
		bool result = false;
		
		for (int ii = _currentWindowStartRow; ii < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT; ++ii)
		{
			for (int jj = 0; jj < colum; ++jj)
			{
                if (ISDestroying(ii, jj))
                {
                    continue;
                }
                if (CheckDisappear(ii, jj))
                {
                
                    result = true;
                }
            }
		}
		return result;
	}

    private bool CheckDisappear(int xCo, int yCo)
    {
        return false;
    }
    
    public bool IsSuperPowerSplashing()
    {
        return _superPowerFlag;
    }

    /// <summary>
    /// Fires a prop3 projectile from cell (x1, y1) toward the given cube's transform. Only the
    /// source cell is range-checked.
    /// </summary>
    private void SuperPowerPieceFlyFromToCube1(int x1, int y1, GameObject cube)
    {
        if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) return;
        if (y1 < 0 || y1 >= colum) return;
        GameObject obj;
        GameCube cubeScript0 = cube.GetComponent(typeof(GameCube)) as GameCube;
        //play prefb
        obj = GameObject.Instantiate(prop3BulletPrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.name = "SuperPower";
        obj.transform.localPosition = GetCubePosition(x1, y1);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        Props3PowerScript1 pps = obj.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
        pps.targetTransform = cubeScript0.transform;
        pps.PowerFlag = _superBombTargetPowerType;
        pps.cubeScript = cubeScript0;
    }

    /// <summary>
    /// Fires a super-power piece from (x1, y1) toward the given cube's grid position and hands the
    /// cube and power type to SuperPowerScript.
    /// </summary>
    private void SuperPowerPieceFlyFromToCube(int x1, int y1, GameObject cube)
    {
        if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) return;
        if (y1 < 0 || y1 >= colum) return;
        GameObject obj;
        GameCube cubeScript0 = cube.GetComponent(typeof(GameCube)) as GameCube;
        //play prefb
        obj = GameObject.Instantiate(superPowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.name = "SuperPower";
        obj.transform.localPosition = GetCubePosition(x1, y1);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        Vector3 diff = GetCubePosition(x1, y1) - GetCubePosition(cubeScript0.GetCOX(), cubeScript0.GetCOY());
        // Rotation is the angle of the source-minus-target vector. Atan covers only -90° to 90°,
        // so 180° is subtracted when dx < 0; for example, diff (-80, 0) gives -180°. When dx is 0
        // the division gives ±Infinity and Atan returns ±90°.
        if (diff.x >= 0)
        {
            obj.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(diff.y / diff.x) * 180f / Mathf.PI);
        }
        else
        {
            obj.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(diff.y / diff.x) * 180f / Mathf.PI - 180);
        }
        SuperPowerScript sps = obj.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
        sps.TargetPos = GetCubePosition(cubeScript0.GetCOX(), cubeScript0.GetCOY());
        sps.PowerFlag = _superBombTargetPowerType;
        sps.CubeObj = cube;
        sps.CubeBaseScript = cubeScript0;
    }

    /// <summary>
    /// Like the projectile above, but both ends are range-checked and the CheckDestroyTypeWallFlag
    /// is set on the projectile.
    /// </summary>
    private void SuperPowerPieceFlyFromTo1(int x1, int y1, int x2, int y2, GameCube cubeScript)
    {
        if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) return;
        if (x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) return;
        if (y1 < 0 || y1 >= colum) return;
        if (y2 < 0 || y2 >= colum) return;
        GameObject obj;

        // Cubes whose local y is still above row * tileHeight, above the top row, are not
        // targeted.
        if (cubeScript.transform.localPosition.y > row * tileHeight) return;

        //play prefb
        obj = GameObject.Instantiate(prop3BulletPrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.name = "SuperPower";
        obj.transform.localPosition = GetCubePosition(x1, y1);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        Props3PowerScript1 pps = obj.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
        pps.targetTransform = cubeScript.transform;
        pps.PowerFlag = _superBombTargetPowerType;
        pps.cubeScript = cubeScript;
        pps.CheckDestroyTypeWallFlag = true;
    }

    /// <summary>
    /// Aims at grid cell (x2, y2) instead of a cube object and returns without firing when that
    /// cell is empty.
    /// </summary>
    private void SuperPowerPieceFlyFromTo(int x1, int y1, int x2, int y2)
    {
        if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) return;
        if (x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) return;
        if (y1 < 0 || y1 >= colum) return;
        if (y2 < 0 || y2 >= colum) return;
        if (_cubeData[x2, y2] == null) return;
        GameObject obj;
        //play prefb
        obj = GameObject.Instantiate(superPowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.name = "SuperPower";
        obj.transform.localPosition = GetCubePosition(x1, y1);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        Vector3 diff = GetCubePosition(x1, y1) - GetCubePosition(x2, y2);
        if (diff.x >= 0)
        {
            obj.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(diff.y / diff.x) * 180f / Mathf.PI);
        }
        else
        {
            obj.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(diff.y / diff.x) * 180f / Mathf.PI - 180);
        }
        SuperPowerScript sps = obj.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
        sps.TargetPos = GetCubePosition(x2, y2);
        sps.PowerFlag = _superBombTargetPowerType;
        sps.CubeObj = _cubeData[x2, y2];
    }

    /// <summary>
    /// Each boostIndex branch is separate: 1 does nothing, 2 acts on row xCo, 3 on every cube of
    /// targetType, 4 on column yCo, and 5 adds moves. Only branch 3 also calls UseBoost.
    /// </summary>
    public void InvokeMagicBoosterAt(int boostIndex, int xCo, int yCo, int targetType = 0)
    {
        if (boostIndex == 1)
        {
        }
        else if (boostIndex == 2)
        {
            GameObject obj;
            obj = GameObject.Instantiate(booster2Prefab) as GameObject;
            obj.transform.parent = _gamePanel.transform;
            obj.name = "MagicPower";
            obj.transform.localPosition = new Vector3(200f, -45f, 0);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);        
            // This position, row xCo at column 0, is the one the booster 2 effect keeps.
            obj.transform.localPosition = GetCubePosition(xCo, 0);
            GameBottomBannerView.GetInstance().ResetAllBoosters();
            ResetBackgroundBlockFlags();
            GetInstance().HideGameBackgroundParticle();

        }
        else if (boostIndex == 3)
        {
            GameObject obj;
            Boost3BulletScript bs;
            GameCube targetCube;
            for (int ii = CurrentWindowStartRow; ii < CurrentWindowStartRow + CURRENT_WINDOW_HEIGHT; ++ii)
            {
                for (int jj = 0; jj < colum; ++jj)
                {
                    if (_cubeData[ii, jj] == null) continue;
                    targetCube = _cubeData[ii, jj].GetComponent(typeof(GameCube)) as GameCube;
                    // Only cubes in the visible window whose type equals targetType (0 by default)
                    // get a projectile; super bombs are skipped.
                    if (targetCube.GetCubeType() != targetType || targetCube.IsPowerSuperBomb())
                    {
                        continue;
                    }

                    obj = GameObject.Instantiate(boost3BulletPrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    obj.name = "MagicPower";
                    obj.transform.localPosition = targetCube.transform.localPosition;
                    obj.transform.localScale = new Vector3(1f, 1f, 1f);        
                    //set bullet's target
                    bs = obj.GetComponent(typeof(Boost3BulletScript)) as Boost3BulletScript;
                    bs.TargetCube = targetCube;
                }
            }
            GameBottomBannerView.GetInstance().ResetAllBoosters();
            GameBottomBannerView.GetInstance().UseBoost(3);
            ResetBackgroundBlockFlags();
            GetInstance().HideGameBackgroundParticle();
        }
        else if (boostIndex == 4)
        {
            GameObject obj;
            obj = GameObject.Instantiate(booster4Prefab) as GameObject;
            obj.transform.parent = _gamePanel.transform;
            obj.name = "MagicPower";
            obj.transform.localPosition = new Vector3(200f, CurrentWindowStartRow * tileHeight - 45f, 0);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);        
            // This position, row 0 at column yCo, is the one the booster 4 effect keeps.
            obj.transform.localPosition = GetCubePosition(0, yCo);
            GameBottomBannerView.GetInstance().ResetAllBoosters();
            ResetBackgroundBlockFlags();
            GetInstance().HideGameBackgroundParticle();
        }
        else if (boostIndex == 5)
        {
            StageManager.GetInstance().StageMoves += 3;
            GameTopBannerView.GetInstance().UpdateMoves();
            GameBottomBannerView.GetInstance().ResetAllBoosters();
            // Booster 5 adds 3 moves and shows "+3 Moves"; unlike the other branches, it does not
            // hide the background particle.
            ShowGameText("+3 Moves");
            ResetBackgroundBlockFlags();
        }
    }

    public void StartPowerLastForSeconds(float se)
    {
        // Starting the coroutine by its string name allows one argument and lets
        // StopCoroutine("PowerLast") cancel it.
        StartCoroutine("PowerLast", se);
    }

    /// <summary>
    /// Calls PowerBirth, waits the given seconds and then calls PowerDestroy. If the coroutine is
    /// stopped during the wait, PowerDestroy is not called.
    /// </summary>
    IEnumerator PowerLast(float seconds)
    {
        PowerBirth();
        yield return new WaitForSeconds(seconds);
        PowerDestroy();
    }
}
