/*
 * Runs the per-turn moves of the board's moving and spreading obstacles, such as arrow conveyors,
 * musks, sand, spread ice, bugs, UFOs and pigs. The shared state is the type grid _data, the
 * object grid _cubeData, the sand object grid, StageManager's background flags and the visible
 * window of CURRENT_WINDOW_HEIGHT rows starting at _currentWindowStartRow. Most Check methods
 * first gather candidate pieces, then hand each move to a ToCube helper. That helper checks bounds
 * and the target's state, then starts the piece's own animation. Arrow shifting writes into copies
 * of both grids and commits them at the end, so scan order cannot move a cube twice in one call.
 */
using UnityEngine;
using System.Collections;


public partial class GameEngine : MonoBehaviour {

    /// <summary>
    /// Moves what sits on each arrow cell one step along its arrow, or to the linked cell that
    /// StageManager returns through out parameters for an arrow end. Rows grow upward here: Up
    /// targets i+1 and Down targets i-1. The StartMoveArrow direction codes are 1 left, 2 right, 3
    /// up and 4 down.
    /// </summary>
    public void CheckArrowMove()
    {
        // Both copies start as exact copies, so untouched cells keep their contents. A source cell
        // is not cleared; it keeps its copied value unless another arrow writes into it.
        int[,] tempData = new int[row, colum];
        GameObject[,] tCubeData = new GameObject[row, colum];
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                tempData[i, j] = _data[i, j];
                tCubeData[i, j] = _cubeData[i, j];
            }
        }

        // All reads come from _data and _cubeData, which stay unchanged until the commit. Every
        // cube therefore moves from its position at the start of the turn.
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                // An empty arrow cell still carries its empty value forward, so a gap travels
                // along the conveyor. There is no GameCube to animate.
                if (_cubeData[i, j] == null)
                {
                    // A plain left arrow and the start of a left chain both shift one column left,
                    // to (i, j-1). The out values from the Start check are not used on this path.
                    if (StageManager.GetInstance().BackgroundFrameArrowLeft(i, j) || StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out var toX, out var toY))
                    {
                        tempData[i, j - 1] = _data[i, j];
                        tCubeData[i, j - 1] = _cubeData[i, j];
                    }
                    // For an arrow end, StageManager supplies the destination in toX/toY, which
                    // need not be adjacent to (i, j).
                    if (StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out toX, out toY))
                    {
                        tempData[toX, toY] = _data[i, j];
                        tCubeData[toX, toY] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowRight(i, j) || StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out toX, out toY))
                    {
                        tempData[i, j + 1] = _data[i, j];
                        tCubeData[i, j + 1] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out toX, out toY))
                    {
                        tempData[toX, toY] = _data[i, j];
                        tCubeData[toX, toY] = _cubeData[i, j];
                    }
                    // Up is one row higher in index: a cell at (2,3) moves to (3,3).
                    if (StageManager.GetInstance().BackgroundFrameArrowUp(i, j) || StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out toX, out toY))
                    {
                        tempData[i + 1, j] = _data[i, j];
                        tCubeData[i + 1, j] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out toX, out toY))
                    {
                        tempData[toX, toY] = _data[i, j];
                        tCubeData[toX, toY] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowDown(i, j) || StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out toX, out toY))
                    {
                        tempData[i - 1, j] = _data[i, j];
                        tCubeData[i - 1, j] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out toX, out toY))
                    {
                        tempData[toX, toY] = _data[i, j];
                        tCubeData[toX, toY] = _cubeData[i, j];
                    }
                    // Skips the cube branch below, which calls GetComponent on the cell's object.
                    continue;
                }

                // Same six cases as the empty branch. Here each moved cube also gets its new grid
                // coordinate and an arrow animation in that direction. Example: a cube at (2,3) on
                // a left arrow is written to (2,2), gets coordinate (2,2) and runs
                // StartMoveArrow(1).
                if (StageManager.GetInstance().BackgroundFrameArrowLeft(i, j) || StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out var f, out var g))
                {
                    GameCube gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                    tempData[i, j - 1] = _data[i, j];
                    tCubeData[i, j - 1] = _cubeData[i, j];
                    // The coordinate is set before the animation starts, so the cube already
                    // reports its destination cell while it moves.
                    gcS.SetGameCoordinate(i, j - 1);
                    gcS.StartMoveArrow(1);
                }
                if (StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out f, out g))
                {
                    GameCube gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                    tempData[f, g] = _data[i, j];
                    tCubeData[f, g] = _cubeData[i, j];
                    gcS.SetGameCoordinate(f, g);
                    gcS.StartMoveArrow(1);
                }
                if (StageManager.GetInstance().BackgroundFrameArrowRight(i, j) || StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out f, out g))
                {
                    GameCube gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                    tempData[i, j + 1] = _data[i, j];
                    tCubeData[i, j + 1] = _cubeData[i, j];
                    gcS.SetGameCoordinate(i, j + 1);
                    gcS.StartMoveArrow(2);
                }
                if (StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out f, out g))
                {
                    GameCube gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                    tempData[f, g] = _data[i, j];
                    tCubeData[f, g] = _cubeData[i, j];
                    gcS.SetGameCoordinate(f, g);
                    gcS.StartMoveArrow(2);
                }
                if (StageManager.GetInstance().BackgroundFrameArrowUp(i, j) || StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out f, out g))
                {
                    GameCube gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                    tempData[i + 1, j] = _data[i, j];
                    tCubeData[i + 1, j] = _cubeData[i, j];
                    gcS.SetGameCoordinate(i + 1, j);
                    gcS.StartMoveArrow(3);
                }
                if (StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out f, out g))
                {
                    GameCube gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                    tempData[f, g] = _data[i, j];
                    tCubeData[f, g] = _cubeData[i, j];
                    gcS.SetGameCoordinate(f, g);
                    gcS.StartMoveArrow(3);
                }
                // Down lowers the row index: a cube at (2,3) goes to (1,3) with direction code 4.
                if (StageManager.GetInstance().BackgroundFrameArrowDown(i, j) || StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out f, out g))
                {
                    GameCube gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;

                    tempData[i - 1, j] = _data[i, j];
                    tCubeData[i - 1, j] = _cubeData[i, j];
                    gcS.SetGameCoordinate(i - 1, j);
                    gcS.StartMoveArrow(4);
                }
                if (StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out f, out g))
                {
                    GameCube gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                    tempData[f, g] = _data[i, j];
                    tCubeData[f, g] = _cubeData[i, j];
                    gcS.SetGameCoordinate(f, g);
                    gcS.StartMoveArrow(4);
                }
            }
        }

        // Commits every shifted cell at once, after all moves are decided.
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                _data[i, j] = tempData[i, j];
                _cubeData[i, j] = tCubeData[i, j];
            }
        }
    }

    /// <summary>
    /// Plain access to the stored type-change counter, with no side effects.
    /// </summary>
    public int CubeColorTypeChangingNum
    {
        get { return _cubeColorTypeChangingNum; }
        set
        {
            _cubeColorTypeChangingNum = value;
        }
    }

    /// <summary>
    /// Plain access to the color-change counter, which IsCubeColorChanging reads.
    /// </summary>
    public int CubeColorChangingNum
    {
        get { return _cubeColorChangingNum; }
        set
        {
            _cubeColorChangingNum = value;
        }
    }

    /// <summary>
    /// True while the counter is above zero. Zero or a negative value both count as idle.
    /// </summary>
    public bool IsCubeColorChanging()
    {
        return _cubeColorChangingNum > 0;
    }

    /// <summary>
    /// Gives every cube that sits on a color frame background a random type. The frame colors are
    /// refreshed once after the scan.
    /// </summary>
    public void CheckColorTypeChange()
    {
        GameCube gcS;
        bool need = false;
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                if (_cubeData[i, j] == null)
                {
                    continue;
                }
                if (StageManager.GetInstance().BackgroundFrameColor(i, j))
                {
                    gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                    gcS.ChangeToRandomType();
                    need = true;
                }
            }
        }
        // Runs even when no cube stood on a color frame.
        UpdateGameFrameColors();
    }

    /// <summary>
    /// Adds one life to each UFO cube in the visible window that has not been destroyed by a power.
    /// The scan runs from the window's top index down to its start. For example, start 5 and height
    /// 9 scans rows 13 to 5.
    /// </summary>
    public void UpdateUFOLives()
    {
        GameCube gcS;
        ArrayList st = new ArrayList();
        for (int i = (_currentWindowStartRow + CURRENT_WINDOW_HEIGHT - 1); i >= _currentWindowStartRow; i--)
        {
            for (int j = 0; j < colum; j++)
            {
                if (_cubeData[i, j] == null)
                {
                    continue;
                }
                gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                if (gcS.IsUFOCube() && gcS.HaveDestroyedByPower == false)
                {
                    gcS.LiveLives += 1;
                }
            }
        }
    }

    /// <summary>
    /// Turns UFO cubes in the window into type 750 if they have at least one life. Candidates are
    /// gathered first and converted afterwards, so the scan sees only the types that existed before
    /// this call.
    /// </summary>
    public void CheckUFORevert()
    {
        GameCube gcS;
        ArrayList st = new ArrayList();
        for (int i = (_currentWindowStartRow + CURRENT_WINDOW_HEIGHT - 1); i >= _currentWindowStartRow; i--)
        {
            for (int j = 0; j < colum; j++)
            {
                if (_cubeData[i, j] == null)
                {
                    continue;
                }
                gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                if (gcS.IsUFOCube2())
                {
                    st.Add(_cubeData[i, j]);
                }
            }
        }
        if (st.Count <= 0)
        {
            return;
        }
        
        for (int i = 0; i < st.Count; ++i)
        {
            gcS = (st[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
            // UFO cubes with no life left stay as they are this turn.
            if (gcS.LiveLives < 1)
            {
                continue;
            }
            // Listeners are notified with the cube's own coordinates right after the type change,
            // then its jump effect starts.
            gcS.ChangeCubeType(750);
            NotifyCubeTypeChanged(gcS.GetCOX(), gcS.GetCOY(), 750, gcS);
            gcS.SniffSelectJump();
        }
    }

    /// <summary>
    /// While true, CheckSpreadIceSpread returns without spreading.
    /// </summary>
    public bool SpreadIceDestroyed
    {
        get
        {
            return _spreadIceDestroyed;
        }
        set
        {
            _spreadIceDestroyed = value;
        }
    }
    
    /// <summary>
    /// Spreads ice from one randomly chosen source to one neighbour, at most once per call. The
    /// source search starts at a random index ii and wraps through every source. For each source it
    /// tries all four directions, starting from a random jj, and it returns on the first success.
    /// Example: with 3 sources and ii = 2, the sources are tried in the order 2, 0, 1.
    /// </summary>
    public void CheckSpreadIceSpread()
    {
        GameCube gcS;
        int xCo, yCo;
        ArrayList st = new ArrayList();
        if (SpreadIceDestroyed)
        {
            return;
        }
        // Sources come from allCubes, not from the window. SpreadIceSpreadToCube still rejects any
        // cell above or below the allowed rows.
        foreach (GameObject gK in allCubes)
        {
            gcS = gK.GetComponent(typeof(GameCube)) as GameCube;
            if (gcS.IsMuskSpreadIce())
            {
                st.Add(gK);
            }
        }
        if (st.Count <= 0)
        {
            return;
        }
        // Random.Range with int arguments excludes the upper bound, so ii falls in 0..Count-1.
        int ii = Random.Range(0, st.Count);
        for (int i = 0; i < st.Count; ++i)
        {
            gcS = (st[ii] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
            xCo = gcS.GetCOX();
            yCo = gcS.GetCOY();

            int jj = Random.Range(0, 4);
            // Direction codes: 0 is the left column (yCo-1), 1 is right (yCo+1), 2 is one row up
            // (xCo+1) and 3 is one row down (xCo-1). After a failure jj wraps from 3 back to 0, so
            // all four are tried.
            for (int j = 0; j < 4; ++j)
            {
                switch(jj)
                {
                    case 0:
                    {
                        if (SpreadIceSpreadToCube(xCo, yCo, xCo, yCo - 1, gcS))
                        {
                            return;
                        }
                    }
                        break;
                    case 1:
                    {
                        if (SpreadIceSpreadToCube(xCo, yCo, xCo, yCo + 1, gcS))
                        {
                            return;
                        }
                    }
                        break;
                    case 2:
                    {
                        if (SpreadIceSpreadToCube(xCo, yCo, xCo + 1, yCo, gcS))
                        {
                            return;
                        }
                    }
                        break;
                    case 3:
                    {
                        if (SpreadIceSpreadToCube(xCo, yCo, xCo - 1, yCo, gcS))
                        {
                            return;
                        }
                    }
                        break;       
                }
                jj++;
                if (jj >= 4)
                {
                    jj = 0;
                }
            }
            ii++;
            if (ii >= st.Count)
            {
                ii = 0;
            }
        }
    }

    /// <summary>
    /// Spreads ice from (xCo,yCo) into (tX,tY) if the target passes every check. Rows must lie from
    /// _currentWindowStartRow up to the last grid row, columns from 0 to colum-1. The target must
    /// hold a cube that IsNonSpreadIceCanSpreadCube accepts and that is not moving, being destroyed
    /// or falling. It returns true only when the spread happened, which stops the caller's search.
    /// </summary>
    public bool SpreadIceSpreadToCube(int xCo, int yCo, int tX, int tY, GameCube srcCube)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (tX < _currentWindowStartRow || tX >= row)
        {
            return false;
        }
        if (tY < 0 || tY >= colum)
        {
            return false;
        }
        if (_cubeData[tX, tY] == null)
        {
            return false;
        }
        GameCube cubeScript = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        if (cubeScript.IsNonSpreadIceCanSpreadCube())
        {
            return false;
        }
        if (cubeScript.IsMoving() || cubeScript.IsDestroying() || cubeScript.IsFalling())
        {
            return false;
        }

        // The grid change happens at once. The bullet created below only animates the spread.
        cubeScript.EnableMuskSpreadIce();
        GameTopBannerView.GetInstance().UpdateTargetObj();
        
        GameObject bullet = Instantiate(spreadIceBulletPrefab);
        bullet.transform.parent = _gamePanel.transform;
        bullet.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The bullet starts at the source cube's x and y, with z reduced by SPEED_FACTOR_ACC. It
        // flies toward the target cube's world position.
        bullet.transform.position = new Vector3(srcCube.transform.position.x, srcCube.transform.position.y, srcCube.transform.position.z - SPEED_FACTOR_ACC);
        SpreadIceBulletScript bulletScript = bullet.GetComponent(typeof(SpreadIceBulletScript)) as SpreadIceBulletScript;
        bulletScript.TargetPos = cubeScript.transform.position;
        // Power tips are refreshed after the target has changed, so they reflect the new ice.
        UpdateAllCubesPowerTips();
        return true;
    }

    /// <summary>
    /// Same random source and direction search as CheckSpreadIceSpread, but for bug cubes. It
    /// copies a bug into at most one neighbour per call, and does nothing once BugDestroyed is set.
    /// </summary>
    public void CheckBugDuplicate()
    {
        GameCube gcS;
        int xCo, yCo;
        ArrayList st = new ArrayList();
        if (BugDestroyed)
        {
            return;
        }
        foreach (GameObject gK in allCubes)
        {
            gcS = gK.GetComponent(typeof(GameCube)) as GameCube;
            if (gcS.IsBugCube())
            {
                st.Add(gK);
            }
        }
        if (st.Count <= 0)
        {
            return;
        }
        int ii = Random.Range(0, st.Count);
        for (int i = 0; i < st.Count; ++i)
        {
            gcS = (st[ii] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
            xCo = gcS.GetCOX();
            yCo = gcS.GetCOY();

            // Directions: 0 is left, 1 is right, 2 is a row up and 3 is a row down. The code wraps
            // so all four are tried for each bug before the next bug.
            int jj = Random.Range(0, 4);
            for (int j = 0; j < 4; ++j)
            {
                switch (jj)
                {
                    case 0:
                        {
                            if (BugDuplicateToCube(xCo, yCo, xCo, yCo - 1))
                            {
                                return;
                            }
                        }
                        break;
                    case 1:
                        {
                            if (BugDuplicateToCube(xCo, yCo, xCo, yCo + 1))
                            {
                                return;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (BugDuplicateToCube(xCo, yCo, xCo + 1, yCo))
                            {
                                return;
                            }
                        }
                        break;
                    case 3:
                        {
                            if (BugDuplicateToCube(xCo, yCo, xCo - 1, yCo))
                            {
                                return;
                            }
                        }
                        break;
                }
                jj++;
                if (jj >= 4)
                {
                    jj = 0;
                }
            }
            ii++;
            if (ii >= st.Count)
            {
                ii = 0;
            }
        }
    }

    /// <summary>
    /// Counter that HaveMuskMoving reads. Setting it to zero or below runs CheckDisappearAll and,
    /// only if that returns false, CheckIfCanSwitch. GameReinit runs when both return false.
    /// </summary>
    public int MoveMuskNum
    {
        get { return _moveMuskNum; }
        set
        {
           _moveMuskNum = value;
             if (_moveMuskNum <= 0)
             {
                if (!CheckDisappearAll() && !CheckIfCanSwitch())
                {
                    GameReinit();
                }
             }
        }
    }

    public bool HaveMuskMoving()
    {
        return _moveMuskNum > 0;
    }

    /// <summary>
    /// Moves a musk onto the cube at (tX,tY). The source coordinates are only bounds-checked. The
    /// target must exist, pass IsNonMuskCanMoveCube and be idle. It returns true once
    /// MoveMuskToCube has started the move.
    /// </summary>
    public bool MuskMoveToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (tX < _currentWindowStartRow || tX >= row)
        {
            return false;
        }
        if (tY < 0 || tY >= colum)
        {
            return false;
        }
        if (_cubeData[tX, tY] == null)
        {
            return false;
        }
        GameCube cubeScript = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        if (cubeScript.IsNonMuskCanMoveCube())
        {
            return false;
        }
        if (cubeScript.IsMoving() || cubeScript.IsDestroying() || cubeScript.IsFalling())
        {
            return false;
        }
        srcScript.MoveMuskToCube(cubeScript);
        return true;
    }

    /// <summary>
    /// Moves a sand background piece, not a cube, one cell. The target must be in range and must
    /// not already be sand level 1 or 2, a single wall or a sun. It must also not hold a sand
    /// object. The object reference moves in _backgroundFrameSand, and the source's sand level
    /// moves to the target.
    /// </summary>
    public bool SandMoveToCube(GameCubeBackgroundFrame srcScript, int xCo, int yCo, int tX, int tY)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (tX < _currentWindowStartRow || tX >= row)
        {
            return false;
        }
        if (tY < 0 || tY >= colum)
        {
            return false;
        }
        if (StageManager.GetInstance().BackgroundFrameSand2(tX, tY) || StageManager.GetInstance().BackgroundFrameSand1(tX, tY))
        {
            return false;
        }
        if (StageManager.GetInstance().BackgroundWallSingle(tX, tY) || StageManager.GetInstance().BackgroundSun(tX,tY))
        {
            return false;
        }
        if (_backgroundFrameSand[tX, tY] != null)
        {
            return false;
        }
        // The reference is moved before the level flags, and the source slot is emptied so the
        // same object is never in two cells.
        _backgroundFrameSand[tX, tY] = _backgroundFrameSand[xCo, yCo];
        _backgroundFrameSand[xCo, yCo] = null;

        // The source level is read here, before SetBackgroundFrameSand0 below clears it. Reversing
        // this order would lose the level. Level 2 sets the object to type 665, level 1 to type
        // 664.
        if (StageManager.GetInstance().BackgroundFrameSand2(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameSand2(tX, tY);
            srcScript.SetType(665);
        }
        if (StageManager.GetInstance().BackgroundFrameSand1(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameSand1(tX, tY);
            srcScript.SetType(664);
        }
        
        StageManager.GetInstance().SetBackgroundFrameSand0(xCo, yCo);
        // The object gets its new cell before StartMove, so it moves toward (tX,tY).
        srcScript.SetCordinate(tX, tY);
        srcScript.StartMove();
        return true;
    }
    

    /// <summary>
    /// Gives every musk (kinds 1, 2 and 3) in the visible window one try to move into a neighbour.
    /// Each tries the four directions from a random start and stops after the first success. Unlike
    /// spread ice, every musk gets a try in the same call.
    /// </summary>
    public void CheckMuskMove()
    {
        GameCube gcS;
        int xCo, yCo;
        ArrayList st = new ArrayList();
        for (int i = (_currentWindowStartRow + CURRENT_WINDOW_HEIGHT - 1); i >= _currentWindowStartRow; i--)
        {
            for (int j = 0; j < colum; j++)
            {
                if (_cubeData[i, j] == null)
                {
                    continue;
                }
                gcS = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                if (gcS.IsMusk1() || gcS.IsMusk2() || gcS.IsMusk3())
                {
                    st.Add(_cubeData[i, j]);
                }
            }
        }
        if (st.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < st.Count; ++i)
        {
            gcS = (st[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
            xCo = gcS.GetCOX();
            yCo = gcS.GetCOY();
            
            // Direction codes: 0 is left, 1 is right, 2 is a row up and 3 is a row down, wrapping
            // after 3.
            int ii = Random.Range(0,4);
            for (int j = 0; j < 4; ++j)
            {
                switch(ii)
                {
                    case 0:
                        {
                            if (MuskMoveToCube(gcS, xCo, yCo, xCo, yCo - 1))
                            {
                                // Setting j past 4 ends the direction loop, so a musk moves at
                                // most once per call.
                                j = 99;
                            }
                        }
                        break;
                    case 1:
                        {
                            if(MuskMoveToCube(gcS, xCo, yCo, xCo, yCo + 1))
                            {
                                j = 99;
                            }
                        }
                        break;
                   case 2: 
                        {
                            if (MuskMoveToCube(gcS, xCo, yCo, xCo + 1, yCo))
                            {
                                j = 99;
                            }
                        }
                        break;
                   case 3:
                        {
                            if (MuskMoveToCube(gcS, xCo, yCo, xCo - 1, yCo))
                            {
                                j = 99;
                            }
                        }
                        break;
                }
                ii++;
                if (ii >= 4)
                {
                    ii = 0;
                }
            }
        }
    }

    /// <summary>
    /// Sand counterpart of CheckMuskMove. Every sand level 1 or 2 cell in the window tries one
    /// random-first direction, and each sand piece moves at most once.
    /// </summary>
    public void CheckSandMove()
    {
        GameCubeBackgroundFrame gcS;
        int xCo, yCo;
        ArrayList st = new ArrayList();
        for(int i=(_currentWindowStartRow+CURRENT_WINDOW_HEIGHT-1);i>=_currentWindowStartRow;i--)
        {
            for (int j = 0; j < colum; j++)
            {
                if (StageManager.GetInstance().BackgroundFrameSand2(i, j) || StageManager.GetInstance().BackgroundFrameSand1(i, j))
                {
                    // Collects the sand object stored at the flagged cell. GetCOX and GetCOY below
                    // read that object's own coordinates.
                    st.Add(_backgroundFrameSand[i,j]);
                }
            }
        }
        if (st.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < st.Count; ++i)
        {
            gcS = (st[i] as GameObject).GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
            xCo = gcS.GetCOX();
            yCo = gcS.GetCOY();

            int ii = Random.Range(0, 4);
            for (int j = 0; j < 4; ++j)
            {
                switch (ii)
                {
                    case 0:
                        {
                            if (SandMoveToCube(gcS, xCo, yCo, xCo, yCo - 1))
                            {
                                j = 99;
                            }
                        }
                        break;
                    case 1:
                        {
                            if (SandMoveToCube(gcS, xCo, yCo, xCo, yCo + 1))
                            {
                                j = 99;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (SandMoveToCube(gcS, xCo, yCo, xCo + 1, yCo))
                            {
                                j = 99;
                            }
                        }
                        break;
                    case 3:
                        {
                            if (SandMoveToCube(gcS, xCo, yCo, xCo - 1, yCo))
                            {
                                j = 99;
                            }
                        }
                        break;
                }
                ii++;
                if (ii >= 4)
                {
                    ii = 0;
                }
            }
        }
    }

    /// <summary>
    /// Finds a cube a musk may target. It first draws up to 1000 random cells from the visible
    /// window, skipping empty cells and cubes that IsNonMuskCanMoveCube rejects. If none fits, it
    /// falls back to the first acceptable cube in allCubes, which can lie outside the window. It
    /// returns null with coordinates (0,0) when nothing qualifies.
    /// </summary>
    public GameObject GetARandomFruitForMusk(out int xCo, out int yCo)
    {
        GameCube gcS;
        bool haveFound = false;
        int n = 0;                
        xCo = yCo = 0;
        while (n < 1000)
        {
            n++;
            // Both Random.Range bounds are exclusive at the top, so xCo stays inside the window
            // rows and yCo inside the columns.
            xCo = Random.Range(_currentWindowStartRow, _currentWindowStartRow + CURRENT_WINDOW_HEIGHT);
            yCo = Random.Range(0, colum);
            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }
            gcS = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
            if (gcS.IsNonMuskCanMoveCube())
            {
                continue;
            }
            haveFound = true;
            break;
        }
        if (!haveFound)
        {
            foreach (GameObject gG in allCubes)
            {
                gcS = gG.GetComponent(typeof(GameCube)) as GameCube;
                if (gcS.IsNonMuskCanMoveCube())
                {
                    continue;
                }
                xCo = gcS.GetCOX();
                yCo = gcS.GetCOY();
                return gG;
            }
        }
        else
        {
            // On stage 3 with stage3PowerFlag set, the result is replaced by cell (1,3), whatever
            // that cell holds.
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
               xCo = 1;
               yCo = 3;
            }
            return _cubeData[xCo,yCo];
        }
        return null;
    }
    
    /// <summary>
    /// Same two-step search as GetARandomFruitForMusk, with the piggy rule IsNonPiggyCanMoveCube
    /// and no stage override. The out coordinates are always set, to (0,0) when the result is null.
    /// </summary>
    public GameObject GetARandomFruitForPiggy(out int xCo, out int yCo)
    {
        GameCube gcS;
        bool haveFound = false;
        int n = 0;
        xCo = yCo = 0;
        while (n < 1000)
        {
            n++;
            xCo = Random.Range(_currentWindowStartRow, _currentWindowStartRow + CURRENT_WINDOW_HEIGHT);
            yCo = Random.Range(0, colum);
            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }
            gcS = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
            if (gcS.IsNonPiggyCanMoveCube())
            {
                continue;
            }
            haveFound = true;
            break;
        }
        if (!haveFound)
        {
            foreach (GameObject gG in allCubes)
            {
                gcS = gG.GetComponent(typeof(GameCube)) as GameCube;
                if (gcS.IsNonPiggyCanMoveCube())
                {
                    continue;
                }
                xCo = gcS.GetCOX();
                yCo = gcS.GetCOY();
                return gG;
            }
        }
        else
        {
            return _cubeData[xCo, yCo];
        }
        return null;
    }
    /// <summary>
    /// Checks the same bounds and idle state as MuskMoveToCube, but applies the piggy acceptance
    /// rule. It returns true once JumpPiggyToCube has started.
    /// </summary>
    public bool PiggyJumpToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (tX < _currentWindowStartRow || tX >= row)
        {
            return false;
        }
        if (tY < 0 || tY >= colum)
        {
            return false;
        }
        if (_cubeData[tX, tY] == null)
        {
            return false;
        }
        GameCube cubeScript = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        if (cubeScript.IsNonPiggyCanMoveCube())
        {
            return false;
        }
        if (cubeScript.IsMoving() || cubeScript.IsDestroying() || cubeScript.IsFalling())
        {
            return false;
        }

        srcScript.JumpPiggyToCube(cubeScript);
        return true;
    }


    /// <summary>
    /// Jump counterpart of MuskMoveToCube. It uses the same checks and starts MoveDMuskToCube on
    /// success.
    /// </summary>
    public bool MuskJumpToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (tX < _currentWindowStartRow || tX >= row)
        {
            return false;
        }
        if (tY < 0 || tY >= colum)
        {
            return false;
        }
        if (_cubeData[tX, tY] == null)
        {
            return false;
        }
        GameCube cubeScript = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        if (cubeScript.IsNonMuskCanMoveCube())
        {
            return false;
        }
        if (cubeScript.IsMoving() || cubeScript.IsDestroying() || cubeScript.IsFalling())
        {
            return false;
        }
        srcScript.MoveDMuskToCube(cubeScript);
        return true;
    }

    /// <summary>
    /// Each DMusk cube on the board picks its own random target through GetARandomFruitForMusk and
    /// tries to jump there. A jump that MuskJumpToCube rejects is just skipped, with no retry this
    /// call.
    /// </summary>
    public void CheckDMuskJump()
    {
        GameCube gcS;
        GameObject gG;
        int xCo, yCo;
        int tX, tY;
        ArrayList st = new ArrayList();
        foreach (GameObject gK in allCubes)
        {
            gcS = gK.GetComponent(typeof(GameCube)) as GameCube;
            if (gcS.IsDMusk())
            {
                st.Add(gK);
            }
        }
        if (st.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < st.Count; ++i)
        {
            gcS = (st[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
            xCo = gcS.GetCOX();
            yCo = gcS.GetCOY();

            gG = GetARandomFruitForMusk(out tX, out tY);
            if (gG == null)
            {
                continue;
            }
            MuskJumpToCube(gcS, xCo, yCo, tX, tY);
        }
    }

    /// <summary>
    /// Same as CheckDMuskJump, but for piggy cubes of kind 3. They use the piggy target search and
    /// PiggyJumpToCube.
    /// </summary>
    public void CheckPiggyJump()
    {
        GameCube gcS;
        GameObject gG;
        int xCo, yCo;
        int tX, tY;
        ArrayList st = new ArrayList();
        foreach (GameObject gK in allCubes)
        {
            gcS = gK.GetComponent(typeof(GameCube)) as GameCube;
            if (gcS.IsPiggyCube3())
            {
                st.Add(gK);
            }
        }
        if (st.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < st.Count; ++i)
        {
            gcS = (st[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
            xCo = gcS.GetCOX();
            yCo = gcS.GetCOY();

            gG = GetARandomFruitForPiggy(out tX, out tY);
            if (gG == null)
            {
                continue;
            }
            PiggyJumpToCube(gcS, xCo, yCo, tX, tY);
        }
    }

    /// <summary>
    /// A fruit is any cube in range whose type number is 7 or less. It reads the
    /// cubesScriptReflection grid, not _cubeData, and checks bounds against the whole grid rather
    /// than the window.
    /// </summary>
    public bool IsValidFruit(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (cubesScriptReflection[xCo, yCo] == null)
        {
            return false;
        }
        if (cubesScriptReflection[xCo, yCo].GetCubeType() <= 7)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false while cubes are being destroyed, during a re-init or outside
    /// BLOCKS_POWER_COLUM mode. In those cases false does not mean the board has no pigs. Otherwise
    /// it scans from the window start to the last row.
    /// </summary>
    public bool HavePigs()
    {
        if (DestroyingCubes)
        {
            return false;
        }
        if (IsGameReiniting())
        {
            return false;
        }
        if (StageManager.GetInstance().StageMode != BLOCKS_POWER_COLUM)
        {
            return false;
        }
        for (int i = _currentWindowStartRow; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null && cubesScriptReflection[i, j].IsPigCube())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Scans the same rows as HavePigs, but with no mode or state guards. A cell counts only if its
    /// type is positive and it has a script.
    /// </summary>
    public bool HaveBallSpot()
    {
        for (int i = _currentWindowStartRow; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null &&
                    cubesScriptReflection[i, j].IsBallSpotCube())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Destroys every pig cube from the window start upward at once, and only in BLOCKS_POWER_COLUM
    /// mode.
    /// </summary>
    public void DestoryAllPigs()
    {
        if (StageManager.GetInstance().StageMode != BLOCKS_POWER_COLUM)
        {
            return;
        }
        for (int i = _currentWindowStartRow; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null && cubesScriptReflection[i, j].IsPigCube())
                {
                    cubesScriptReflection[i, j].DestroyMeNoDelay();
                }
            }
        }
    }

    /// <summary>
    /// Moves the cubes in rows endX down to startX of column srcCol into the same rows of destCol.
    /// Each cube gets its new coordinate and starts moving, its source cell is emptied in both
    /// grids, and FallOneLevel then runs on that cell. Only the Debug.Log text mentions left; the
    /// direction depends on destCol.
    /// </summary>
    public void MoveColumSecToLeft(int srcCol, int startX, int endX, int destCol)
    {
        Debug.Log("MoveColumSecToLeft  col[" + srcCol + "]-[" + startX + "," + endX + "] to destCol=" + destCol);
        for(int i=endX;i>=startX;i--)
        {
            if (_cubeData[i, srcCol] == null)
            {
                continue;
            }
            GameCube gcS = _cubeData[i, srcCol].GetComponent(typeof(GameCube)) as GameCube;
            gcS.SetGameCoordinate(i, destCol);
            gcS.StartMove();
            _cubeData[i, srcCol] = null;
            _data[i, srcCol] = 0;
            FallOneLevel(i, srcCol);
        }
    }

    /// <summary>
    /// A cell is empty when it is in range, its type is 0, it is not a block wall and no cube is on
    /// its way to it (HaveCubeWithTarget). Out-of-range cells count as not empty.
    /// </summary>
    public bool IsEmptyBlock(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (_data[xCo, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(xCo,yCo) && !HaveCubeWithTarget(xCo, yCo))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the inclusive rows startX to endX of one column. Both ends must lie inside the
    /// visible window. For example, window 5..13 with startX 6 and endX 8 checks rows 6, 7 and 8.
    /// If startX is greater than endX, the loop never runs and the result is true.
    /// </summary>
    public bool IsEmyptColum(int col, int startX, int endX)
    {
        if (col < 0 || col >= colum)
        {
            return false;
        }
        if (startX < _currentWindowStartRow || startX >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
        {
            return false;
        }
        if (endX < _currentWindowStartRow || endX >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
        {
            return false;
        }
        for (int i = startX; i <= endX; i++)
        {
            if (!IsEmptyBlock(i, col))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same as IsValidFruit, except that chained, bug and egg cubes are also rejected before the
    /// type check.
    /// </summary>
    public bool IsValidStar(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (cubesScriptReflection[xCo, yCo] == null)
        {
            return false;
        }
        if (cubesScriptReflection[xCo, yCo].IsChained())
        {
            return false;
        }
        if (cubesScriptReflection[xCo, yCo].IsBugCube())
        {
            return false;
        }
        if (cubesScriptReflection[xCo, yCo].IsEggCube())
        {
            return false;
        }
        if (cubesScriptReflection[xCo, yCo].GetCubeType() <= 7)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// In BLOCKS_POWER_COLUM mode, when HavePigs reports none, it turns up to three random fruits
    /// into pigs (type 65). The count is capped by how many pigs are still needed. Example: PigNum
    /// 8 and PigTarget 10 gives 8+3 = 11 &gt; 10, so 2 pigs. PigNum 5 gives 3. When PigNum has
    /// reached the target, the count is zero or less and nothing spawns.
    /// </summary>
    public void CheckPigDuplicate()
    {
        if (StageManager.GetInstance().StageMode != BLOCKS_POWER_COLUM)
        {
            return;
        }
        if (HavePigs())
        {
            return;
        }
        int pigNum = 0;
        if (StageManager.GetInstance().PigNum + 3 > StageManager.GetInstance().PigTarget)
        {
            pigNum = StageManager.GetInstance().PigTarget - StageManager.GetInstance().PigNum;
        }
        else
        {
            pigNum = 3;
        }
        GameObject gG;
        GameCube gcS;
        int xCo, yCo;
        for (int i = 0; i < pigNum; ++i)
        {
            gG = GetARandomFruit(out xCo, out yCo);
            gcS = gG.GetComponent(typeof(GameCube)) as GameCube;
            // Each new pig is shifted 20 units lower in local y before StartMoveSlow starts its
            // move.
            gcS.transform.localPosition = new Vector3(gcS.transform.localPosition.x, gcS.transform.localPosition.y - 20,
                gcS.transform.localPosition.z);
            gcS.SetCubeType(65, false);
            gcS.StartMoveSlow();
        }
    }
}
