/*
 * Runs cell-level board actions for this partial GameEngine class: destroying, converting or
 * covering cubes at grid coordinates, recording type changes into the grid arrays, and spawning
 * the power-piece objects that sweep rows and columns. Cubes are found either by a linear scan of
 * allCubes, comparing each cube's stored position, or by a direct lookup in cubesScriptReflection.
 * Most entry points reject cells outside the visible window of CURRENT_WINDOW_HEIGHT rows starting
 * at _currentWindowStartRow, or outside columns 0..colum-1. The last-position methods share
 * backgroundBlockDestroyFlag, which lets each of them act on a cell at most once until the flag is
 * cleared. The in-flight counters and PowerAnimingFlag gate Start5PowerAnim, and the pending flags
 * at the end drive the win and lose hand-off.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

    /// <summary>
    /// Scans allCubes for the first cube whose previous position (GetPrevX/GetPrevY, not the
    /// current COX/COY) equals the target cell and destroys it as a power hit. A power cube first
    /// triggers a splash at its current coordinates. The break after the first match means at most
    /// one cube is destroyed per call.
    /// </summary>
    public void DestroyCubeByBooster(int xCo, int yCo) {
        // 检查是否在列内 20121018
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
            return;

        // Column range guard; together with the row-window check above, a call for a cell that is
        // not shown returns without scanning.
        if (yCo < 0 || yCo >= colum)
            return;

        var _log = false;
        if (xCo==3)
        {
            if (yCo==1 || yCo == 5)
            {
                _log = false;
            }
        }
        if(_log)
        UnityEngine.Debug.Log("DestroyCubeByPower  enter   [" + xCo + "," + yCo + "]");

        GameCube cubeScript;

        
        foreach (GameObject cubeScript2 in allCubes)
        {
            var mayBeCube = cubeScript2;
            cubeScript = (GameCube)(mayBeCube.GetComponent(typeof(GameCube)));

			// This test depends only on xCo and yCo, not on the cube being looked at, so a wall at
			// the target cell makes every iteration continue and nothing is destroyed there.
			if (StageManager.GetInstance().BackgroundBlockWall (xCo, yCo))
					continue;
					
            // A cell already marked in backgroundBlockDestroyFlag is skipped even when a cube's
            // previous position matches it.
            if (cubeScript.GetPrevX() == xCo &&
                cubeScript.GetPrevY() == yCo
                && !backgroundBlockDestroyFlag[xCo, yCo])
            {

                if (_log)
                    UnityEngine.Debug.Log("Destory cube [" + xCo + "," + yCo + "]");

                if (cubeScript.IsPowerCube())
                {
                    // The splash is placed at the cube's current coordinates, which may differ
                    // from the previous position used for the match.
                    NotifySplashAt(cubeScript.GetCOX(), cubeScript.GetCOY());
                }

                cubeScript.DestroyMeByPower(false);
                // Records the moment of this destruction in destroyingTime.
                destroyingTime = DateTime.Now;
                break;
            }
        }
    }

    public void InvokeBearAttack(int xCo, int yCo) {
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so r is 1 to 4.
        // The four cases pick an ice column sweep at y or y+1, or an ice row sweep at x or x+1.
        // The default label shares case 4's branch.
        var r = UnityEngine.Random.Range(1, 5);
        switch (r) {
            case 1:
                InvokeIceColumPowerAt(xCo, yCo);
                break;
            case 2:
                InvokeIceColumPowerAt(xCo, yCo + 1);
                break;
            case 3:
                InvokeIceRowPowerAt(xCo, yCo);
                break;
            case 4:
            default:
                InvokeIceRowPowerAt(xCo + 1, yCo);
                break;
        }
    }

    /// <summary>
    /// Finds the cube whose last position (GetLastX/GetLastY) is the target cell and calls
    /// ChangeToMushroom on it. The cell is then flagged, so later calls for the same cell return at
    /// the flag check.
    /// </summary>
    public void ChangeCubeToIceWithLastPox(int xCo, int yCo) {
        // 检查是否在列内 20121018
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
            return;

        if (yCo < 0 || yCo >= colum)
            return;

        // Once a cell is flagged by this method or by one of the other last-position methods, it
        // is not touched again.
        if (backgroundBlockDestroyFlag[xCo, yCo])
            return;


        GameCube cubeScript;

        
        foreach (GameObject cubeScript2 in allCubes)
        {
            var mayBeCube = cubeScript2;
            cubeScript = (GameCube)(mayBeCube.GetComponent(typeof(GameCube)));
            if (cubeScript.GetLastX() == xCo &&
                cubeScript.GetLastY() == yCo)
            {
                cubeScript.ChangeToMushroom();
  
                // The flag is set only when a matching cube is found; if no cube has this last
                // position, the cell stays unflagged and a later call can still act on it.
                backgroundBlockDestroyFlag[xCo, yCo] = true;
                return;
            }
        }
    }

    /// <summary>
    /// Same lookup by last position as the method above, but it shows the star particle and
    /// destroys the cube as a power hit before flagging the cell.
    /// </summary>
    public void DestroyCubeWithLastPox(int xCo, int yCo) {
        // 检查是否在列内 20121018
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
            return;

        if (yCo < 0 || yCo >= colum)
            return;

        if (backgroundBlockDestroyFlag[xCo, yCo])
            return;

        GameCube cubeScript;

        
        foreach (GameObject cubeScript2 in allCubes)
        {
            var mayBeCube = cubeScript2;
            cubeScript = (GameCube)(mayBeCube.GetComponent(typeof(GameCube)));
            if (cubeScript.GetLastX() == xCo &&
                cubeScript.GetLastY() == yCo)
            {
                cubeScript.ShowDestroyStarParticle();
                cubeScript.DestroyMeByPower(false);
                backgroundBlockDestroyFlag[xCo, yCo] = true;
                
                return;
            }
        }
    }

    // 返回 ture 则表示 有 power 消失
    public bool DestroyCubeWithLastPosPowerDisappear(int xCo, int yCo) {
        // 检查是否在列内 20121018
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
            return false;

        // Out-of-window and out-of-range cells report false, just as if no power had vanished.
        if (yCo < 0 || yCo >= colum)
            return false;

        if (backgroundBlockDestroyFlag[xCo, yCo])
            return false;

        GameCube cubeScript;

        
        foreach (GameObject cubeScript2 in allCubes)
        {
            var mayBeCube = cubeScript2;
            cubeScript = (GameCube)(mayBeCube.GetComponent(typeof(GameCube)));
            if (cubeScript.GetLastX() == xCo &&
                cubeScript.GetLastY() == yCo)
            {
                cubeScript.ShowDestroyStarParticle();
                cubeScript.DestroyMeByPower(false);
                backgroundBlockDestroyFlag[xCo, yCo] = true;
                
                // The result is read after DestroyMeByPower has been called, so it reflects the
                // cube's state after that call.
                return cubeScript.IsNonRocketPowerObstacle();
            }
        }
        // No cube has this last position, so nothing was destroyed and false is returned.
        return false;
    }

    // 这部分是power摧毁的方块，方块一点计算逻辑都不会参预。
    public void DestroyCubeByPower(int xCo, int yCo) {
        // 检查是否在列内 20121018
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
            return;

        if (yCo < 0 || yCo >= colum)
            return;

        // Direct lookup by cell instead of a scan. It requires a non-negative type entry and a
        // script at the cell, and it skips cubes already reporting IsDestroying, so a cube that is
        // already being destroyed is not hit again.
        if (cubesTypeReflection[xCo, yCo] >= 0 && cubesScriptReflection[xCo, yCo] != null &&
            cubesScriptReflection[xCo, yCo].IsDestroying() == false)
            cubesScriptReflection[xCo, yCo].DestroyMeByPower(false);
    }

    /// <summary>
    /// Like DestroyCubeByPower, but the cube is removed at once with DestroyMeIm, and the engine is
    /// then told through NotifyCubeDestroyed. That call receives the cube's current and last
    /// coordinates and its GameObject, read from the same reflection slot.
    /// </summary>
    public void DestroyCubeIm(int xCo, int yCo) {
        // 检查是否在列内 20121018
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
            return;

        if (yCo < 0 || yCo >= colum)
            return;

        if (cubesTypeReflection[xCo, yCo] >= 0 && cubesScriptReflection[xCo, yCo] != null &&
            cubesScriptReflection[xCo, yCo].IsDestroying() == false) {
            cubesScriptReflection[xCo, yCo].DestroyMeIm();
            NotifyCubeDestroyed(cubesScriptReflection[xCo, yCo].GetCOX(), cubesScriptReflection[xCo, yCo].GetCOY(),
                cubesScriptReflection[xCo, yCo].gameObject, cubesScriptReflection[xCo, yCo].GetLastX(),
                cubesScriptReflection[xCo, yCo].GetLastY(), false);
        }
    }

    /// <summary>
    /// Bounds are checked against the full board (row by colum), not the visible window. It writes
    /// only the type into _data and the object into _cubeData; no change notification or match
    /// check follows.
    /// </summary>
    public void NotifyCubeReinitAtPosition(int xCo, int yCo, int t, GameObject cube) {
        if (xCo < 0 || xCo >= row) {
            return;
        }

        if (yCo < 0 || yCo >= colum) {
            return;
        }
        _data[xCo, yCo] = t;
        _cubeData[xCo, yCo] = cube;
    }

    /// <summary>
    /// Writes the new type and raises the type-change notification, but unlike
    /// NotifyCubeTypeChanged it runs neither CheckDisappear nor the power-tip refresh.
    /// </summary>
    public void NotifyCubeTypeChangedNoCheck(int xCo, int yCo, int t, GameCube cubeScript) {
        if (xCo < 0 || xCo >= row) {
            return;
        }

        if (yCo < 0 || yCo >= colum) {
            return;
        }
        // 这个地方是切换成为powerCube的逻辑，所以不会有cross触发， 所以这里修改最新的数据。
        _data[xCo, yCo] = t;
        NotifyCubeTypeChange(xCo, yCo, cubeScript.gameObject, cubeScript.GetCubeType());
    }

    /// <summary>
    /// Writes the type, announces the change, then runs CheckDisappear on the cell and refreshes
    /// all power tips, in that order, so the check and the tips run after the grid holds the new
    /// type.
    /// </summary>
    public void NotifyCubeTypeChanged(int xCo, int yCo, int t, GameCube cubeScript) {
        if (xCo < 0 || xCo >= row) {
            return;
        }

        if (yCo < 0 || yCo >= colum) {
            return;
        }
        _data[xCo, yCo] = t;
        NotifyCubeTypeChange(xCo, yCo, cubeScript.gameObject, cubeScript.GetCubeType());
        CheckDisappear(xCo, yCo);
        UpdateAllCubesPowerTips();
    }

    /// <summary>
    /// Fires the held cube power at (_cubePowerX, _cubePowerY) according to _cubePower. Level 1
    /// fires a row when _cubePower1Direction is 0 and a column otherwise. Level 2 fires a cross.
    /// Level 3 fires a cross plus a second cross on a diagonal neighbour. Level 4 fires three
    /// crosses along the down-left to up-right diagonal. Any other level fires nothing, but the
    /// indicator is still destroyed. Nothing happens when no indicator object exists.
    /// </summary>
    private void NotifyCubePowerInvoked() {
        if (cubePowerObj != null) {
            switch (_cubePower) {
                case 1:
                    if (_cubePower1Direction == 0) {
                        InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                    } else {
                        InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                    }

                    break;

                case 2:
                    InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                    InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                    break;

                case 3:
                    InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                    InvokeColumPowerAt(_cubePowerX, _cubePowerY);

                    // The neighbour for level 3 steps toward lower indices when they are above 0,
                    // and toward higher ones otherwise. Example: at (0,0) the second cross is at
                    // (1,1); at (2,3) it is at (1,2); at (0,4) it is at (1,3).
                    if (_cubePowerX > 0) {
                        if (_cubePowerY > 0) {
                            InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                            InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                        } else {
                            InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY + 1);
                            InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY + 1);
                        }
                    } else {
                        if (_cubePowerY > 0) {
                            InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY - 1);
                            InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY - 1);
                        } else {
                            InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                            InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                        }
                    }

                    break;

                case 4:

                    // Level 4 fires crosses at (x-1,y-1), (x,y) and (x+1,y+1).
                    InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                    InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY - 1);

                    InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                    InvokeColumPowerAt(_cubePowerX, _cubePowerY);


                    InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                    InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY + 1);

                    break;
            }

            // Consuming the power removes the indicator and nulls the field, so MoveCubePowerTo
            // creates a fresh one next time.
            GameObject.Destroy(cubePowerObj);
            cubePowerObj = null;
            // Picks a new direction, 0 or 1, for the next level-1 power; Random.Range(0, 2) never
            // returns 2.
            _cubePower1Direction = UnityEngine.Random.Range(0, 2);
        }
    }

    /// <summary>
    /// These counters track objects currently in flight. The setters store any value given, and the
    /// matching Have*Flying checks treat only values above zero as in flight.
    /// </summary>
    public int EggFlyingNum {
        get {
            return _eggFlyingNum;
        }

        set {
            _eggFlyingNum = value;
        }
    }

    public int FlyingBeansNum {
        get {
            return _flyingBeansNum;
        }

        set {
            _flyingBeansNum = value;
        }
    }

    public bool HaveBeansFlying() {
        return _flyingBeansNum > 0;
    }

    public int FlyingMudNum {
        get {
            return _flyingMudNum;
        }

        set {
            _flyingMudNum = value;
        }
    }

    public int FlyingHoneyNum {
        get {
            return _flyingHoneyNum;
        }

        set {
            _flyingHoneyNum = value;
        }
    }

    public bool HaveHoneyFlying() {
        return _flyingHoneyNum > 0;
    }

    public bool HaveEggFlying() {
        return _eggFlyingNum > 0;
    }

    public int FlyingPropsNum {
        get {
            return flyingPropsNum;
        }
        set {
            flyingPropsNum = value;
        }
    }

    public bool HavePropsFlying() {
        return flyingPropsNum > 0;
    }

    /// <summary>
    /// _powerGenNum counts power generation in progress; increments and decrements must be paired,
    /// or HavePowerFlying stays true.
    /// </summary>
    public void PowerGenNumIncrease() {
        _powerGenNum ++;
    }

    public void PowerGenNumDecrease() {
        _powerGenNum --;
    }

    /// <summary>
    /// _powerFlyNum counts live power pieces; PowerBirth and PowerDestroy must be paired for the
    /// same reason.
    /// </summary>
    public void PowerBirth() {
        _powerFlyNum ++;
    }

    public void PowerDestroy() {
        _powerFlyNum --;
    }

    public bool HavePowerPieceFlying() {
        return _powerFlyNum > 0;
    }

    public bool HavePowerFlying() {
        // Either counter above zero counts as flying; Start5PowerAnim waits on this.
        return _powerFlyNum > 0 || _powerGenNum > 0;
    }


    /// <summary>
    /// True while Start5PowerAnim runs, from its first line until it finishes.
    /// </summary>
    public bool PowerAnimingFlag {
        get {
            return powerAnimingFlag;
        }

        set {
            powerAnimingFlag = value;
        }
    }

    /// <summary>
    /// Coroutine for the five-power effect. It waits 0.1 s, then polls every 0.2 s until no power
    /// is generating or flying, plays a sound, and sends a super-power piece from (_5PowerX,
    /// _5PowerY) to every eligible cube. It finishes by raising _superPowerFlag with
    /// _superPowerFrameIndex reset to 0 and clearing PowerAnimingFlag.
    /// </summary>
    private IEnumerator Start5PowerAnim() {
        PowerAnimingFlag = true;
        yield return new WaitForSeconds(0.1f);
        // Without this wait, pieces would be aimed while earlier powers are still changing the
        // board.
        while (HavePowerFlying()) {
            yield return new WaitForSeconds(0.2f);
        }

        MusicManager.GetInstance().PlaySE(44, 100, 4);
        foreach (GameObject o in allCubes) {
            var cube = o;
            // The as cast yields null for objects without a GameCube, and those are skipped.
            GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript != null) {
                int _cubeCOX = cubeScript.GetCOX();
                int _cubeCOY = cubeScript.GetCOY();
                // Eligible cubes match _5PowerCubeType under IsTheSameType, are not super bombs,
                // lie inside the visible row window and are not already being destroyed.
                if (IsTheSameType(cubeScript.GetCubeType(), _5PowerCubeType) &&
                    !cubeScript.IsPowerSuperBomb() &&
                    _cubeCOX >= _currentWindowStartRow && _cubeCOX < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT
                    && cubeScript.IsDestroying() == false) {
                    SuperPowerPieceFlyFromTo1(_5PowerX, _5PowerY, _cubeCOX, _cubeCOY, cubeScript);
                }
            }
        }

        _superPowerFlag = true;
        _superPowerFrameIndex = 0;
        PowerAnimingFlag = false;
    }

    /// <summary>
    /// Works only when StageMode is 3. It bumps the gather-sprite bullet counter and spawns a
    /// sprite bullet that flies from the cube to the top-banner fruit slot whose gather type equals
    /// gType.
    /// </summary>
    public void GatherWithTypeSprite(Vector3 cubePos, int gType) {
        if (StageManager.GetInstance().StageMode != 3) {
            return;
        }
        GetInstance().FlyingGatherBulletSpriteNum++;


        GameObject obj = GameObject.Instantiate(gatherGeneralSpriteBulletPrefab) as GameObject;
        // Parented to the parent of _gamePanel rather than to the panel itself, unlike
        // GatherWithType.
        obj.transform.parent = _gamePanel.transform.parent;
        obj.name = "SplashBullet";

        obj.transform.position = cubePos;
        // The world position is set first, then local z is pulled back by 10 so the bullet draws
        // in front of the board.
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);
        obj.transform.localScale = new Vector3(1, 1, 1);
        var scb = obj.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // Slots 1 to 4 are tried in order and the first match wins. If none matches,
        // targetTransform is not set here.
        if (gType == StageManager.GetInstance().GetGatherType(1)) {
            scb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        } else if (gType == StageManager.GetInstance().GetGatherType(2)) {
            scb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        } else if (gType == StageManager.GetInstance().GetGatherType(3)) {
            scb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        } else if (gType == StageManager.GetInstance().GetGatherType(4)) {
            scb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        scb.cubeType = gType;

        // Expects a child named "s" carrying a UISprite. Only gType 18 changes its sprite name;
        // every type gets depth 200.
        UISprite scb2 = obj.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        switch (gType) {
            case 18:
                scb2.spriteName = "CubePaoPaoGather";
                break;
        }
        scb2.depth = 200;
    }

    /// <summary>
    /// Works only when StageMode is 3. It spawns a gather bullet under _gamePanel aimed at the
    /// matching banner slot and plays a sound. Type 663 is sent only when the stage's
    /// IsGather5Power is true.
    /// </summary>
    public void GatherWithType(Vector3 cubePos, int gType) {
        if (StageManager.GetInstance().StageMode != 3)
            return;

        if(gType == 663 ){ // Power CUbe5
            if(StageManager.GetInstance().IsGather5Power() == false){
                return;
            }
        }
        GameObject obj = GameObject.Instantiate(gatherGeneralBulletPrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.name = "SplashBullet";

        obj.transform.position = cubePos;
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);
        obj.transform.localScale = new Vector3(1, 1, 1);
        var scb = obj.GetComponent(typeof(GatherGeneralBulletScript)) as GatherGeneralBulletScript;
        if (gType == StageManager.GetInstance().GetGatherType(1)) {
            // TargetPos takes a copy of the slot's world position at spawn time, whereas the
            // sprite variant keeps the Transform itself.
            scb.TargetPos = GameTopBannerView.GetInstance()._gatherFruit1.transform.position;
        } else if (gType == StageManager.GetInstance().GetGatherType(2)) {
            scb.TargetPos = GameTopBannerView.GetInstance()._gatherFruit2.transform.position;
        } else if (gType == StageManager.GetInstance().GetGatherType(3)) {
            scb.TargetPos = GameTopBannerView.GetInstance()._gatherFruit3.transform.position;
        } else if (gType == StageManager.GetInstance().GetGatherType(4)) {
            scb.TargetPos = GameTopBannerView.GetInstance()._gatherFruit4.transform.position;
        }
        scb.GatherType = gType;
        MusicManager.GetInstance().PlaySE(12, 100, 3);
        
    }

    /// <summary>
    /// Spawns one king power piece on the neighbour cell in direction direct: 1 is x+1, 2 is x-1, 3
    /// is y-1 and 4 is y+1. It spawns only when that neighbour lies inside the stage minus its gap
    /// margins; any other direct value spawns nothing.
    /// </summary>
    public void InvokeKingPowerPieceAt(int xCo, int yCo, int direct) {
        GameObject obj;

        int leftGap = StageManager.GetInstance().GetLeftGap();
        int rightGap = StageManager.GetInstance().GetRightGap();
        int topGap = StageManager.GetInstance().GetTopGap();
        int bottomGap = StageManager.GetInstance().GetBottomGap();
        // These locals hide the row and colum fields and take their values from StageData for this
        // method.
        int row = StageData.GetInstance().GetStageRow();
        int colum = StageData.GetInstance().GetStageColum();

        switch (direct) {
            case 1:
                // Example: with 9 rows and topGap 1, direction 1 needs xCo < 7, so the highest
                // neighbour it can spawn on is row 7.
                if (xCo < row - 1 - topGap) {
                    obj = GameObject.Instantiate(kingCubePowerPiecePrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    obj.transform.localPosition = GetCubePosition(xCo + 1, yCo);
                    obj.transform.localRotation = _gamePanel.transform.localRotation;
                    var obj1 = obj.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                    obj1.SetDirection(direct);
                    obj.name = "powerTag";
                }
                break;
            case 2:
                if (xCo > bottomGap) {
                    obj = GameObject.Instantiate(kingCubePowerPiecePrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    obj.transform.localPosition = GetCubePosition(xCo - 1, yCo);
                    obj.transform.localRotation = _gamePanel.transform.localRotation;
                    var obj1 = obj.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                    obj1.SetDirection(direct);
                    obj.name = "powerTag";
                }
                break;
            case 3:
                if (yCo > leftGap) {
                    obj = GameObject.Instantiate(kingCubePowerPiecePrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    obj.transform.localPosition = GetCubePosition(xCo, yCo - 1);
                    obj.transform.localRotation = _gamePanel.transform.localRotation;
                    var obj1 = obj.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                    obj1.SetDirection(direct);
                    obj.name = "powerTag";
                }
                break;
            case 4:
                if (yCo < colum - 1 - rightGap) {
                    obj = GameObject.Instantiate(kingCubePowerPiecePrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    obj.transform.localPosition = GetCubePosition(xCo, yCo + 1);
                    obj.transform.localRotation = _gamePanel.transform.localRotation;
                    var obj1 = obj.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                    obj1.SetDirection(direct);
                    obj.name = "powerTag";
                }
                break;
        }
    }

    /// <summary>
    /// Spawns two ice pieces for a row sweep: direction 3 starts at (x,y), and direction 4 starts
    /// at the next column (x,y+1), turned 180 degrees.
    /// </summary>
    private void InvokeIceRowPowerAt(int xCo, int yCo) {
        GameObject obj = GameObject.Instantiate(cubeIcePowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        obj.transform.localPosition = GetCubePosition(xCo, yCo);
        CubeIcePowerPieceScript s = obj.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        s.SetDirection(3);
        obj.name = "powerTag";

        // 反方向

        obj = GameObject.Instantiate(cubeIcePowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        obj.transform.localPosition = GetCubePosition(xCo, yCo + 1);
        obj.transform.Rotate(new Vector3(0, 0, 1), 180);
        s = obj.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        s.SetDirection(4);
        obj.name = "powerTag";
    }

    /// <summary>
    /// Column counterpart: direction 1 starts at (x+1,y) turned 90 degrees, and direction 2 starts
    /// at (x,y) turned 270 degrees.
    /// </summary>
    private void InvokeIceColumPowerAt(int xCo, int yCo) {
        GameObject obj = GameObject.Instantiate(cubeIcePowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        obj.transform.localPosition = GetCubePosition(xCo + 1, yCo);
        obj.transform.Rotate(new Vector3(0, 0, 1), 90);
        CubeIcePowerPieceScript s = obj.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        s.SetDirection(1);
        obj.name = "powerTag";

        // 反方向

        obj = GameObject.Instantiate(cubeIcePowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        obj.transform.localPosition = GetCubePosition(xCo, yCo);
        obj.transform.Rotate(new Vector3(0, 0, 1), 270);
        s = obj.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        s.SetDirection(2);
        obj.name = "powerTag";
    }

    /// <summary>
    /// Spawns two ordinary power pieces on the same cell, direction 3 and direction 4 turned 180
    /// degrees. Both get DestroyFlag when Splashing is true at spawn time.
    /// </summary>
    private void InvokeRowPowerAt(int xCo, int yCo) {
        GameObject obj = GameObject.Instantiate(cubePowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        obj.transform.localPosition = GetCubePosition(xCo, yCo);
        CubePowerPieceScript s = obj.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        s.SetDirection(3);
        if (Splashing) {
            s.DestroyFlag = true;
        }
        obj.name = "powerTag";

        // 反方向

        obj = GameObject.Instantiate(cubePowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        obj.transform.localPosition = GetCubePosition(xCo, yCo);
        obj.transform.Rotate(new Vector3(0, 0, 1), 180);
        s = obj.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        s.SetDirection(4);
        if (Splashing) {
            s.DestroyFlag = true;
        }
        obj.name = "powerTag";
    }

    /// <summary>
    /// Column counterpart of InvokeRowPowerAt: direction 1 turned 90 degrees and direction 2 turned
    /// 270 degrees, both on the same cell, with the same Splashing rule.
    /// </summary>
    private void InvokeColumPowerAt(int xCo, int yCo) {
        GameObject obj = GameObject.Instantiate(cubePowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        obj.transform.localPosition = GetCubePosition(xCo, yCo);
        obj.transform.Rotate(new Vector3(0, 0, 1), 90);
        CubePowerPieceScript s = obj.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        s.SetDirection(1);
        obj.name = "powerTag";
        if (Splashing) {
            s.DestroyFlag = true;
        }

        // 反方向

        obj = GameObject.Instantiate(cubePowerPiecePrefab) as GameObject;
        obj.transform.parent = _gamePanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        obj.transform.localPosition = GetCubePosition(xCo, yCo);
        obj.transform.Rotate(new Vector3(0, 0, 1), 270);
        s = obj.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        s.SetDirection(2);

        obj.name = "powerTag";
        if (Splashing) {
            s.DestroyFlag = true;
        }
    }

    /// <summary>
    /// Shows the held-power indicator at a cell and records the level and position that
    /// NotifyCubePowerInvoked later fires.
    /// </summary>
    private void MoveCubePowerTo(int xCo, int yCo, int power) {
        if (cubePowerObj == null) {
            cubePowerObj = GameObject.Instantiate(cubePowerPrefab) as GameObject;

            // The 90-degree turn for a level-1 column power is applied only when the object is
            // created; moving an existing indicator keeps its rotation.
            if (power == 1) {
                if (_cubePower1Direction != 0) {
                    cubePowerObj.transform.Rotate(new Vector3(0, 0, 1), 90);
                }
            }
            cubePowerObj.transform.parent = _gamePanel.transform;
            UISprite mode1 = cubePowerObj.GetComponent(typeof(UISprite)) as UISprite;
            mode1.MakePixelPerfect();

        }

        UISprite mode = cubePowerObj.GetComponent(typeof(UISprite)) as UISprite;
        // The sprite index is the level minus one, so power 1 shows "power0" and power 4 shows
        // "power3".
        mode.spriteName = "power" + (power - 1).ToString();

        cubePowerObj.transform.localPosition = GetCubePosition(xCo, yCo);

        _cubePower = power;
        _cubePowerX = xCo;
        _cubePowerY = yCo;
    }

    private void NotifyCubeSelected(int xCo, int yCo) {
    }

    private void NotifyCubeDeselected(int xCo, int yCo) {
    }

    // 不受影响的方块
    public void CoverCubesEx(int[] ppos) {
        // ppos holds flat x,y pairs. The bound Length-1 drops a trailing odd element: with length
        // 5, the pairs (0,1) and (2,3) are read and index 4 is ignored. Listed cubes get CoveredEx
        // set; empty cells are only logged.
        for (int i = 0; i < ppos.Length - 1; i += 2) {
            if (_cubeData[ppos[i], ppos[i + 1]] == null) {
                UnityEngine.Debug.Log("CoverCubesExceptPos  [" + ppos[i] + ",]" + ppos[i + 1] + " NULL");
            } else {
                GameObject cube = (GameObject)(_cubeData[ppos[i], ppos[i + 1]]);
                GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

                if (cubeScript == null) {
                    continue;
                }
                cubeScript.CoveredEx = true;

                continue;
            }
        }
    }

    /// <summary>
    /// Covers every cube first, then uncovers the listed cells; swapping the two passes would leave
    /// everything covered.
    /// </summary>
    public void CoverCubesExceptPos(int[] ppos) {
        GameCube cubeScript;

        
        foreach (GameObject cube2 in allCubes)
        {
            var cube = cube2;
            cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

            if (cubeScript == null) {
                continue;
            }

            cubeScript.Covered = true;
        }

        for (int i = 0; i < ppos.Length - 1; i += 2) {
            if (_cubeData[ppos[i], ppos[i + 1]] == null) {
                UnityEngine.Debug.Log("CoverCubesExceptPos  [" + ppos[i] + ",]" + ppos[i + 1] + " NULL");
            } else {
                GameObject cube = (GameObject)(_cubeData[ppos[i], ppos[i + 1]]);
                cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

                if (cubeScript == null) {
                    continue;
                }

                cubeScript.Covered = false;

                continue;
            }
        }
    }

    /// <summary>
    /// Covers every cube whose type differs from t. Cubes of type t are left as they are, not
    /// uncovered.
    /// </summary>
    public void CoverCubesExceptType(int t) {
        GameCube cubeScript;

        
        foreach (GameObject cube2 in allCubes)
        {
            var cube = cube2;
            cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

            if (cubeScript.GetCubeType() == t) {
                continue;
            } else {
                cubeScript.Covered = true;
                continue;
            }
        }
    }

    public void UnCoverAllCubes() {
        GameCube cubeScript;

        
        foreach (GameObject cube2 in allCubes)
        {
            var cube = cube2;
            cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
            cubeScript.Covered = false;
        }
    }

    public void CoverAllCubes() {
        GameCube cubeScript;

        
        foreach (GameObject cube2 in allCubes)
        {
            var cube = cube2;
            cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
            cubeScript.Covered = true;
        }
    }

    /// <summary>
    /// Clears Covered on each cube whose current position is (xCo, yCo).
    /// </summary>
    public void CoverCube(int xCo, int yCo) {
        GameCube cubeScript;

        
        foreach (GameObject cube2 in allCubes)
        {
            var cube = cube2;
            cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.GetCOX() == xCo && cubeScript.GetCOY() == yCo) {
                cubeScript.Covered = false;
            }
        }
    }

    /// <summary>
    /// Sets Covered on each cube whose current position is (xCo, yCo).
    /// </summary>
    public void UnCoverCube(int xCo, int yCo) {
        GameCube cubeScript;

        
        foreach (GameObject cube2 in allCubes)
        {
            var cube = cube2;
            cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.GetCOX() == xCo && cubeScript.GetCOY() == yCo) {
                cubeScript.Covered = true;
            }
        }
    }

    /// <summary>
    /// Returns the shared engine instance held in _instance.
    /// </summary>
    public static GameEngine GetInstance() {
        return _instance;
    }

    public bool GameTimePlaying() {
        return _gamePlaying;
    }

    /// <summary>
    /// Requests a training check and restarts its frame counter at 0.
    /// </summary>
    public void CheckTrainingPending() {
        _checkTraningPending = true;
        _checkTraningPendingFrameIndex = 0;
    }

    public bool GamePendingEnd() {
        return (_pendingGameLose || _pendingGameVictory);
    }

    /// <summary>
    /// Marks a pending loss and stops play, but only when no result is pending, no cubes are
    /// moving, the lose animation is not running and no gather bullets are flying. A refused call
    /// is not queued, so callers must call again later.
    /// </summary>
    public void GameLosePending() {
        if (_pendingGameLose || _pendingGameVictory) {
            return;
        }
        if (HaveMovingCubes()) {
            return;
        }

        if(_loseAnimingFlag)
            return;
        
        if(HaveGatherBulletFlying()){
            return;
        }
        // The frame counter restarts so the pending-end countdown begins from this call.
        _pendingFrameCount = 0;
        _pendingGameLose = true;
        _gamePlaying = false;
    }

    public void GameVictoryPending() {
        // A pending loss is cancelled first, so victory overrides it.
        if (_pendingGameLose) {
            _pendingGameLose = false;
        }

        if (_pendingGameLose || _pendingGameVictory) {
            return;
        }
        if(victoryAnimingFlag){
            return;
        }
        MessageWindow.GetInstance().CloseOutMovesWindow();
        // The coroutine is started by its name as a string, so that name must match the coroutine
        // method exactly.
        StartCoroutine("GameVictoryAnim1Co");
    }
}
