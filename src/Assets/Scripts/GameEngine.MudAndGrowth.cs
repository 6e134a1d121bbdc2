/*
 * Handles what happens on the board when a cube is cleared, and how special cubes spread effects
 * to other cells. NotifyCubeDestroyed handles a cleared cube: it removes one mud or frame-sand
 * layer under it through NotifyMudDestroyed, or else marks the cell as gold. It then scores the
 * cube, calls FallOneLevel and checks the neighbouring walls. The output helpers raise OutputNum
 * on the cube that last stood at a cell, searching either allCubes or the reflection grids
 * depending on _userCubesReflection. The remaining methods spawn bullet objects that start at a
 * source cell and are aimed at cells chosen by the GetARandom helpers or at the matching gather
 * slot in the top banner.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

    /**
     * 通知泥浆类方块移除
     */
    public bool NotifyMudDestroyed(int xCo, int yCo)
    {
        // Removes one layer from the cell at (xCo, yCo) and returns true when a layer was removed.
        // Borders are notified first, on this cell and on the neighbours at (xCo, yCo - 1) and
        // (xCo + 1, yCo), even when the cell holds no mud or sand and false is returned.
        NotifyBorderDestroyedRight(xCo, yCo);
        NotifyBorderDestroyedBottom(xCo, yCo);
        NotifyBorderDestroyedRight(xCo, yCo - 1);
        NotifyBorderDestroyedBottom(xCo + 1, yCo);

        // Each branch returns, so one call removes at most one layer. The checks run in the order
        // Mud1, Mud2, Mud3, Mud4, then frame sand level 2 and level 1. Mud is checked before sand,
        // so a cell reporting both loses a mud layer first.
        if (StageManager.GetInstance().BackgroundMud1(xCo, yCo))
        {
            UISprite currentSprite =
                _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            currentSprite.spriteName = "CubeMud1";
            currentSprite.alpha = 0;
            currentSprite.MarkAsChanged();
            
            //泥地方块破裂增加金币
            GetInstance().GatherWithTypeSprite(currentSprite.transform.position, 18);
            
            // The stage data is set to blank before the object is destroyed, so BackgroundMud
            // checks on this cell return false from here on.
            StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);

            GameObject.Destroy(currentSprite.gameObject);
            
            return true;
        }
        if (StageManager.GetInstance().BackgroundMud2(xCo, yCo))
        {
            // Mud2 steps down to Mud1: the stage data is updated first, then the same sprite
            // object is re-skinned to CubeMud1 and kept fully visible.
            StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
            UISprite currentSprite =
                _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            currentSprite.spriteName = "CubeMud1";
            currentSprite.alpha = 1;
            currentSprite.MarkAsChanged();
            currentSprite.transform.localPosition = new Vector3(currentSprite.transform.localPosition.x,
                currentSprite.transform.localPosition.y, currentSprite.transform.localPosition.z);
            // Depth is set to GAME_CLEAR_FRAME_COUNTS, the same constant ChangeBlockToMud gives
            // newly created mud, so re-skinned blocks share one draw order.
            currentSprite.depth = GAME_CLEAR_FRAME_COUNTS;
            PlayMudowngradeEffect(currentSprite.transform.position);
            return true;
        }
        if (StageManager.GetInstance().BackgroundMud3(xCo, yCo))
        {
            // Mud3 steps to Mud2, and Mud4 below steps to Mud3, each with the matching sprite
            // name. For example, a Mud4 cell needs four calls to become blank: 4 to 3 to 2 to 1 to
            // blank.
            StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);
            UISprite currentSprite =
                _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            currentSprite.spriteName = "CubeMud2";
            currentSprite.alpha = 1;
            currentSprite.MarkAsChanged();
            currentSprite.transform.localPosition = new Vector3(currentSprite.transform.localPosition.x,
                currentSprite.transform.localPosition.y, currentSprite.transform.localPosition.z);
            currentSprite.depth = GAME_CLEAR_FRAME_COUNTS;
            PlayMudowngradeEffect(currentSprite.transform.position);
            return true;
        }
        if (StageManager.GetInstance().BackgroundMud4(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundMud3(xCo, yCo);
            UISprite currentSprite =
                _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            currentSprite.spriteName = "CubeMud3";
            currentSprite.alpha = 1;
            currentSprite.MarkAsChanged();
            currentSprite.transform.localPosition = new Vector3(currentSprite.transform.localPosition.x,
                currentSprite.transform.localPosition.y, currentSprite.transform.localPosition.z);
            currentSprite.depth = GAME_CLEAR_FRAME_COUNTS;
            PlayMudowngradeEffect(currentSprite.transform.position);
            return true;
        }
        if (StageManager.GetInstance().BackgroundFrameSand2(xCo, yCo))
        {
            // Frame sand lives in its own grid, _backgroundFrameSand, separate from the mud blocks
            // in _backgroundBlock.
            StageManager.GetInstance().SetBackgroundFrameSand1(xCo, yCo);
            UISprite currentSprite =
                _backgroundFrameSand[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            currentSprite.spriteName = "CubeSand1";
            currentSprite.alpha = 1;
            currentSprite.MarkAsChanged();
            PlaySandDowngradeEffect(currentSprite.transform.position);
            return true;
        }
        if (StageManager.GetInstance().BackgroundFrameSand1(xCo, yCo))
        {
            // Last sand level: the frame object is destroyed, its slot is set to null, and the
            // banner's target display is refreshed through UpdateTargetObj.
            StageManager.GetInstance().SetBackgroundFrameSand0(xCo, yCo);
            UISprite currentSprite =
                _backgroundFrameSand[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            // The effect position is read from the sprite before Destroy is called on its object.
            PlaySandDowngradeEffect(currentSprite.transform.position);
            Destroy(_backgroundFrameSand[xCo, yCo]);
            _backgroundFrameSand[xCo, yCo] = null;
            GameTopBannerView.GetInstance().UpdateTargetObj();
            return true;
        }
        // Neither mud nor frame sand was present on the cell.
        return false;
    }

    /// <summary>
    /// Handles a cube cleared at (xCo, yCo). lastX and lastY name the cell whose background and
    /// neighbouring walls are affected; passing checkWall as false skips the wall checks.
    /// </summary>
    public void NotifyCubeDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY, bool checkWall = true)
    {
        // The data grid entry for the cube's own cell is zeroed first, before any of the calls
        // below run.
        _data[xCo, yCo] = 0;
        GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;

        // An out-of-range last cell falls back to the cube's own cell; row bounds the first index
        // and colum the second. For example, lastX = -1 or lastY = colum makes both values become
        // (xCo, yCo).
        if (lastX < 0 || lastX >= row)
        {
            lastX = xCo;
            lastY = yCo;
        }
        if (lastY < 0 || lastY >= colum)
        {
            lastX = xCo;
            lastY = yCo;
        }
       

        // There are three outcomes for the background at (lastX, lastY). Cubes that cannot destroy
        // mud leave it untouched. Otherwise one mud or sand layer is removed if present. Only when
        // neither layer is present is the cell set to gold.
        if (gameCube.IsNonCanDestroyMudCube())
        {

        }
        else if(NotifyMudDestroyed(lastX, lastY))
        {

        }
        else
        {
            // The stage is marked gold even when no block object exists; the sprite is only
            // refreshed when one does.
            StageManager.GetInstance().SetBackgroundGold(lastX, lastY);

            if (_backgroundBlock[lastX, lastY] != null)
            {
                UISprite currentSprite =
                    _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
                
                currentSprite.MarkAsChanged();
            }
        }

  

        // The cube is removed from allCubes before the score is added and NotifyDestroyCubes runs,
        // so scans of allCubes after this point skip it.
        allCubes.Remove(cube);
        GameView.GetInstance().Score += gameCube.FruitScore;

        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);

        // FallOneLevel uses the cube's own cell, not lastX and lastY.
        FallOneLevel(xCo, yCo);

        if (checkWall)
        {
            //前后左右各检查一遍对全一致性
            CheckDestroyTypeWall(lastX - 1, lastY, gameCube.GetCubeType());
            // Each of the four neighbours of the last cell is checked with the cleared cube's
            // type. Neighbours off the board, such as lastX - 1 = -1, are passed on unchanged.
            CheckDestroyTypeWall(lastX + 1, lastY, gameCube.GetCubeType());
            CheckDestroyTypeWall(lastX, lastY - 1, gameCube.GetCubeType());
            CheckDestroyTypeWall(lastX, lastY + 1, gameCube.GetCubeType());
        }

        // Every destruction raises the pending can-switch check and resets its frame counter to 0.
        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Spawns one star effect under _powerPanel at the cube's local x and y; a null cube spawns
    /// nothing.
    /// </summary>
    public void ShowOutputNumIncreaseEffect(GameCube cubeScript)
    {
        if (cubeScript == null)
        {
            return;
        }
        GameObject effectObject = GameObject.Instantiate(outputStarPrefab) as GameObject;
        effectObject.transform.parent = _powerPanel.transform;
        effectObject.transform.localScale = new Vector3(1, 1, 1);
        // z is lowered by 30 from the cube's value so the star sits ahead of it along z. Scale is
        // reset to 1 after reparenting.
        effectObject.transform.localPosition =
            new Vector3(cubeScript.transform.localPosition.x, cubeScript.transform.localPosition.y, cubeScript.transform.localPosition.z - 30);
    }

    /// <summary>
    /// Adds output to the cube whose previous cell is (xCo, yCo), at most once per cell while
    /// backgroundBlockDestroyFlag[xCo, yCo] is false. The two branches do the same work over
    /// different data: allCubes objects in one, the reflection grids in the other.
    /// </summary>
    public void IncreaseFruitsOutputWithTargetByTarget(int xCo, int yCo)
    {
        GameCube cubesScript = null;
        if (_userCubesReflection == false)
        {
            // The first cube whose previous coordinates match is used. Once the flag for the cell
            // is true, no cube passes the test and the loop ends without changes.
            foreach (GameObject cube in allCubes)
            {

                // Null entries in allCubes are skipped.
                if (cube == null)
                {
                    continue;
                }

                cubesScript = cube.GetComponent(typeof(GameCube)) as GameCube;

                if (cubesScript.GetPrevX() == xCo && cubesScript.GetPrevY() == yCo && 
                    backgroundBlockDestroyFlag[xCo, yCo] == false)
                {
                    // The cube kinds listed here and in the block below return without raising
                    // OutputNum, without setting the flag and without showing the star.
                    if (cubesScript.IsMushroomCube())
                    {
                        return;
                    }

                    if (cubesScript.IsCloudWallCube())
                    {
                        return;
                    }


                    if (cubesScript.IsEnemyCube())
                    {
                        return;
                    }

                    if (cubesScript.IsPiggyCube())
                    {
                        return;
                    }
                    if (cubesScript.IsEggyCube())
                    {
                        return;
                    }
                    if (cubesScript.IsUFOCube())
                    {
                        return;
                    }
                    if (cubesScript.IsBallCube())
                    {
                        return;
                    }
                    //不能输出的方块
                    if (cubesScript.IsFlowerCube()
                        || cubesScript.IsWasherCube()
                        || cubesScript.IsEggyPotCube()
                        || cubesScript.IsBowlingCubeAll()
                        || cubesScript.IsPanCubeAll()
                        || cubesScript.IsBearCubeAll()
                        || cubesScript.IsBallCube()
                        || cubesScript.IsBallSpotCube()
                        || cubesScript.IsSoapCube()
                        )
                    {
                        return;
                    }

                    // A trapped cube also gains 3 TrappedCredit for each accepted call.
                    if (cubesScript.Trapped)
                    {
                        cubesScript.TrappedCredit += 3;
                    }

                    // OutputNum rises by 1, or by 2 when _output2Flag is set; for example, it goes
                    // from 0 to 2 with the flag on.
                    cubesScript.OutputNum++;
                    if (_output2Flag)
                    {
                        cubesScript.OutputNum++;
                    }
                    // While this flag stays true, this method makes no further increase for this
                    // cell.
                    backgroundBlockDestroyFlag[xCo, yCo] = true;

                    ShowOutputNumIncreaseEffect(cubesScript);
                    return;
                }
            }
        }
        else if (_userCubesReflection == true) {
            // The reflection path bounds-checks the cell first, because it indexes the grids
            // directly with yCo.
            if (xCo < 0 || xCo >= row)
            { 
                return;
            }
            if (yCo < 0 || yCo >= colum) { 
                return;
            }
            // Only the grid line at yCo is scanned, across every row index i. A match is therefore
            // found only for a cube whose current second index equals its previous one. The checks
            // that follow mirror the allCubes branch.
            for (int i = 0; i < row; i++) {
                // A cell counts as occupied when its type entry is positive and it has a script.
                if (cubesTypeReflection[i, yCo] > 0 && cubesScriptReflection[i, yCo] !=null ) {
                    cubesScript = cubesScriptReflection[i, yCo];
                    if (cubesScript.GetPrevX() == xCo && cubesScript.GetPrevY() == yCo &&
                        backgroundBlockDestroyFlag[xCo, yCo] == false)
                    {
                        if (cubesScript.IsMushroomCube())
                        {
                            return;
                        }

                        if (cubesScript.IsCloudWallCube())
                        {
                            return;
                        }


                        if (cubesScript.IsEnemyCube())
                        {
                            return;
                        }

                        if (cubesScript.IsPiggyCube())
                        {
                            return;
                        }
                        if (cubesScript.IsEggyCube())
                        {
                            return;
                        }
                        if (cubesScript.IsUFOCube())
                        {
                            return;
                        }
                        if (cubesScript.IsBallCube())
                        {
                            return;
                        }
                        //不能输出的方块
                        if (cubesScript.IsFlowerCube()
                            || cubesScript.IsWasherCube()
                            || cubesScript.IsEggyPotCube()
                            || cubesScript.IsBowlingCubeAll()
                            || cubesScript.IsPanCubeAll()
                            || cubesScript.IsBearCubeAll()
                            || cubesScript.IsBallCube()
                            || cubesScript.IsBallSpotCube()
                            || cubesScript.IsSoapCube()
                            )
                        {
                            return;
                        }

                        if (cubesScript.Trapped)
                        {
                            cubesScript.TrappedCredit += 3;
                        }

                        cubesScript.OutputNum++;
                        if (_output2Flag)
                        {
                            cubesScript.OutputNum++;
                        }
                        backgroundBlockDestroyFlag[xCo, yCo] = true;

                        ShowOutputNumIncreaseEffect(cubesScript);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same search as the method above but applies no conditions: no excluded kinds, no
    /// trap credit, no per-cell flag and no star effect. Each call that finds a matching cube adds
    /// again.
    /// </summary>
    public void IncreaseFruitsOutputWithTarget(int xCo, int yCo)
    {
        GameCube cubesScript = null;
        if (_userCubesReflection == false)
        {
            foreach (GameObject cube in allCubes)
            {
                cubesScript = cube.GetComponent(typeof(GameCube)) as GameCube;

                if (cubesScript.GetPrevX() == xCo && cubesScript.GetPrevY() == yCo)
                {
                    cubesScript.OutputNum++;
                    if (_output2Flag)
                    {
                        cubesScript.OutputNum++;
                    }
                    return;
                }
            }
        }
        else if (_userCubesReflection == true)
        {
            if (xCo < 0 || xCo >= row)
            {
                return;
            }
            if (yCo < 0 || yCo >= colum)
            {
                return;
            }
            // Uses the same single-line scan at yCo as the ByTarget variant.
            for (int i = 0; i < row; i++)
            {
                if (cubesTypeReflection[i, yCo] > 0 && cubesScriptReflection[i, yCo] != null)
                {
                    cubesScript = cubesScriptReflection[i, yCo];
                    if (cubesScript.GetPrevX() == xCo && cubesScript.GetPrevY() == yCo)
                    {
                        cubesScript.OutputNum++;
                        if (_output2Flag)
                        {
                            cubesScript.OutputNum++;
                        }
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns a background cell with no block object into mud of a random level from 1 to 3; a cell
    /// that already has a block object is left as it is.
    /// </summary>
    public void ChangeBlockToMud(int xCo, int yCo)
    {
        if (_backgroundBlock[xCo, yCo] != null)
        {
            return;
        }
        var block = Instantiate(cubeBackgroundPrefab) as GameObject;
        _backgroundBlock[xCo, yCo] = block;
        block.transform.parent = _backgroundPanel.transform;
        // Grid index yCo maps to local x and xCo maps to local y; for example, with 80-unit tiles,
        // cell (2, 3) lands at (240, 160).
        block.transform.localScale = new Vector3(tileWidth, tileHeight, 1.0f);
        block.transform.localPosition =
            new Vector3(yCo * tileWidth, xCo * tileHeight, 1.0f);
        var sp = block.GetComponent(typeof(UISprite)) as UISprite;
        // The integer overload of Random.Range excludes its upper bound, so it yields 1, 2 or 3
        // with equal chance. The stage data and the sprite name are always set to the same level.
        switch (UnityEngine.Random.Range(1, 4))
        {
            case 1:
                sp.spriteName = "CubeMud1";
                StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
                break;
            case 2:
                sp.spriteName = "CubeMud2";
                StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);
                break;
            case 3:
                sp.spriteName = "CubeMud3";
                StageManager.GetInstance().SetBackgroundMud3(xCo, yCo);
                break;
            default:
                sp.spriteName = "CubeMud1";
                StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
                break;
        }
        // Uses the same depth constant that NotifyMudDestroyed gives re-skinned mud blocks.
        sp.depth = GAME_CLEAR_FRAME_COUNTS;
    }


    /// <summary>
    /// Launches up to three mud bullets from (xCo, yCo), one for each random pick from
    /// GetARandomBlockForMud. A pick that returns null is skipped, so fewer than three bullets may
    /// be spawned.
    /// </summary>
    public void BirthMudRandom(int xCo, int yCo)
    {
        GameObject bullet;
        MudBulletScript bulletScript;
        int xFruitCo, yFruitCo;

        for (int i = 0; i < 3; i++)
        {

            // The target cell comes back through the out parameters and is used only when a block
            // object is returned.
            GameObject targetCube = GetARandomBlockForMud(out xFruitCo, out yFruitCo);
            if (targetCube == null)
            {
                continue;
            }

            bullet = GameObject.Instantiate(mudBulletPrefab) as GameObject;
            bullet.transform.parent = _gamePanel.transform;
            // Each bullet starts at the source cube's position with z lowered by 10. The bullet
            // script is given type 6, the target object and the target cell.
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bulletScript = bullet.GetComponent(typeof(MudBulletScript)) as MudBulletScript;
            bulletScript.SetBulletType(6);
            bulletScript.SetTargetCube(targetCube);
            bulletScript.SetTargetCo(xFruitCo, yFruitCo);
        }
    }


    /// <summary>
    /// Fires a mud bullet at each cell of the 3x3 block around (xCo, yCo), the centre included, so
    /// at most nine bullets are spawned.
    /// </summary>
    public void BirthMudAround(int xCo, int yCo)
    {
        GameObject bullet;
        MudBulletScript bulletScript;

        for (int i = xCo - 1; i <= xCo + 1; i++)
        {
            for (int j = yCo - 1; j <= yCo + 1; j++)
            {
                // The checks below skip cells off the board, cells already holding mud of any
                // level, single walls, empty cells, cubes flagged by IsNonMudTargetCube and cells
                // without a background block object.
                if (i < 0 || i >= row || j < 0 || j >= colum)
                {
                    continue;
                }
                if (StageManager.GetInstance().BackgroundMudAll(i, j) 
                    || StageManager.GetInstance().BackgroundWallSingle(i, j))
                {
                    continue;
                }
                if (_cubeData[i, j] == null)
                {
                    continue;
                }

                GameCube gameCube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonMudTargetCube())
                {
                    continue;
                }

                if (_backgroundBlockObjs[i, j] == null)
                {
                    continue;
                }

                bullet = GameObject.Instantiate(mudBulletPrefab) as GameObject;
                bullet.transform.parent = _gamePanel.transform;
                bullet.transform.localPosition = GetCubePosition(xCo, yCo);
                bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                    bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
                bulletScript = bullet.GetComponent(typeof(MudBulletScript)) as MudBulletScript;
                bulletScript.SetBulletType(6);
                // Unlike BirthMudRandom, the target here is the background block object at (i, j).
                bulletScript.SetTargetCube(_backgroundBlockObjs[i, j]);
                bulletScript.SetTargetCo(i, j);
            }
        }
    }


    /// <summary>
    /// Makes four picks from GetARandomFruitForBeans and sends a pumpkin bullet of type 6 to each
    /// picked cell that holds a cube script; empty picks are skipped.
    /// </summary>
    public void GrowPumpkingRandom(int xCo, int yCo)
    {
        GameObject bullet;
        PumpkinBulletScript bulletScript;
        int xFruitCo = 0, yFruitCo = 0;

        for (int i = 0; i < 4; i++)
        {
            // The picked coordinates index cubesScriptReflection directly.
            GetARandomFruitForBeans(out xFruitCo, out yFruitCo);


            if (cubesScriptReflection[xFruitCo, yFruitCo] == null)
            {
                continue;
            }

            bullet = GameObject.Instantiate(pumpkinBulletPrefab) as GameObject;
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bulletScript =
                bullet.GetComponent(typeof(PumpkinBulletScript)) as PumpkinBulletScript;
            bulletScript.SetBulletType(6);
            bulletScript.SetTargetCube(cubesScriptReflection[xFruitCo, yFruitCo]);
            // Each launched bullet adds one to FlyingBeansNum on the singleton; skipped picks add
            // nothing.
            GameEngine.GetInstance().FlyingBeansNum++;
        }
    }
    /// <summary>
    /// Single-shot version of GrowPumpkingRandom: the loop runs once, so an empty pick launches
    /// nothing.
    /// </summary>
    public void GrowOnePumpkingRandom(int xCo, int yCo)
    {
        GameObject bullet;
        PumpkinBulletScript bulletScript;
        int xFruitCo = 0, yFruitCo = 0;

        for (int i = 0; i < 1; i++)
        {
            GetARandomFruitForBeans(out xFruitCo, out yFruitCo);


            if (cubesScriptReflection[xFruitCo, yFruitCo] == null)
            {
                continue;
            }

            bullet = GameObject.Instantiate(pumpkinBulletPrefab) as GameObject;
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bulletScript =
                bullet.GetComponent(typeof(PumpkinBulletScript)) as PumpkinBulletScript;
            bulletScript.SetBulletType(6);
            bulletScript.SetTargetCube(cubesScriptReflection[xFruitCo, yFruitCo]);
            GameEngine.GetInstance().FlyingBeansNum++;
        }
    }

    /// <summary>
    /// Sends at most one piggy bullet and reports whether it was sent. Returns false when the
    /// picked cell has no cube script or that cube is already a piggy target.
    /// </summary>
    public bool BirthPiggyRandom(int xCo, int yCo)
    {
        GameObject bullet;
        PiggyBulletScript bulletScript;
        int xFruitCo = 0, yFruitCo = 0;


        // Only one pick is made; a rejected pick is not retried.
        GetARandomFruitForPiggy(out xFruitCo, out yFruitCo);

        //在这里还需要对是否为水果进行一次判定
        if (cubesScriptReflection[xFruitCo, yFruitCo] == null
            || cubesScriptReflection[xFruitCo, yFruitCo].PiggyTarget)
        {
            return false;
        }

        bullet = GameObject.Instantiate(piggyBulletPrefab) as GameObject;
        bullet.transform.parent = _gamePanel.transform;
        bullet.transform.localPosition = GetCubePosition(xCo, yCo);
        bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
            bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
        bulletScript =
            bullet.GetComponent(typeof(PiggyBulletScript)) as PiggyBulletScript;
        bulletScript.SetBulletType(749);
        bulletScript.SetTargetCube(cubesScriptReflection[xFruitCo, yFruitCo]);
        // Marking the target stops later calls that pick the same cube from sending it a second
        // bullet.
        cubesScriptReflection[xFruitCo, yFruitCo].PiggyTarget = true;
        GameEngine.GetInstance().FlyingBeansNum++;

        return true;
    }

    /// <summary>
    /// Makes three picks from GetARandomFruitForBall and sends a bullet of type 745 to each pick
    /// that holds a cube script.
    /// </summary>
    public void GrowBallRandom(int xCo, int yCo)
    {
        GameObject bullet;
        BallBulletScript bulletScript;
        int xFruitCo = 0, yFruitCo = 0;

        for (int i = 0; i < 3; i++)
        {
            GetARandomFruitForBall(out xFruitCo, out yFruitCo);


            if (cubesScriptReflection[xFruitCo, yFruitCo] == null)
            {
                continue;
            }

            bullet = GameObject.Instantiate(ballBulletPrefab) as GameObject;
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bulletScript =
                bullet.GetComponent(typeof(BallBulletScript)) as BallBulletScript;
            bulletScript.SetBulletType(745);
            bulletScript.SetTargetCube(cubesScriptReflection[xFruitCo, yFruitCo]);
            GameEngine.GetInstance().FlyingBeansNum++;
        }
    }
    /// <summary>
    /// One-pick version of GrowBallRandom.
    /// </summary>
    public void GrowOneBallRandom(int xCo, int yCo)
    {
        GameObject bullet;
        BallBulletScript bulletScript;
        int xFruitCo = 0, yFruitCo = 0;

        for (int i = 0; i < 1; i++)
        {
            GetARandomFruitForBall(out xFruitCo, out yFruitCo);


            if (cubesScriptReflection[xFruitCo, yFruitCo] == null)
            {
                continue;
            }

            bullet = GameObject.Instantiate(ballBulletPrefab) as GameObject;
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bulletScript =
                bullet.GetComponent(typeof(BallBulletScript)) as BallBulletScript;
            bulletScript.SetBulletType(745);
            bulletScript.SetTargetCube(cubesScriptReflection[xFruitCo, yFruitCo]);
            GameEngine.GetInstance().FlyingBeansNum++;
        }
    }

    /// <summary>
    /// Makes three picks from GetARandomFruitForEggy and sends a bullet of type 760 to each pick
    /// that holds a cube script. Unlike BirthPiggyRandom, the target cube is not marked.
    /// </summary>
    public void GrowEggyRandom(int xCo, int yCo)
    {
        GameObject bullet;
        EggyBulletScript bulletScript;
        int xFruitCo = 0, yFruitCo = 0;

        for (int i = 0; i < 3; i++)
        {
            GetARandomFruitForEggy(out xFruitCo, out yFruitCo);


            if (cubesScriptReflection[xFruitCo, yFruitCo] == null)
            {
                continue;
            }

            bullet = GameObject.Instantiate(eggyBulletPrefab) as GameObject;
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bulletScript =
                bullet.GetComponent(typeof(EggyBulletScript)) as EggyBulletScript;
            bulletScript.SetBulletType(760);
            bulletScript.SetTargetCube(cubesScriptReflection[xFruitCo, yFruitCo]);
            GameEngine.GetInstance().FlyingBeansNum++;
        }
    }
    /// <summary>
    /// One-pick version of GrowEggyRandom.
    /// </summary>
    public void GrowOneEggyRandom(int xCo, int yCo)
    {
        GameObject bullet;
        EggyBulletScript bulletScript;
        int xFruitCo = 0, yFruitCo = 0;

        for (int i = 0; i < 1; i++)
        {
            GetARandomFruitForEggy(out xFruitCo, out yFruitCo);


            if (cubesScriptReflection[xFruitCo, yFruitCo] == null)
            {
                continue;
            }

            bullet = GameObject.Instantiate(eggyBulletPrefab) as GameObject;
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bulletScript =
                bullet.GetComponent(typeof(EggyBulletScript)) as EggyBulletScript;
            bulletScript.SetBulletType(760);
            bulletScript.SetTargetCube(cubesScriptReflection[xFruitCo, yFruitCo]);
            GameEngine.GetInstance().FlyingBeansNum++;
        }
    }

    /// <summary>
    /// Spawns count gather bullets at the world position cubePos, each aimed at the banner slot
    /// that collects type 716. Nothing is spawned when IsGatherCandy is false or count is 0.
    /// </summary>
    public void BirthCandyRandom(int xCo, int yCo, Vector3 cubePos, int count, int cType)
    {
        if (StageManager.GetInstance().IsGatherCandy() == false)
        {
            return;
        }
        GameObject bullet;
        GatherCandyBulletScript bulletScript;
        for (int i = 0; i < count; i++)
        {
            bullet = GameObject.Instantiate(gatherCandyBulletPrefab) as GameObject;
            // Bullets are parented to the game panel's parent rather than the panel itself. The
            // world position is set first, then z is lowered by 10 in local space.
            bullet.transform.parent = _gamePanel.transform.parent;
            bullet.name = "GatherCandyBullet";
            bullet.transform.position = cubePos;
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
                bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bullet.transform.localScale = new Vector3(1, 1, 1);
            bulletScript =
                bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
            // The first of banner slots 1 to 4 whose gather type is 716 becomes the target; if
            // none matches, targetTransform is not assigned here.
            if (StageManager.GetInstance().GetGatherType(1) == 716)
            {
                bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(2) == 716)
            {
                bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(3) == 716)
            {
                bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(4) == 716)
            {
                bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            }
            // cubeType is set to the same code the slot search used, whether or not a slot
            // matched.
            bulletScript.cubeType = 716;

            // LeftFlag depends on the source index xCo: below 4 gives false, above 4 gives true,
            // and exactly 4 is a coin toss, since Random.Range(1, 3) returns 1 or 2.
            if (xCo < 4)
            {
                bulletScript.LeftFlag = false;
            }
            else if (xCo == 4)
            {
                bulletScript.LeftFlag = (Random.Range(1, 3) == 1);
            }
            else
            {
                bulletScript.LeftFlag = true;
            }

            // The visible sprite is on the child named s, and its name is built from cType; for
            // example, cType 3 gives CandyBullet3.
            UISprite currentSprite = (bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
            currentSprite.spriteName =
                "CandyBullet" + cType;
            currentSprite.depth = GAME_CLEAR_FRAME_COUNTS;
        }

    }


    /// <summary>
    /// Single-bullet form of the same flow for type 752, gated by IsGatherHat, with the same slot
    /// search and LeftFlag rule.
    /// </summary>
    public void BirthAHatRandom(int xCo, int yCo, Vector3 cubePos, int cType)
    {
        if (StageManager.GetInstance().IsGatherHat() == false)
        {
            return;
        }
        GameObject bullet;
        GatherCandyBulletScript bulletScript;
        bullet = GameObject.Instantiate(gatherCandyBulletPrefab) as GameObject;
        bullet.transform.parent = _gamePanel.transform.parent;
        bullet.name = "GatherHatBullet";
        bullet.transform.position = cubePos;
        bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
            bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
        bullet.transform.localScale = new Vector3(1, 1, 1);
        bulletScript =
            bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
        if (StageManager.GetInstance().GetGatherType(1) == 752)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 752)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 752)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 752)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        bulletScript.cubeType = 752;
        if (xCo < 4)
        {
            bulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            bulletScript.LeftFlag = (Random.Range(1, 3) == 1);
        }
        else
        {
            bulletScript.LeftFlag = true;
        }

        UISprite currentSprite = (bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);

        // cType 0 selects the universal sprite; any other value is spliced into the name, so 2
        // gives CubeHat_2Gather.
        if (cType == 0)
        {
            currentSprite.spriteName = "CubeHat_universal_Gather";
        }
        else
        {
            currentSprite.spriteName = "CubeHat_" + cType + "Gather";
        }
        currentSprite.depth = GAME_CLEAR_FRAME_COUNTS;

    }

    /// <summary>
    /// Same single-bullet flow for type 765, gated by IsGatherBowling, with a fixed sprite name.
    /// </summary>
    public void BirthABowlingRandom(int xCo, int yCo, Vector3 cubePos)
    {
        if (StageManager.GetInstance().IsGatherBowling() == false)
        {
            return;
        }
        GameObject bullet;
        GatherCandyBulletScript bulletScript;
        bullet = GameObject.Instantiate(gatherCandyBulletPrefab) as GameObject;
        bullet.transform.parent = _gamePanel.transform.parent;
        bullet.name = "GatherBowlingBullet";
        bullet.transform.position = cubePos;
        bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
            bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
        bullet.transform.localScale = new Vector3(1, 1, 1);
        bulletScript =
            bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
        if (StageManager.GetInstance().GetGatherType(1) == 765)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 765)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 765)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 765)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        bulletScript.cubeType = 765;
        if (xCo < 4)
        {
            bulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            bulletScript.LeftFlag = (Random.Range(1, 3) == 1);
        }
        else
        {
            bulletScript.LeftFlag = true;
        }

        UISprite currentSprite = (bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
        currentSprite.spriteName = "CubeBowling-Gather";
        currentSprite.depth = GAME_CLEAR_FRAME_COUNTS;

    }
    /// <summary>
    /// Same single-bullet flow for type 769, gated by IsGatherPan; the object and its sprite share
    /// the name CubePanGather.
    /// </summary>
    public void BirthAPanRandom(int xCo, int yCo, Vector3 cubePos)
    {
        if (StageManager.GetInstance().IsGatherPan() == false)
        {
            return;
        }
        GameObject bullet;
        GatherCandyBulletScript bulletScript;
        bullet = GameObject.Instantiate(gatherCandyBulletPrefab) as GameObject;
        bullet.transform.parent = _gamePanel.transform.parent;
        bullet.name = "CubePanGather";
        bullet.transform.position = cubePos;
        bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x,
            bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
        bullet.transform.localScale = new Vector3(1, 1, 1);
        bulletScript =
            bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
        if (StageManager.GetInstance().GetGatherType(1) == 769)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 769)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 769)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 769)
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        bulletScript.cubeType = 769;
        if (xCo < 4)
        {
            bulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            bulletScript.LeftFlag = (Random.Range(1, 3) == 1);
        }
        else
        {
            bulletScript.LeftFlag = true;
        }

        UISprite currentSprite = (bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
        currentSprite.spriteName = "CubePanGather";
        currentSprite.depth = GAME_CLEAR_FRAME_COUNTS;

    }
}
