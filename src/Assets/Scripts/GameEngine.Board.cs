/*
 * Builds the board's background tiles and answers board queries for the game engine.
 * GenerateGameBackground sizes the per-cell background arrays and flags, creates one background
 * tile per board cell, and picks each tile's sprite from StageManager's per-cell checks; tiles
 * that match no sprite rule are destroyed. Position helpers turn a (row, column) pair into local
 * or world coordinates, with x as the row on the vertical axis and y as the column on the
 * horizontal axis. Refill, drag, bug and bomb handlers scan from _currentWindowStartRow up to row.
 * They check bounds, walls and fixed cells before changing cubes through GameCube, and they share
 * _cubeData, allCubes, the reflection arrays and the row and colum sizes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic; 

public partial class GameEngine : MonoBehaviour
{    
    //--------------------------------------
    private void GenerateGameBackground()
    {
        // The tile background is built before any array below exists. The frame background is
        // built only after all the frame arrays and flags have been allocated.
        GenerateGameTileBackground();
        // Both panels are shown only when _background1Panel is assigned.
        if (_background1Panel != null)
        {
            _background1Panel.gameObject.SetActive(true);
            _backgroundTilePanel.gameObject.SetActive(true);
        }
        int i;
        int j;
        GameObject tileObj;
        GameObject background;
        UISprite tileSprite;
        // The arrays are sized to at least 10 rows by 9 columns, even on a smaller stage. For
        // example, a 7 by 6 stage still gets 10 by 9 arrays. The loops below cover only row by
        // colum, so the extra cells stay null or false.
        int tempRow = row;
        int tempColum = colum;
        if (tempRow < 10)
            tempRow = 10;
        if (tempColum < 9)
            tempColum = 9;
        _backgroundBlock = new GameObject[tempRow, tempColum];
        _backgroundFrameArrow = new GameObject[tempRow, tempColum];
        _backgroundFrameBorderRight = new GameObject[tempRow, tempColum];
        _backgroundFrameBorderBottom = new GameObject[tempRow, tempColum];
        _backgroundFrameColor = new GameObject[tempRow, tempColum];
        _backgroundFrameVolutionIn = new GameObject[tempRow, tempColum];
        _backgroundFrameVolutionOut = new GameObject[tempRow, tempColum];
        _backgroundFrameSand = new GameObject[tempRow, tempColum];
        backgroundBlockDestroyFlag = new bool[tempRow, tempColum];
        // The border destroy flags get one extra row and one extra column. A 10 by 9 board gives
        // 11 by 10, so a border index one past the last cell on either axis is still in range.
        _backgroundFrameBorderBottomDestroyFlag = new bool[tempRow + 1, tempColum + 1];
        _backgroundFrameBorderRightDestroyFlag = new bool[tempRow + 1, tempColum + 1];
        // One shadow flag per row and one per column, sized from the padded counts.
        shadowRowFlag = new bool[tempRow];
        shadowColumFlag = new bool[tempColum];
        _backgroundShadowBlock = NewShadowBlocks(tempRow, tempColum);
        GenerateGameFrameBackground();
        // i is the row and sets the vertical position (i * tileHeight). j is the column and sets
        // the horizontal position (j * tileWidth).
        for (i = 0; i < row; i++)
            for (j = 0; j < colum; j++)
            {
                // Debug overlay: a 48 by 48 test cube is placed at z = -4, in front of the
                // background at z = 1, and is given its (row, column) coordinates.
                if (testCube)
                {
                    tileObj = (GameObject)Instantiate(cubeTestPrefab);
                    tileObj.transform.parent = _backgroundPanel.transform;
                    tileObj.transform.localScale = new Vector3(48, 48, 1);
                    tileObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, -4);
                    CubeTestScript ts = tileObj.GetComponent(typeof(CubeTestScript)) as CubeTestScript;
                    ts.SetCoordinates(i, j);
                }
                // Every cell gets a background instance stored in _backgroundBlock before its
                // sprite is chosen. Branches that destroy it leave the reference in the array, and
                // Unity's equality check reports it as null once the destruction has happened.
                background = (GameObject)Instantiate(cubeBackgroundPrefab);
                _backgroundBlock[i, j] = background;
                background.transform.parent = _backgroundPanel.transform;
                background.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                background.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
                tileSprite = background.GetComponent(typeof(UISprite)) as UISprite;
                // The branches are tested in order and the first match wins. Sun is checked before
                // wall, so a cell that reports both gets the sun sprite. The mud levels are tried
                // from 1 to 4, so a cell matching two levels takes the lower one.
                if (StageManager.GetInstance().BackgroundSun(i, j))
                {
                    tileSprite.spriteName = "cubeSun";
                    tileSprite.alpha = 1.0f;
                }
                else if (StageManager.GetInstance().BackgroundBlockWall(i, j))
                {
                    // Wall cells keep no background tile at all.
                    UnityEngine.Object.Destroy(tileSprite.gameObject);
                }
   
                else if (StageManager.GetInstance().BackgroundMud1(i, j) ||
				         StageManager.GetInstance().BackgroundBlankNoCubeMud1(i, j) ||
					     StageManager.GetInstance().BackgroundBugMud1(i, j) ||
					     StageManager.GetInstance().BackgroundBlankMushroom1Mud1(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom2Mud1(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom3Mud1(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom4Mud1(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom5Mud1(i, j)||
					     StageManager.GetInstance().BackgroundChain1Mud1(i,j) ||
					     StageManager.GetInstance().BackgroundChain2Mud1(i,j) ||
					     StageManager.GetInstance().BackgroundChain3Mud1(i,j) ||
					     StageManager.GetInstance().BackgroundChain4Mud1(i,j) ||
					     StageManager.GetInstance().BackgroundChain5Mud1(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall1Mud1(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall2Mud1(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall3Mud1(i,j) ||
					     StageManager.GetInstance().BackgroundMusk1Mud1(i,j) ||
					     StageManager.GetInstance().BackgroundMusk2Mud1(i,j) ||
					     StageManager.GetInstance().BackgroundMusk3Mud1(i,j) ||
					     StageManager.GetInstance().BackgroundDMuskMud1(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy1Mud1(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy2Mud1(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy3Mud1(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain1Mud1(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain2Mud1(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain3Mud1(i,j) || 
						 StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(i,j) || 
					     StageManager.GetInstance().BackgroundFrameMud1(i,j))
                {
                    // Every Mud1 variant shares the CubeMud1 sprite and is fully opaque: plain,
                    // blank, bug, the five mushrooms, the five chains, the cloud walls, musks,
                    // enemies, cloud chains, key cloud chains and frame.
                    tileSprite.spriteName = "CubeMud1";
                    tileSprite.alpha = 1.0f;
                    tileSprite.transform.localPosition = new Vector3(tileSprite.transform.localPosition.x, tileSprite.transform.localPosition.y, tileSprite.transform.localPosition.z);
                    // Mud tiles take their draw depth from GAME_CLEAR_FRAME_COUNTS. The sun tile
                    // keeps the prefab's depth.
                    tileSprite.depth = GAME_CLEAR_FRAME_COUNTS;
                }
                else if (StageManager.GetInstance().BackgroundMud2(i, j) ||
				         StageManager.GetInstance().BackgroundBlankNoCubeMud2(i, j) ||
					     StageManager.GetInstance().BackgroundBugMud2(i, j) ||
					     StageManager.GetInstance().BackgroundBlankMushroom1Mud2(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom2Mud2(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom3Mud2(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom4Mud2(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom5Mud2(i, j)||
					     StageManager.GetInstance().BackgroundChain1Mud2(i, j) ||
					     StageManager.GetInstance().BackgroundChain2Mud2(i, j) ||
					     StageManager.GetInstance().BackgroundChain3Mud2(i, j) ||
					     StageManager.GetInstance().BackgroundChain4Mud2(i, j) ||
					     StageManager.GetInstance().BackgroundChain5Mud2(i, j) ||
			             StageManager.GetInstance().BackgroundCloudWall1Mud2(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall2Mud2(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall3Mud2(i,j) ||
					     StageManager.GetInstance().BackgroundMusk1Mud2(i,j) ||
					     StageManager.GetInstance().BackgroundMusk2Mud2(i,j) ||
					     StageManager.GetInstance().BackgroundMusk3Mud2(i,j) ||
					     StageManager.GetInstance().BackgroundDMuskMud2(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy1Mud2(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy2Mud2(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy3Mud2(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain1Mud2(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain2Mud2(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain3Mud2(i,j) || 
						 StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(i,j) || 
					     StageManager.GetInstance().BackgroundFrameMud2(i,j))
				{
                    // Same treatment as level 1, using the CubeMud2 sprite for every Mud2 variant.
                    tileSprite.spriteName = "CubeMud2";
                    tileSprite.alpha = 1.0f;
                    tileSprite.transform.localPosition = new Vector3(tileSprite.transform.localPosition.x, tileSprite.transform.localPosition.y, tileSprite.transform.localPosition.z);
                    tileSprite.depth = GAME_CLEAR_FRAME_COUNTS;
                }
                else if (StageManager.GetInstance().BackgroundMud3(i, j) ||
				         StageManager.GetInstance().BackgroundBlankNoCubeMud3(i, j) ||
					     StageManager.GetInstance().BackgroundBugMud3(i, j) ||
					     StageManager.GetInstance().BackgroundBlankMushroom1Mud3(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom2Mud3(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom3Mud3(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom4Mud3(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom5Mud3(i, j)||
					     StageManager.GetInstance().BackgroundChain1Mud3(i, j) ||
					     StageManager.GetInstance().BackgroundChain2Mud3(i, j) ||
					     StageManager.GetInstance().BackgroundChain3Mud3(i, j) ||
					     StageManager.GetInstance().BackgroundChain4Mud3(i, j) ||
					     StageManager.GetInstance().BackgroundChain5Mud3(i, j) ||
			             StageManager.GetInstance().BackgroundCloudWall1Mud3(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall2Mud3(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall3Mud3(i,j) ||
					     StageManager.GetInstance().BackgroundMusk1Mud3(i,j) ||
					     StageManager.GetInstance().BackgroundMusk2Mud3(i,j) ||
					     StageManager.GetInstance().BackgroundMusk3Mud3(i,j) ||
					     StageManager.GetInstance().BackgroundDMuskMud3(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy1Mud3(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy2Mud3(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy3Mud3(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain1Mud3(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain2Mud3(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain3Mud3(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(i,j) ||
					     StageManager.GetInstance().BackgroundFrameMud3(i,j))
				{
                    // Same treatment again, using the CubeMud3 sprite for every Mud3 variant.
                    tileSprite.spriteName = "CubeMud3";
                    tileSprite.alpha = 1.0f;
                    tileSprite.transform.localPosition = new Vector3(tileSprite.transform.localPosition.x, tileSprite.transform.localPosition.y, tileSprite.transform.localPosition.z);
                    tileSprite.depth = GAME_CLEAR_FRAME_COUNTS;
                }
                else if (StageManager.GetInstance().BackgroundMud4(i, j) ||
				         StageManager.GetInstance().BackgroundBlankNoCubeMud4(i, j) ||
					     StageManager.GetInstance().BackgroundBugMud4(i, j) ||
					     StageManager.GetInstance().BackgroundBlankMushroom1Mud4(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom2Mud4(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom3Mud4(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom4Mud4(i, j)||
					     StageManager.GetInstance().BackgroundBlankMushroom5Mud4(i, j)||
					     StageManager.GetInstance().BackgroundChain1Mud4(i, j) ||
					     StageManager.GetInstance().BackgroundChain2Mud4(i, j) ||
					     StageManager.GetInstance().BackgroundChain3Mud4(i, j) ||
					     StageManager.GetInstance().BackgroundChain4Mud4(i, j) ||
					     StageManager.GetInstance().BackgroundChain5Mud4(i, j) ||
			             StageManager.GetInstance().BackgroundCloudWall1Mud4(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall2Mud4(i,j) ||
			             StageManager.GetInstance().BackgroundCloudWall3Mud4(i,j) ||
					     StageManager.GetInstance().BackgroundMusk1Mud4(i,j) ||
					     StageManager.GetInstance().BackgroundMusk2Mud4(i,j) ||
					     StageManager.GetInstance().BackgroundMusk3Mud4(i,j) ||
					     StageManager.GetInstance().BackgroundDMuskMud4(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy1Mud4(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy2Mud4(i,j) ||
						 StageManager.GetInstance().BackgroundEnemy3Mud4(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain1Mud4(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain2Mud4(i,j) ||
						 StageManager.GetInstance().BackgroundCloudChain3Mud4(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(i,j) ||
						 StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(i,j) ||
					     StageManager.GetInstance().BackgroundFrameMud4(i,j))
				{
                    // Same treatment again, using the CubeMud4 sprite for every Mud4 variant.
                    tileSprite.spriteName = "CubeMud4";
                    tileSprite.alpha = 1.0f;
                    tileSprite.transform.localPosition = new Vector3(tileSprite.transform.localPosition.x, tileSprite.transform.localPosition.y, tileSprite.transform.localPosition.z);
                    tileSprite.depth = GAME_CLEAR_FRAME_COUNTS;
                }

                else if (StageManager.GetInstance().BackgroundBlockGold(i, j))
                {
                    // Gold, blank and unmatched cells all lose their tile. Alpha is zeroed first
                    // because Destroy only takes effect after the current update, so the tile
                    // would otherwise stay visible until then.
                    tileSprite.alpha = 0.0f;
                    UnityEngine.Object.Destroy(tileSprite.gameObject);
                }
                else if (StageManager.GetInstance().BackgroundBlockBlank(i, j))
                {
                    tileSprite.alpha = 0.0f;
                    UnityEngine.Object.Destroy(tileSprite.gameObject);
                }
                else
                {
                    tileSprite.alpha = 0.0f;
                    UnityEngine.Object.Destroy(tileSprite.gameObject);
                }
            }
        // Runs once, after every cell of the grid has been processed.
        SetAllCubePowerUnShadow();
    }
    /// <summary>
    /// Returns the centre of cell (x = row, y = column) in the game panel's local space, at z =
    /// -0.5. With a tile size of 80, cell (2, 3) gives (3*80 + 40, 2*80 + 40) = (280, 200, -0.5).
    /// </summary>
    public Vector3 GetCubePosition(int x, int y)
    {
        return new Vector3(y * tileWidth + tileWidth / 2, x * tileHeight + tileHeight / 2 , -0.5f);
    }


    /// <summary>
    /// World-space version of GetCubePosition. The tile size is scaled by this component's own
    /// localScale and offset from _gamePanel's world position. With a tile size of 80, a scale of
    /// 0.5 and the panel at (100, 0), cell (1, 2) gives pX = 100 + 80 + 20 = 200 and pY = 0 + 40 +
    /// 20 = 60. Panel rotation and parent scales are not applied.
    /// </summary>
    public Vector3 GetCubeWorldPosition(int x, int y)
    {
        float tW = tileWidth * transform.localScale.x;
        float tH = tileHeight * transform.localScale.y;
        float pX = _gamePanel.transform.position.x + y * tW + tW / 2;
        float pY = _gamePanel.transform.position.y + x * tH + tH / 2;   //get position by x and y
        return new Vector3(pX, pY, -0.5f);
    }
    /// <summary>
    /// Returns the distance to move this frame, which is the speed scaled by Time.deltaTime.
    /// GetCubeFallSpeed below returns the same speed without any time scaling.
    /// </summary>
    public float GetCubeMoveSpeed()
    {
        return _cubeMoveSpeed * Time.deltaTime;
    }
    public float GetCubeFallSpeed()
    {
        return _cubeMoveSpeed;
    }
    /// <summary>
    /// Walks every row of column yCo upward and keeps the last open row it meets (not a wall and
    /// not fixed), which is the highest open row in that column. The method returns true when that
    /// row is at or above GetToppestRow. If a column has no open cell, the value stays 0, so the
    /// result is true only when GetToppestRow is also 0. Example: column 3 is open up to row 8 and
    /// the board's top open row is 8, so the result is true; if column 3 stops at 6, the result is
    /// false.
    /// </summary>
    public bool CanTouchToppestRow(int yCo)
    {
        int minCubeRowX = 0;
        for (int i = 0; i < row; i++)
        {
            if(!StageManager.GetInstance().BackgroundBlockWall(i,yCo) && !IsCubeFixed(i,yCo))
            {
                minCubeRowX = i;
            }
        }

        if (minCubeRowX >= GetToppestRow())
            return true;
        else
            return false;
    }
    /// <summary>
    /// Scans from the top row downward and returns the first row that holds any open cell in any
    /// column. It returns 0 when no cell is open, which cannot be told apart from "row 0 is the top
    /// open row".
    /// </summary>
    public int GetToppestRow()
    {
        for (int i = row - 1; i >= 0; i--)
        {
            for (int j = 0; j < colum; j++)
            {
                if(!StageManager.GetInstance().BackgroundBlockWall(i, j) && !IsCubeFixed(i, j))
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Removes every cube whose row coordinate is at or beyond row, from allCubes and from the
    /// scene.
    /// </summary>
    private void DestoryCubesAboveRow()
    {
        // Targets are gathered first and removed in a second loop, because removing from an
        // ArrayList while a foreach enumerates it throws InvalidOperationException.
        ArrayList markForDeleted = new ArrayList();

        foreach (GameObject item in allCubes)
        {
            GameCube script = item.GetComponent(typeof(GameCube)) as GameCube;
            if (script.GetCOX() >= row)
                markForDeleted.Add(item);
        }
        foreach (GameObject item in markForDeleted)
        {
            allCubes.Remove(item);
            Destroy(item);
        }
    }


    private void CheckEmptyCubeAll()
    {
        // For each open, empty cell from the window's start row upward, calls FallOneLevel. A cell
        // counts as empty when it is not a wall, not fixed, has no entry in _cubeData, and has no
        // cube already heading there (HaveCubeWithTarget).
        for (int i = _currentWindowStartRow; i < row; i++)
            for (int j = 0; j < colum; j++)
                if (!StageManager.GetInstance().BackgroundBlockWall(i, j) && !IsCubeFixed(i, j) && !HaveCubeWithTarget(i, j) && (_cubeData[i, j] == null))
                {
                    FallOneLevel(i, j);                 
				}
        
    }

    private bool CheckEmptyCubeSlide()
    {
        // No diagonal slides happen while the view window is moving.
        if (IsViewWindowMoving())
        {
            return false;
        }
        bool rnd;
        // The cells looked for are empty, non-wall cells with no cube targeting them and a wall
        // directly above (i + 1). Such a cell cannot be refilled straight from above, so a cube is
        // pulled from a diagonal cell above it. At most one slide happens per call.
        for (int i = _currentWindowStartRow; i < row; i++)
            for (int j = 0; j < colum; j++)
                if (!StageManager.GetInstance().BackgroundBlockWall(i, j) && !HaveCubeWithTarget(i, j) && (_cubeData[i, j] == null) && StageManager.GetInstance().BackgroundBlockWall(i+1,j))
                {
                    // Random.Range with int arguments excludes the maximum, so this yields 1 or 2.
                    // Each side is therefore tried first with even odds.
                    rnd = UnityEngine.Random.Range(1,3) == 1;
                    if (rnd)
                    {
                        if (CubeValid(i + 1, j - 1))
                        {
                            GameCube tileCube = _cubeData[i + 1, j - 1].GetComponent(typeof(GameCube)) as GameCube;
                            // The diagonal cube is retargeted to the empty cell and starts moving.
                            // FallOneLevel is then called on the cell it left.
                            tileCube.SetGameCoordinate(i, j);
                            tileCube.StartMove(1f);
                            FallOneLevel(i + 1, j - 1);
                            // Returning right after the first slide keeps each call to a single
                            // move. The caller sees true and can scan again.
                            return true;
                        }

                        if (CubeValid(i + 1, j + 1))
                        {
                            GameCube tileCube = _cubeData[i + 1, j + 1].GetComponent(typeof(GameCube)) as GameCube;
                            tileCube.SetGameCoordinate(i, j);
                            tileCube.StartMove(1f);
                            FallOneLevel(i + 1, j + 1);
                            return true;
                        }
                    }
                    else
                    {
                        if (CubeValid(i + 1, j + 1))
                        {
                            GameCube tileCube = _cubeData[i + 1, j + 1].GetComponent(typeof(GameCube)) as GameCube;
                            tileCube.SetGameCoordinate(i, j);
                            tileCube.StartMove(1f);
                            FallOneLevel(i + 1, j + 1);
                            return true;
                        }
                        
                        if (CubeValid(i + 1, j - 1))
                        {
                            GameCube tileCube = _cubeData[i + 1, j - 1].GetComponent(typeof(GameCube)) as GameCube;
                            tileCube.SetGameCoordinate(i, j);
                            tileCube.StartMove(1f);
                            FallOneLevel(i + 1, j - 1);
                            return true;
                        }

                        
                    }
                }
        // False means no empty cell under a wall had a diagonal cube available.
        return false;
    }

    /// <summary>
    /// Has no body, so calling it has no effect.
    /// </summary>
    public void CheckDisappearAfterBossAttack()
    {
    }

    /// <summary>
    /// A cell is valid when it lies inside the window rows (_currentWindowStartRow up to row) and
    /// the column range, and is neither a wall nor fixed. Whether a cube occupies it is not
    /// checked.
    /// </summary>
    private bool IsValidXY(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
            return false;
        if (yCo < 0 || yCo >= colum)
            return false;

        if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo))
        {
            return false;
        }
        if (IsCubeFixed(xCo, yCo))
        {
            return false;
        }
        return true;
    }

    private void SyncCubeDatas()
    {
        // Calls OutputUpdate on each cube, in allCubes list order.
        foreach (GameObject item in allCubes)
        {
            GameCube script = item.GetComponent(typeof(GameCube)) as GameCube;

            script.OutputUpdate();
        }
    }
	
    //---------------------------------------
    private bool CheckFruitCanMoveTo(int xCo, int yCo)
    {
        //can't move with non cube
        if (xCo < _currentWindowStartRow || xCo >= row)
            return false;
        // Columns outside 0 to colum - 1 cannot be a drag target.
        if (yCo < 0 || yCo >= colum)
            return false;
        if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || IsCubeFixed(xCo, yCo))
            return false;
        // On top of the IsValidXY checks, a drag target must hold a cube, and that cube must be
        // draggable. MoveFruitsTo repeats the same checks before it swaps.
        if (_cubeData[xCo, yCo] == null)
            return false;
            
        GameCube tileCube2 = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        if (tileCube2.IsNonDraggableCube())
        {
            return false;
        }
        return true;
    }
    
    private void MoveFruitsTo(GameObject fruitObj, int xCo, int yCo)
    {
        //can't move with non cube
        if(xCo < _currentWindowStartRow || xCo >= row)
            return;
        if(yCo < 0 || yCo >= colum)
            return;
        if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || IsCubeFixed(xCo, yCo))
            return;
        if (_cubeData[xCo, yCo] == null)
            return;

        GameCube tileCube2 = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        if (tileCube2.IsNonDraggableCube())
        {
            return;
        }
        int cox;
        int coy;
        int cox2;
        int coy2;
        // The target's coordinates are read from its cube, not taken from xCo and yCo.
        cox = tileCube2.GetCOX();
        coy = tileCube2.GetCOY();
        GameCube tileCube1 = fruitObj.GetComponent(typeof(GameCube)) as GameCube;
        cox2 = tileCube1.GetCOX();
        coy2 = tileCube1.GetCOY();
        // A dragged cube with TrappedType 2 cannot swap. The target cube's trapped state is not
        // checked here.
        if(tileCube1.TrappedType == 2)
        {
            return;
        }
        
        // The two cubes exchange coordinates and both start a slow move. For example, dragging (3,
        // 2) onto (3, 3) sends the target cube to (3, 2) and the dragged cube to (3, 3).
        tileCube2.SetGameCoordinate(cox2, coy2);
        tileCube2.StartMoveSlow();
        
        tileCube1.SetGameCoordinate(cox, coy);
        tileCube1.StartMoveSlow();
    }

    #region NotifyActionsOnOtherCubes
    /// <summary>
    /// Plain read-write wrapper over _bugDestroyed, with no side effects.
    /// </summary>
    public bool BugDestroyed
    {
        get
        {
            return _bugDestroyed;
        }
        set
        {
            _bugDestroyed = value;
        }
    }
    
    /// <summary>
    /// (xCo, yCo) is the bug's source cell and (tX, tY) is the target. Both must lie inside the
    /// window rows and the column range. An empty target receives a new type-27 cube. An occupied
    /// target is converted to type 27. The result is true only when a cube was created or
    /// converted.
    /// </summary>
    public bool BugDuplicateToCube(int xCo, int yCo, int tX, int tY)
    {
        //can't move with non cube
        if(xCo < _currentWindowStartRow || xCo >= row)
            return false;
        if(yCo < 0 || yCo >= colum)
            return false;
        if(tX < _currentWindowStartRow || tX >= row)
            return false;
        if(tY < 0 || tY >= colum)
            return false;
        
        GameCube tileCube;
        if ((_cubeData[tX, tY] == null))
        {
            // A new cube is spawned only if _data at the target is 0 and the cell is not a wall,
            // mushroom, foam, fixed foam or hat.
            if(_data[tX, tY] == 0 && !StageManager.GetInstance().BackgroundBlockWall(tX, tY) 
               && !IsCubeMushroom(tX, tY) && !IsCubeFoam(tX, tY) && !IsCubeFoamFix(tX, tY) && !IsCubeHat(tX, tY))
            {
                GameObject background = (GameObject)Instantiate(cubePrefab);
                background.transform.parent = _gamePanel.transform;
                background.transform.localScale = new Vector3(1, 1, 1);
                tileCube = background.GetComponent(typeof(GameCube)) as GameCube;
                // The new cube starts at the source cell's position but is assigned the target
                // coordinate. StartMoveSlow therefore shows it travelling from the bug to the
                // target cell.
                tileCube.transform.localPosition = GetCubePosition(xCo, yCo);
                tileCube.SetGameCoordinate(tX, tY);
                tileCube.SetCubeType(27, false);
                tileCube.StartMoveSlow();
                allCubes.Add(background);
                // The new cube is added to allCubes and announced through NotifyCubeBirth.
                NotifyCubeBirth(background, 27, tX, tY);
                return true;
            }
            else
            {
                return false;
            }
				
            
        }
        else 
        {
            tileCube = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
            // Cubes that refuse duplication, and cubes that are moving, being destroyed or
            // falling, are left alone and give false.
            if(tileCube.IsNonBugCanDuplicateCube())
            {
                return false;
            }
            if(tileCube.IsMoving() || tileCube.IsDestroying() ||tileCube.IsFalling() )
            {
                return false;
            }
			// The existing cube is snapped to the source position and then moves slowly back to
			// its own cell, which repeats the travel effect of the spawn branch.
			tileCube.transform.localPosition = GetCubePosition(xCo, yCo);
			
            tileCube.SetCubeType(27, false);
            tileCube.StartMoveSlow();
            
            // Power tips are refreshed only in this conversion branch, not after a spawn.
            UpdateAllCubesPowerTips();
            return true;
        }
    }

    /// <summary>
    /// Applies bomb type bType to the 3 by 3 block around (xCo, yCo), including the centre cell.
    /// Rows are clipped to the view window (_currentWindowStartRow up to CURRENT_WINDOW_HEIGHT
    /// rows) and columns to 0 through colum - 1. A bomb at (5, 0) therefore skips column -1 and
    /// touches at most 6 cells. Only cells with a non-negative reflected type and a reflected
    /// script are changed.
    /// </summary>
    public void NotifyBombAt(int xCo, int yCo, int bType, GameCube cubeScript)
    {
        int rn = 0;
        for (int i = xCo - 1; i <= xCo + 1; i++)
            for (int j = yCo - 1; j <= yCo + 1; j++)
            {
                if (i < _currentWindowStartRow || i >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT )
                    continue;
                if (j < 0 || j >= colum)
                    continue;
                if (cubesTypeReflection[i, j] >= 0)
                    if (cubesScriptReflection[i, j] != null)
                    {
                        switch (bType)
                        {
                            // Type 111 turns untrapped cubes of types 1 to 7, except 6, into type
                            // 27, without a match check.
                            case 111:
                                if ((cubesScriptReflection[i, j].GetCubeType() >= 1 && cubesScriptReflection[i, j].GetCubeType() <= 7)
                                    && cubesScriptReflection[i, j].GetCubeType() != 6 && !cubesScriptReflection[i, j].Trapped)
                                {
                                    cubesScriptReflection[i, j].SetCubeType(27, false);
                                    NotifyCubeTypeChangedNoCheck(i, j, 27, cubesScriptReflection[i,j]);
                                }
                                break;
                            case 136:
                                if (!cubesScriptReflection[i, j].Trapped)
                                {
                                    // Range(1, 6) yields 1 to 5, so each of the five chain levels
                                    // is equally likely for every untrapped cube in range.
                                    rn = UnityEngine.Random.Range(1, 6);
                                    switch (rn)
                                    {
                                        case 1:
                                            cubesScriptReflection[i, j].EnableChain1();
                                            break;
                                        case 2:
                                            cubesScriptReflection[i, j].EnableChain2();
                                            break;
                                        case 3:
                                            cubesScriptReflection[i, j].EnableChain3();
                                            break;
                                        case 4:
                                            cubesScriptReflection[i, j].EnableChain4();
                                            break;
                                        case 5:
                                            cubesScriptReflection[i, j].EnableChain5();
                                            break;
                                    }
                                }
                                break;
                            case 161:
                                if (!cubesScriptReflection[i, j].Trapped)
                                {
                                    // Range(1, 4) yields 1 to 3, choosing one of three cloud
                                    // chains for each untrapped cube.
                                    rn = UnityEngine.Random.Range(1, 4);
                                    switch (rn)
                                    {
                                        case 1:
                                            cubesScriptReflection[i, j].EnableChainCloud1();
                                            break;
                                        case 2:
                                            cubesScriptReflection[i, j].EnableChainCloud2();
                                            break;
                                        case 3:
                                            cubesScriptReflection[i, j].EnableChainCloud3();
                                            break;
                                    }
                                }
                                break;
                            case 186:
                                // Type 186 only affects untrapped cubes of types 1 to 7, except 6.
                                if ((cubesScriptReflection[i, j].GetCubeType() >= 1 && cubesScriptReflection[i, j].GetCubeType() <= 7) && cubesScriptReflection[i, j].GetCubeType() != 6
                                    && !cubesScriptReflection[i, j].Trapped)
                                {
                                    // Each such cube becomes one of types 8, 9, 10, 11 or
                                    // BLOCKS_POWER_COLUM, with equal odds, and its OutputNum is
                                    // set to 1.
                                    rn = UnityEngine.Random.Range(1, 6);
                                    switch (rn)
                                    {
                                        case 1:
                                            cubesScriptReflection[i, j].SetCubeType(8, false);
                                            cubesScriptReflection[i, j].OutputNum = 1;
                                            break;
                                        case 2:
                                            cubesScriptReflection[i, j].SetCubeType(9, false);
                                            cubesScriptReflection[i, j].OutputNum = 1;
                                            break;
                                        case 3:
                                            cubesScriptReflection[i, j].SetCubeType(10, false);
                                            cubesScriptReflection[i, j].OutputNum = 1;
                                            break;
                                        case 4:
                                            cubesScriptReflection[i, j].SetCubeType(11, false);
                                            cubesScriptReflection[i, j].OutputNum = 1;
                                            break;
                                        case 5:
                                            cubesScriptReflection[i, j].SetCubeType(BLOCKS_POWER_COLUM, false);
                                            cubesScriptReflection[i, j].OutputNum = 1;
                                            break;
                                    }
                                    // Notifies with the new type, read back from the cube after
                                    // the change. Any other bType value changes nothing.
                                    NotifyCubeTypeChangedNoCheck(i, j, cubesScriptReflection[i, j].GetCubeType(), cubesScriptReflection[i,j]);
                                }
                                break;
                        }
                    }
            }
        // Runs after every bomb, even when no cell changed.
        NotifyPendingCheckIfCanSwitch();
    }
    #endregion
    /// <summary>
    /// Counter of arrow-driven cube moves currently in progress. The setter accepts any value.
    /// </summary>
    public int CubeArrowMovingNum
    {
        get{return _cubeArrowMovingNum;}
        set{_cubeArrowMovingNum = value;}
    }
    /// <summary>
    /// True only while the count is positive. Zero or a negative count reads as not moving.
    /// </summary>
    public bool IsCubeArrowMoving()
    {
        return _cubeArrowMovingNum > 0;
    }
}
