/*
 * Handles a player's drag on the cube grid and the engine's follow-up when cubes, walls, mud and
 * frame borders are destroyed or change type. NotifyCubeDragged runs a long chain of early-return
 * guards, derives the neighbour cell from the drag direction, records super-bomb and power-combo
 * state, and hands off to Switch. The destroyed-cube notifications clear the cell in _data, call
 * FallOneLevel there and, when the cell on the row above is empty and free, keep calling
 * FallOneLevel for each such cell up to the window start. Most of them then set
 * _pendingCheckIfCanSwitch and reset _pendingCheckFrameIndex to 0. Cell lookups either scan
 * allCubes or, when _userCubesReflection is set, read cubesTypeReflection and
 * cubesScriptReflection directly.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Entry point for a drag that starts on the pressed cube; xCo/yCo are the dragged cube's cell,
    /// xCo being checked against window rows and yCo against colum. Every guard returns without
    /// touching grid state, so a rejected drag leaves the board unchanged. Only after all checks
    /// pass are _data/_cubeData, the super-bomb and power-combo fields and the per-move flags
    /// written, and Switch is called last with the target cell.
    /// </summary>
    public void NotifyCubeDragged(int xCo, int yCo, int direction, GameObject cube)
    {
        // The target cell starts from the stored pressed cell (_pressedCubeX/_pressedCubeY), not
        // from xCo/yCo, and only one axis is moved by the direction switch below.
        int tx = _pressedCubeX;
        int ty = _pressedCubeY;

        // Local and always false here, so every Debug.Log inside the guards below is skipped; set
        // it to true to trace which guard rejects a drag.
        bool debugFLag = false;

        // Check playing or not.
        if (!_gamePlaying || _loseAnimingFlag)
        {
            // No drag is accepted while the game is not playing or the lose animation runs.
            return;
        }

        // Check player's move is 0 or not.
        if (StageManager.GetInstance().StageMoves <= 0)
        {
            // Check if need to retry the lose check.
            if (!StageManager.GetInstance().IsPendingCheckLose() && StageManager.GetInstance().CheckLose())
            {
                // Handle lose.
                GameLosePending();
            }
            // With no moves left the drag is refused even if no loss is declared; the lose check
            // is only re-run when StageManager has no lose check pending, so GameLosePending is
            // not triggered twice.
            return;
        }

        // The dragged cube's row must lie in the visible window: with _currentWindowStartRow = 4
        // the accepted rows are 4 through 4 + CURRENT_WINDOW_HEIGHT - 1.
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged out ViewWindow");
            }
            return;
        }

        // Valid touch condition check.
        if (victoryAnimingFlag || _victoryDialogAniming)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged victoryAnimingFlag");
            }
            return;
        }

        // Drags are ignored during a boss attack, while the view window scrolls, and while any
        // loss or victory is pending.
        if (BossAtttacking)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged  BossAtttacking");
            }
            return;
        }

        if (IsViewWindowMoving())
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged ViewWindow moving");
            }
            return;
        }

        if (_pendingGameLose || _pendingGameVictory || _gamePendingV)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged _pendingGameVictory");
            }
            return;
        }

        // Any cube still moving or being destroyed blocks the drag so the grid arrays are not
        // swapped mid-animation.
        if (HaveMovingCubes())
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged HaveMovingCubes");
            }
            return;
        }

        if (DestroyingCubes)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged DestroyingCubes");
            }
            return;
        }

        // The source cell is rejected if it is being destroyed or is chained.
        if (ISDestroying(xCo, yCo))
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged ISDestroying(xCo,yCo)");
            }
            return;
        }

        if (IsCubeChained(xCo, yCo))
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged BackgroundBlockDChain");
            }
            return;
        }

        // A switch already in progress blocks a second one.
        if (_switching)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged _switching");
            }
            return;
        }

        // Even with moves left, a lose condition reported by StageManager ends the drag and starts
        // the pending loss.
        if (StageManager.GetInstance().CheckLose())
        {
            GameLosePending();
            return;
        }

        // Derives the target cell from the direction. UP and DOWN shift ty by -1/+1, LEFT and
        // RIGHT shift tx by -1/+1. Example: pressed cell (5, 2) dragged LEFT gives target (4, 2).
        // TOUCH_DIRECTION_NONE exits, and an unlisted value leaves the target equal to the pressed
        // cell.
        switch (direction)
        {
            case GameCube.TOUCH_DIRECTION_NONE:
                if (debugFLag)
                {
                    Debug.Log("GameEngine NotifyCubeDragged TOUCH_DIRECTION_NONE");
                }
                return;
            case GameCube.TOUCH_DIRECTION_UP:
                {
                    ty = _pressedCubeY - 1;
                }
                break;
            case GameCube.TOUCH_DIRECTION_DOWN:
                {
                    ty = _pressedCubeY + 1;
                }
                break;
            case GameCube.TOUCH_DIRECTION_LEFT:
                {
                    tx = _pressedCubeX - 1;
                }
                break;
            case GameCube.TOUCH_DIRECTION_RIGHT:
                {
                    tx = _pressedCubeX + 1;
                }
                break;
        }

        // Just to protect 
        if (tx < _currentWindowStartRow || tx >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
        {
            // The target row must also be inside the visible window, since a drag from the
            // window's edge row can point outside it.
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged tx=" + tx + ",_currentWindowStartRow");
            }
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged _pressedCubeX=" + _pressedCubeX + ",_pressedCubeY=" + _pressedCubeY);
            }
            return;
        }


        // Target column must be within 0..colum-1.
        if (ty < 0 || ty >= colum)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged tx<0");
            }
            return;
        }

        // A negative _data value or an empty _cubeData slot means there is nothing at the target
        // to swap with.
        if (_data[tx, ty] < 0)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged _data[tx,ty]<0");
            }
            return;
        }

        if (_cubeData[tx, ty] == null)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged _cubeData[tx,ty]==null");
            }
            return;
        }


        // The target must be unchained, idle (not moving, falling or being destroyed), uncovered
        // and draggable.
        if (IsCubeChained(tx, ty))
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged BackgroundBlockDChain(tx,ty)");
            }
            return;
        }

        // The target's GameCube is kept in targetCubeScript for the rest of the method, while
        // cubeScript is reassigned below.
        GameCube targetCubeScript = _cubeData[tx, ty].GetComponent(typeof(GameCube)) as GameCube;
        if (targetCubeScript.IsMoving() || targetCubeScript.IsFalling() || targetCubeScript.IsDestroying() || targetCubeScript.Covered)
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.Covered");
            }
            return;
        }

        if (targetCubeScript.IsNonDraggableCube())
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.IsEnemyCube()");
            }
            return;
        }

        // The source cube's script comes from the passed GameObject rather than from _cubeData.
        GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

        // A frame border between source and target blocks the move. The same code (UP 1, DOWN 2,
        // LEFT 4, RIGHT 3) goes to CheckFrameBorder and to ShowHintSniff, so the hint shown
        // matches the blocking side. This check runs before the source's own draggability check.
        switch (direction)
        {
            case GameCube.TOUCH_DIRECTION_UP:
                {
                    if (CheckFrameBorder(xCo, yCo, 1))
                    {
                        cubeScript.ShowHintSniff(1, 1);
                        return;
                    }
                }
                break;
            case GameCube.TOUCH_DIRECTION_DOWN:
                {
                    if (CheckFrameBorder(xCo, yCo, 2))
                    {
                        cubeScript.ShowHintSniff(2, 1);
                        return;
                    }
                }
                break;
            case GameCube.TOUCH_DIRECTION_LEFT:
                {
                    if (CheckFrameBorder(xCo, yCo, 4))
                    {
                        cubeScript.ShowHintSniff(4, 1);
                        return;
                    }
                }
                break;
            case GameCube.TOUCH_DIRECTION_RIGHT:
                {
                    if (CheckFrameBorder(xCo, yCo, 3))
                    {
                        cubeScript.ShowHintSniff(3, 1);
                        return;
                    }
                }
                break;
        }

        // A non-draggable source cube, or a target that is being destroyed, ends the drag here.
        if (cubeScript.IsNonDraggableCube())
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged cubeScript.IsEnemyCube()");
            }
            return;
        }

        if (ISDestroying(tx, ty))
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged ISDestroying(tx,ty)");
            }
            return;
        }

        // The trapped-target store is reset before the super-bomb/diamond pairing checks, so even
        // a drag rejected just below has already cleared it.
        ResetStoreTrappedTargetsEx();

        // A super bomb paired with a diamond cube is refused in either order.
        if (cubeScript.IsPowerSuperBomb() && targetCubeScript.IsDiamondCube())
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.IsDiamondCube()");
            }
            return;
        }

        if (targetCubeScript.IsPowerSuperBomb() && cubeScript.IsDiamondCube())
        {
            if (debugFLag)
            {
                Debug.Log("GameEngine NotifyCubeDragged cubeScript.IsDiamondCube()");
            }
            return;
        }

        // When the dragged cube is a super bomb, the target cube becomes its recorded target:
        // object, cube type, script and power type. The matching trapped-fruit flag is set if the
        // type equals _trappedFruit1Type or _trappedFruit2Type.
        if (cubeScript.IsPowerSuperBomb())
        {
            _superBombTargetCube = _cubeData[tx, ty];
            _superBombTargetCubeType = targetCubeScript.GetCubeType();
            _superTargetCubeScript = targetCubeScript;
            if (_superBombTargetCubeType == _trappedFruit1Type)
            {
                _trapped1FruitSelected = true;
            }
            if (_superBombTargetCubeType == _trappedFruit2Type)
            {
                _trapped2FruitSelected = true;
            }
            _superBombTargetPowerType = targetCubeScript.GetPowerType();
        }

        // draggedCubeScript keeps the source script, because cubeScript is about to be pointed at
        // the target.
        GameCube draggedCubeScript = cubeScript;
        cubeScript = _cubeData[tx, ty].GetComponent(typeof(GameCube)) as GameCube;


        // Mirror case: when the target is a super bomb, the dragged cube becomes the recorded
        // target. If both are super bombs this block runs after the one above and overwrites it,
        // so the stored target ends up as the dragged cube.
        if (cubeScript.IsPowerSuperBomb())
        {
            _superBombTargetCube = cube;
            Debug.Log("GameEngine   NotfiyCubeDragged   store target cube 2");
            _superBombTargetCubeType = draggedCubeScript.GetCubeType();
            _superTargetCubeScript = draggedCubeScript;
            if (_superBombTargetCubeType == _trappedFruit1Type)
            {
                _trapped1FruitSelected = true;
            }
            if (_superBombTargetCubeType == _trappedFruit2Type)
            {
                _trapped2FruitSelected = true;
            }

            _superBombTargetPowerType = draggedCubeScript.GetPowerType();
            Debug.Log("NotifycubeDragged 1   store targetcube  enter   power type=" + draggedCubeScript.GetPowerType());
        }

        // cubeScript points back at the source, and the source's own cell in _data/_cubeData is
        // rewritten with this cube and its type before Switch runs.
        cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
        _data[xCo, yCo] = cubeScript.GetCubeType();
        _cubeData[xCo, yCo] = cube;

        // Two power cubes meeting set _powerCubesCombine with both power types. The two scripts
        // are kept only when both are super bombs and are nulled otherwise, so stale scripts from
        // an earlier combo don't remain.
        if (cubeScript.IsPowerCube() && targetCubeScript.IsPowerCube())
        {
            _powerCubesCombine = true;
            _powerCubeType1 = cubeScript.GetPowerType();
            _powerCubeType2 = targetCubeScript.GetPowerType();
            if (cubeScript.IsPowerSuperBomb() && targetCubeScript.IsPowerSuperBomb())
            {
                _powerCubeScript1 = cubeScript;
                _powerCubeScript2 = targetCubeScript;
            }
            else
            {
                _powerCubeScript1 = null;
                _powerCubeScript2 = null;
            }
        }
        else
        {
            _powerCubesCombine = false;
        }

        // Records the source cell of this drag alongside the target cell passed to Switch.
        _draggedCubeX = xCo;
        _draggedCubeY = yCo;

        // Clears the background block flags and hides any hint shown on the board.
        ResetBackgroundBlockFlags();
        GameHint.GetInstance().Hide();

        // Each accepted drag restarts the match timer and resets scoreFactor to 1.
        lastMatchTime = DateTime.Now;
        scoreFactor = 1;

        // Marks the move as a user drag that has not matched yet.
        _userDragFlag = true;
        _userDragMatched = false;

        if (debugFLag)
        {
            Debug.Log("NotifyCubeDragged swich cueb leave  playing=" + _gamePlaying + ", pause=" + _gamePause);
        }

        // Per-move destruction flags are cleared so effects from this move are tracked from zero.
        BugDestroyed = false;
        SpreadIceDestroyed = false;

        // Switch runs last, after all state above is set, with the target cell computed from the
        // pressed cell and direction.
        Switch(tx, ty);
    }


    /// <summary>
    /// Clears the mushroom's cell and calls FallOneLevel on it. If the cell on the row above (xCo -
    /// 1) is inside the window, not a wall, not fixed, holds no targeted cube and is empty in
    /// _data, it keeps calling FallOneLevel on each such cell toward _currentWindowStartRow. The
    /// walk stops at the first cell that fails a test. Example: with start row 2 and the mushroom
    /// at row 5, rows 4 and 3 empty and row 2 occupied, FallOneLevel runs for rows 5, 4 and 3.
    /// </summary>
    public void NotifyMushroomDestroyed(int xCo, int yCo, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;


        // xCo > _currentWindowStartRow keeps the check of the row above inside the window; the top
        // window row takes the else branch with a single FallOneLevel.
        if (xCo > _currentWindowStartRow &&
            !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
            !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
        {
            _data[xCo, yCo] = 0;
            FallOneLevel(xCo, yCo);
            int distance = 0;
            for (int x = xCo - 1; x >= _currentWindowStartRow; x--)
            {
                if (_data[x, yCo] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(x, yCo) &&
                    !IsCubeFixed(x, yCo) && !HaveCubeWithTarget(x, yCo))
                {
                    distance++;
                    FallOneLevel(x, yCo);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            FallOneLevel(xCo, yCo);
        }
    }



    /// <summary>
    /// Same clearing and upward FallOneLevel walk as NotifyMushroomDestroyed, run after a wall at
    /// (xCo, yCo) is removed.
    /// </summary>
    public void NotifyWallDestroyed(int xCo, int yCo, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;


        if (xCo > _currentWindowStartRow &&
            !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
            !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
        {
            _data[xCo, yCo] = 0;
            FallOneLevel(xCo, yCo);
            int distance = 0;
            for (int x = xCo - 1; x >= _currentWindowStartRow; x--)
            {
                if (_data[x, yCo] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(x, yCo) &&
                    !IsCubeFixed(x, yCo) && !HaveCubeWithTarget(x, yCo))
                {
                    distance++;
                    FallOneLevel(x, yCo);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            FallOneLevel(xCo, yCo);
        }
    }


    /// <summary>
    /// Counts flower cubes by scanning every entry of allCubes, so the cost grows with the number
    /// of live cubes.
    /// </summary>
    public int GetFlowerNum()
    {
        GameCube script;
        int matchCount = 0;
        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsFlowerCube())
            {
                matchCount++;
            }
        }
        return matchCount;
    }

    /// <summary>
    /// Counts musked cubes in allCubes.
    /// </summary>
    public int GetMuskNum()
    {
        GameCube script;
        int matchCount = 0;
        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsMusked())
            {
                matchCount++;
            }
        }
        return matchCount;
    }

    /// <summary>
    /// Counts cubes at any of the five chain levels; a cube is counted once even if several checks
    /// would hold.
    /// </summary>
    public int GetChainedNum()
    {
        GameCube script;
        int matchCount = 0;
        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsChain1() || script.IsChain2() || script.IsChain3() || script.IsChain4() || script.IsChain5())
            {
                matchCount++;
            }
        }
        return matchCount;
    }

    /// <summary>
    /// Counts mushroom cubes in allCubes.
    /// </summary>
    public int GetMushroomNum()
    {
        GameCube script;
        int matchCount = 0;
        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsMushroomCube())
            {
                matchCount++;
            }
        }
        return matchCount;
    }

    /// <summary>
    /// Counts foam cubes in allCubes.
    /// </summary>
    public int GetFoamNum()
    {
        GameCube script;
        int matchCount = 0;
        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsFoamCube())
            {
                matchCount++;
            }
        }
        return matchCount;
    }

    /// <summary>
    /// Counts cubes for which IsFoamCubeFix holds.
    /// </summary>
    public int GetFoamFixNum()
    {
        GameCube script;
        int matchCount = 0;
        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsFoamCubeFix())
            {
                matchCount++;
            }
        }
        return matchCount;
    }

    /// <summary>
    /// Counts cloud-wall cubes in allCubes.
    /// </summary>
    public int GetCloudWallNum()
    {
        GameCube script;
        int matchCount = 0;
        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsCloudWallCube())
            {
                matchCount++;
            }
        }
        return matchCount;
    }



    /// <summary>
    /// True when the cell holds a cube that is not a non-normal targeted cube, not chained and not
    /// musked. The scan path skips excluded cubes and keeps looking, so another cube at the same
    /// cell can still match. The reflection path checks only the single cube stored for the cell
    /// and returns false for out-of-range coordinates or a type of 0 or less.
    /// </summary>
    private bool HaveCubeWithTargetExChained(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {
            GameCube script;
            foreach (GameObject cube in allCubes)
            {
                script = cube.GetComponent(typeof(GameCube)) as GameCube;
                if (script.IsNonNormalCubeWithTarget())
                {
                    continue;
                }

                if (script.IsChained())
                {
                    continue;
                }

                if (script.IsMusked())
                {
                    continue;
                }

                if (script.GetCOX() == xCo && script.GetCOY() == yCo)
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            if (xCo < 0 || xCo >= row)
            {
                return false;
            }

            if (yCo < 0 || yCo >= colum)
            {
                return false;
            }

            if (cubesTypeReflection[xCo, yCo] > 0)
            {
                GameCube script = cubesScriptReflection[xCo, yCo];
                if (script.IsNonNormalCubeWithTarget())
                {
                    return false;
                }

                if (script.IsChained())
                {
                    return false;
                }

                if (script.IsMusked())
                {
                    return false;
                }

                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the local y of the cube at the cell, raised to at least row * tileHeight -
    /// tileHeight / 2. Example: row 9, tileHeight 80 gives 680, so a cube at y 500 reports 680 and
    /// one at y 700 reports 700. It returns -1 when no cube is found or the cell is out of range.
    /// </summary>
    private float GetCubePosYWithTarget(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {
            GameCube script;
            foreach (GameObject cube in allCubes)
            {
                script = cube.GetComponent(typeof(GameCube)) as GameCube;
                if (script.GetCOX() == xCo && script.GetCOY() == yCo)
                {
                    if (script.transform.localPosition.y < row * tileHeight - tileHeight / 2)
                    {
                        return row * tileHeight - tileHeight / 2;
                    }

                    return script.transform.localPosition.y;
                }
            }
            return -1f;
        }
        else
        {
            if (xCo < 0 || xCo >= row)
            {
                return -1f;
            }

            if (yCo < 0 || yCo >= colum)
            {
                return -1f;
            }

            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
            {
                if (cubesScriptReflection[xCo, yCo].transform.localPosition.y < row * tileHeight - tileHeight / 2)
                {
                    return row * tileHeight - tileHeight / 2;
                }
                return cubesScriptReflection[xCo, yCo].transform.localPosition.y;
            }
            return -1f;
        }
    }

    /// <summary>
    /// Like HaveCubeWithTarget but also ignores cubes being destroyed. The reflection path needs a
    /// non-zero type and a non-null script for the cell.
    /// </summary>
    private bool HaveCubeWithTargetExDestroying(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {
            GameCube script;
            foreach (GameObject cube in allCubes)
            {
                script = cube.GetComponent(typeof(GameCube)) as GameCube;
                if (script.IsNonNormalCubeWithTarget())
                {
                    continue;
                }

                if (script.IsDestroying())
                {
                    continue;
                }

                if (script.GetCOX() == xCo && script.GetCOY() == yCo)
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            if (xCo < 0 || xCo >= row)
            {
                return false;
            }

            if (yCo < 0 || yCo >= colum)
            {
                return false;
            }

            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
            {
                GameCube script = cubesScriptReflection[xCo, yCo];
                if (script.IsNonNormalCubeWithTarget())
                {
                    return false;
                }

                if (script.IsDestroying())
                {
                    return false;
                }

                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// Returns the raw local y of the first cube found at the cell, without the floor used by
    /// GetCubePosYWithTarget, or -1 if none is found.
    /// </summary>
    public float GetCubePosYWithTargetEx(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {
            GameCube script;
            foreach (GameObject cube in allCubes)
            {
                script = cube.GetComponent(typeof(GameCube)) as GameCube;
                if (script.GetCOX() == xCo && script.GetCOY() == yCo)
                {
                    Vector3 pos = script.transform.localPosition;
                    return pos.y;
                }
            }
            return -1f;
        }
        else
        {
            if (xCo < 0 || xCo >= row)
            {
                return -1f;
            }

            if (yCo < 0 || yCo >= colum)
            {
                return -1f;
            }

            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
            {
                GameCube script = cubesScriptReflection[xCo, yCo];
                return script.transform.localPosition.y;
            }
            return -1f;
        }
    }



    /// <summary>
    /// True when a cube other than a non-normal targeted cube sits at the cell. The fall walks in
    /// the destroy handlers use this so they stop at cells that are still occupied.
    /// </summary>
    private bool HaveCubeWithTarget(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {
            GameCube script;
            foreach (GameObject cube in allCubes)
            {
                script = cube.GetComponent(typeof(GameCube)) as GameCube;
                if (script.IsNonNormalCubeWithTarget())
                {
                    continue;
                }

                if (script.GetCOX() == xCo && script.GetCOY() == yCo)
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            if (xCo < 0 || xCo >= row)
            {
                return false;
            }

            if (yCo < 0 || yCo >= colum)
            {
                return false;
            }

            if (cubesTypeReflection[xCo, yCo] > 0)
            {
                GameCube script = cubesScriptReflection[xCo, yCo];
                if (script.IsNonNormalCubeWithTarget())
                {
                    return false;
                }

                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// Requests a recheck of whether any switch is still possible, restarting its frame counter at
    /// 0; the destroy handlers below set the same two fields inline.
    /// </summary>
    public void NotifyPendingCheckIfCanSwitch()
    {
        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Removes the ball from allCubes and reports it through NotifyDestroyCubes, then calls
    /// FallOneLevel only at its own cell, with no upward walk.
    /// </summary>
    public void NotifyBallDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        allCubes.Remove(cube);
        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
        FallOneLevel(xCo, yCo);

        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// GameObject overload: removes the cube from allCubes and reports it before the same
    /// conditional upward FallOneLevel walk as the coordinate-only overload, then requests a switch
    /// recheck.
    /// </summary>
    public void NotifyMushroomDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        allCubes.Remove(cube);
        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);

        if (xCo > _currentWindowStartRow &&
            !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
            !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
        {
            _data[xCo, yCo] = 0;
            FallOneLevel(xCo, yCo);
            int distance = 0;
            for (int x = xCo - 1; x >= _currentWindowStartRow; x--)
            {
                if (_data[x, yCo] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(x, yCo) &&
                    !IsCubeFixed(x, yCo) && !HaveCubeWithTarget(x, yCo))
                {
                    distance++;
                    FallOneLevel(x, yCo);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            FallOneLevel(xCo, yCo);
        }


        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Same sequence as the GameObject mushroom overload: clear the cell, drop the cube from
    /// allCubes, report it, walk FallOneLevel upward where the rows above are free, then request a
    /// switch recheck.
    /// </summary>
    public void NotifyBugDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        allCubes.Remove(cube);
        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
        if (xCo > _currentWindowStartRow &&
            !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
            !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
        {
            _data[xCo, yCo] = 0;
            FallOneLevel(xCo, yCo);
            int distance = 0;
            for (int x = xCo - 1; x >= _currentWindowStartRow; x--)
            {
                if (_data[x, yCo] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(x, yCo) &&
                    !IsCubeFixed(x, yCo) && !HaveCubeWithTarget(x, yCo))
                {
                    distance++;
                    FallOneLevel(x, yCo);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            FallOneLevel(xCo, yCo);
        }


        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;

    }

    /// <summary>
    /// Same as NotifyBallDestroyed: clear, remove, report, one FallOneLevel at the cell and a
    /// switch recheck.
    /// </summary>
    public void NotifyEnemyDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        allCubes.Remove(cube);
        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
        FallOneLevel(xCo, yCo);

        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }




    /// <summary>
    /// lastX/lastY pick the cell passed to NotifyMudDestroyed. If either lies outside the bounds
    /// tested here, both fall back to (xCo, yCo).
    /// </summary>
    public void NotifyEggGrowedAt(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        if (lastX < 0 || lastX > row)
        {
            lastX = xCo;
            lastY = yCo;
        }

        if (lastY < 0 || lastY > colum)
        {
            lastX = xCo;
            lastY = yCo;
        }

        NotifyMudDestroyed(lastX, lastY);

    }

    /// <summary>
    /// Runs CheckDestroyTypeWall on the four orthogonal neighbours of (lastX, lastY) with the
    /// trapped cube's type.
    /// </summary>
    public void NotifyTrappedCubeDestroyed(int xCo, int yCo, GameCube cube, int lastX, int lastY)
    {
        CheckDestroyTypeWall(lastX - 1, lastY, cube.GetCubeType());
        CheckDestroyTypeWall(lastX + 1, lastY, cube.GetCubeType());
        CheckDestroyTypeWall(lastX, lastY - 1, cube.GetCubeType());
        CheckDestroyTypeWall(lastX, lastY + 1, cube.GetCubeType());
    }

    /// <summary>
    /// Coordinates outside the tested bounds are ignored. Otherwise _data takes the new type before
    /// NotifyCubeTypeChange is called, and a switch recheck is requested because the board content
    /// changed.
    /// </summary>
    public void NotifyCubeChangeToMushroom(int xCo, int yCo, GameObject cube)
    {
        if (xCo < 0 || xCo > row)
        {
            return;
        }

        if (yCo < 0 || yCo > colum)
        {
            return;
        }

        GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

        _data[xCo, yCo] = cubeScript.GetCubeType();

        NotifyCubeTypeChange(xCo, yCo, cube, cubeScript.GetCubeType());

        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Resolves the cell the same way as NotifyEggGrowedAt. When NotifyMudDestroyed returns false,
    /// the cell's background is set to gold in StageManager and its sprite is marked changed so it
    /// redraws. With checkWall true, the four neighbours get CheckDestroyTypeWall with the new
    /// cube's type.
    /// </summary>
    public void NotifyCubeChangeToPowerCube(int xCo, int yCo, GameCube cube, int lastX, int lastY, bool checkWall = true)
    {
        if (lastX < 0 || lastX > row)
        {
            lastX = xCo;
            lastY = yCo;
        }

        if (lastY < 0 || lastY > colum)
        {
            lastX = xCo;
            lastY = yCo;
        }

        if (NotifyMudDestroyed(lastX, lastY))
        {

        }
        else
        {
            StageManager.GetInstance().SetBackgroundGold(lastX, lastY);
            if (_backgroundBlock[lastX, lastY] != null)
            {
                UISprite sprite = (_backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite))) as UISprite;
                sprite.MarkAsChanged();
            }
        }

        if (checkWall)
        {
            CheckDestroyTypeWall(lastX - 1, lastY, cube.GetCubeType());
            CheckDestroyTypeWall(lastX + 1, lastY, cube.GetCubeType());
            CheckDestroyTypeWall(lastX, lastY - 1, cube.GetCubeType());
            CheckDestroyTypeWall(lastX, lastY + 1, cube.GetCubeType());
        }


        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Lowers the bottom frame border at the cell by one level per call: 4 to 3, 3 to 2 and 2 to 1
    /// update StageManager and swap the sprite name, while 1 to 0 destroys the sprite object. Each
    /// step plays the downgrade effect.
    /// </summary>
    public void NotifyBorderDestroyedBottom(int xCo, int yCo)
    {
        if (xCo < 0 || xCo > row)
        {
            return;
        }

        if (yCo < 0 || yCo > colum)
        {
            return;
        }

        // The per-cell destroy flag is set before the downgrade, so once set, later calls for this
        // cell return immediately.
        if (_backgroundFrameBorderBottomDestroyFlag[xCo, yCo])
        {
            return;
        }

        _backgroundFrameBorderBottomDestroyFlag[xCo, yCo] = true;

        // The level-1 test comes first and the chain is else-if, so exactly one step happens per
        // call and a cell at level 0 is left untouched.
        if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderBottom0(xCo, yCo);


            UISprite sprite = (_backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite))) as UISprite;
            PlayBorderDowngradeEffect(sprite.transform.position);
            UnityEngine.Object.Destroy(sprite.gameObject);
        }
        else if (StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderBottom1(xCo, yCo);

            UISprite sprite = (_backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite))) as UISprite;
            sprite.spriteName = "CubeBlockBorder1-A";
            PlayBorderDowngradeEffect(sprite.transform.position);
        }
        else if (StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderBottom2(xCo, yCo);

            UISprite sprite = (_backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite))) as UISprite;
            sprite.spriteName = "CubeBlockBorder2-A";
            PlayBorderDowngradeEffect(sprite.transform.position);
        }
        else if (StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderBottom3(xCo, yCo);

            UISprite sprite = (_backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite))) as UISprite;
            sprite.spriteName = "CubeBlockBorder3-A";
            PlayBorderDowngradeEffect(sprite.transform.position);
        }

    }

    /// <summary>
    /// Right-border counterpart of NotifyBorderDestroyedBottom, with its own per-cell flag array
    /// and sprite names without the "-A" suffix.
    /// </summary>
    public void NotifyBorderDestroyedRight(int xCo, int yCo)
    {
        if (xCo < 0 || xCo > row)
        {
            return;
        }

        if (yCo < 0 || yCo > colum)
        {
            return;
        }

        if (_backgroundFrameBorderRightDestroyFlag[xCo, yCo])
        {
            return;
        }

        _backgroundFrameBorderRightDestroyFlag[xCo, yCo] = true;

        // Same order as the bottom border: level 1 is removed outright, and higher levels step
        // down one and swap the sprite.
        if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderRight0(xCo, yCo);

            UISprite sprite = (_backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite))) as UISprite;
            PlayBorderDowngradeEffect(sprite.transform.position);
            UnityEngine.Object.Destroy(sprite.gameObject);
        }
        else if (StageManager.GetInstance().BackgroundFrameBorderRight2(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderRight1(xCo, yCo);

            UISprite sprite = (_backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite))) as UISprite;
            sprite.spriteName = "CubeBlockBorder1";
            PlayBorderDowngradeEffect(sprite.transform.position);
        }
        else if (StageManager.GetInstance().BackgroundFrameBorderRight3(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderRight2(xCo, yCo);

            UISprite sprite = (_backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite))) as UISprite;
            sprite.spriteName = "CubeBlockBorder2";
            PlayBorderDowngradeEffect(sprite.transform.position);
        }
        else if (StageManager.GetInstance().BackgroundFrameBorderRight4(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderRight3(xCo, yCo);

            UISprite sprite = (_backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite))) as UISprite;
            sprite.spriteName = "CubeBlockBorder3";
            PlayBorderDowngradeEffect(sprite.transform.position);

        }
    }
}
