/*
 * Runs the match board frame by frame from Unity's Update. It does several jobs: a frame-rate
 * counter, deferred checks that wait a set number of idle frames, two board reshuffle animations,
 * the slide of the visible board window, and the ends of a stage (loss, victory and the bonus
 * firing after victory). The end-of-stage and pause branches form one else-if chain, and every
 * branch but the last returns early. So the hint timer, the row-by-row board build and the birth
 * queue advance only on frames when none of those flags is set.
 */
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Runs once per frame. The first part always runs, in this order: the frame counters,
    /// StageManager's update, the deferred checks, both reshuffles, the super power flag, the
    /// window slide, the periodic move check and then the else-if chain. Inside that chain at most
    /// one of destroying, bonus splash, pending loss, pending victory, pause or idle play acts in a
    /// frame. The board build in state 1 and the birth queue come last, so any early return above
    /// holds them back for that frame.
    /// </summary>
    private void Update()
    {
        // timeleft counts down in real frame time while frames counts the frames rendered since
        // the last reset. When timeleft reaches zero, currentFrameRate takes that frame count,
        // which equals frames per second only when updateInterval is 1. Example: an updateInterval
        // of 0.5 at 60 fps gives a currentFrameRate of 30. Only one reset happens per expiry,
        // however far timeleft has gone below zero.
        timeleft -= Time.deltaTime;
        ++frames;
        // A wrapping frame counter. It rises by one each frame and drops back to 0 once it exceeds
        // VIEW_WINDOW_MOVE_INIT_SPEED, so it cycles through VIEW_WINDOW_MOVE_INIT_SPEED + 1
        // values.
        ++_powerTipsFrameIndex;
        if (_powerTipsFrameIndex > VIEW_WINDOW_MOVE_INIT_SPEED) _powerTipsFrameIndex = 0;
        if (timeleft <= 0.0)
        {
            timeleft = updateInterval;
            currentFrameRate = frames;
            frames = 0;
        }
        bool flag1 = false;
        if (flag1) UnityEngine.Debug.Log("GameEngine  Update  enter ");
        // Cleared at the very start of every frame, before StageManager and any check below runs.
        // A true value seen later in the same frame was therefore set during this frame.
        DestroyCubeCurrentFrameFlag = false;
        StageManager.GetInstance().Update();
        // Deferred dead-board check. _pendingCheckFrameIndex advances only on frames when neither
        // masks nor cubes move, and movement does not reset it, so it counts idle frames rather
        // than consecutive ones. Whoever sets the flag must zero the counter as well, as the
        // window-slide arrival does, or the wait is shortened by leftover counts.
        if (_pendingCheckIfCanSwitch)
        {
            if (!HaveMuskMoving() && !HaveMovingCubes())
                ++_pendingCheckFrameIndex;
            if (_pendingCheckFrameIndex > PENDING_CHECK_FRAME_GAP)
            {
                // The flag is cleared before testing, so the test runs at most once per arming.
                // CheckIfCanSwitch runs only when CheckDisappearAll returns false, because of
                // short-circuit evaluation. GameReinit is called only when both return false.
                _pendingCheckIfCanSwitch = false;
                if (!CheckDisappearAll() && !CheckIfCanSwitch())
                    GameReinit();
            }
        }
        // Same pattern with a fixed wait. Only mask movement holds the counter back; moving cubes
        // do not. Once more than 8 such frames have passed since the counter was last zeroed, the
        // flag clears and CheckEmptyCubeAll runs once.
        if (_pendingCheckEmpty)
        {
            if (!HaveMuskMoving()) ++_pendingCheckEmptyFrameIndex;
            if (_pendingCheckEmptyFrameIndex > 8)
            {
                _pendingCheckEmpty = false;
                CheckEmptyCubeAll();
            }
        }
        // Training step advance. The whole block is skipped while cubes move, so the counter grows
        // only on still frames. Starting from 0 it takes 11 still frames to pass 10, then
        // MessageWindow is asked for the next training step once and the flag is cleared.
        if (_checkTraningPending && !HaveMovingCubes())
        {
            _checkTraningPendingFrameIndex++;
            if (_checkTraningPendingFrameIndex > 10)
            {
                _checkTraningPending = false;
                MessageWindow.GetInstance().CheckNextTrainingStep();
            }
        }
        // Row-by-row reshuffle. Frame 1 of _gameReinitFrameIndex shows the no-match notice. After
        // GAME_REINIT_FRAME_COUNT frames it rerolls cube types one cell per frame, walking columns
        // 0 to colum - 1 within a row and rows from _gameReinitX down to 0. The flag is not
        // cleared here; the work stops only because _gameReinitX goes negative.
        if (_gameReinitFlaging)
        {
            ++_gameReinitFrameIndex;
            // The equality test plays the sound and spawns the sprite exactly once per activation,
            // as long as the counter was zeroed when the flag was set.
            if (_gameReinitFrameIndex == 1)
            {
                MusicManager.GetInstance().PlaySE(31, VIEW_WINDOW_MOVE_INIT_SPEED, 3);
                // The notice sprite is parented to _powerPanel so it moves with the panel. It is
                // created at zero scale with the settings below handed to its SpriteUpInDownOut1
                // component.
                GameObject victory = Instantiate(victorySpritePrefab);
                victory.transform.parent = _powerPanel.transform;
                victory.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                // The local position subtracts the panel's own local offset. When the panel is
                // unscaled and unrotated, the sprite therefore sits at (320, 420) in the panel's
                // parent space. Example: a panel at (20, -30) gives the sprite a local position of
                // (300, 450). A z of -10 places it in front along the view axis within the panel.
                victory.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
                // GetComponent followed by an as-cast yields null when the component is absent.
                // The prefab must carry SpriteUpInDownOut1 for the four assignments below to work.
                SpriteUpInDownOut1 blasting = victory.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                blasting.SpriteName = "NoMatch1";
                blasting.Depth = 34;
                blasting.InYOffsetPos = 80;
                blasting.LastTime = 0.8f;
            }
            // One cell is rerolled per frame. _gameReinitY sweeps the columns; at the end of a row
            // it resets to 0 and _gameReinitX steps down by one. A cell with no cube script still
            // uses up its frame. Example: starting at row 8 with colum 9, the sweep takes 81
            // frames.
            if (_gameReinitFrameIndex > GAME_REINIT_FRAME_COUNT && _gameReinitX >= 0)
            {
                GameCube script = GetCubeScriptWithTarget(_gameReinitX, _gameReinitY);
                // GetCubeScriptWithTarget can return null for an empty cell, and then only the
                // cursor moves on.
                if (script != null)
                    script.ReinitTypes();
                ++_gameReinitY;
                if (_gameReinitY >= colum)
                {
                    _gameReinitY = 0;
                    // The coroutine is started before the decrement, and only when the row just
                    // finished is row 0, the last row of the sweep. After that _gameReinitX
                    // becomes -1 and the outer test stops the sweep on later frames.
                    if (_gameReinitX == 0) StartCoroutine("WaitForCheckReinit");
                    --_gameReinitX;
                }
            }
        }
        // Random-pairing reshuffle. Frame 1 shows the same notice as above. At frame 60 every
        // reshufflable cube inside the visible window is paired with another at random, and each
        // pair swaps places with a fly animation. The exact equality makes this happen once per
        // activation.
        if (_gameNewReinitFlaging)
        {
            ++_gameNewReinitFrameIndex;
            if (_gameNewReinitFrameIndex == 1)
            {
                MusicManager.GetInstance().PlaySE(31, VIEW_WINDOW_MOVE_INIT_SPEED, 3);
                GameObject victory = Instantiate(victorySpritePrefab);
                victory.transform.parent = _powerPanel.transform;
                victory.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                victory.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
                SpriteUpInDownOut1 blasting = victory.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                blasting.SpriteName = "NoMatch1";
                blasting.Depth = 34;
                blasting.InYOffsetPos = 80;
                blasting.LastTime = 0.8f;
            }
            if (_gameNewReinitFrameIndex == 60)
            {
                // data1 marks each window cell. A value of -1 means a reshufflable cube not yet
                // paired, -2 an empty cell and -3 a cube that IsCubeCanReinit rejects. A value of
                // 0 or more is the encoded position of the cell's partner. Cells outside the
                // window keep the array default of 0, but no loop below reads them: every loop is
                // bounded to the window rows, and partners are only chosen from inside the window.
                int[,] data1 = new int[row, colum];
                GameCube script1;
                // reinitTryTimes counts how many pairing shuffles have been run.
                ++reinitTryTimes;
                // First pass. Each window cell starts at -1 and is marked -2 when _cubeData holds
                // no object there, or -3 when IsCubeCanReinit says its cube must stay put.
                for (int index1 = _currentWindowStartRow; index1 < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT; ++index1)
                {
                    for (int index2 = 0; index2 < colum; ++index2)
                    {
                        data1[index1, index2] = -1;
                        if (_cubeData[index1, index2] == null)
                        {
                            data1[index1, index2] = -2;
                        }
                        else
                        {
                            script1 = _cubeData[index1, index2].GetComponent(typeof(GameCube)) as GameCube;
                            if (!IsCubeCanReinit(script1)) data1[index1, index2] = -3;
                        }
                    }
                }
                // Second pass: each still-unpaired cube looks for a partner. Cells already taken
                // as another cube's partner hold a non-negative code and are skipped, so each cube
                // ends up in at most one pair.
                for (int index1 = _currentWindowStartRow; index1 < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT; ++index1)
                {
                    for (int index2 = 0; index2 < colum; ++index2)
                    {
                        if (data1[index1, index2] == -2) { continue; }
                        if (data1[index1, index2] == -3) { continue; }
                        if (data1[index1, index2] >= 0) continue;
                        script1 = _cubeData[index1, index2].GetComponent(typeof(GameCube)) as GameCube;
                        if (IsCubeCanReinit(script1))
                        {
                            // The search starts from a random window cell and walks forward one
                            // column at a time. It wraps to column 0 of the next row, and from the
                            // last window row back to the first. The step comes before the test,
                            // so the first cell examined is the one after the random start.
                            int switchIndex1 = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + CURRENT_WINDOW_HEIGHT);
                            int switchIndex2 = UnityEngine.Random.Range(0, colum);
                            bool switchFound1 = false;
                            // At most 10 * colum - 1 cells are examined; for colum 9 that is 89.
                            // The cube itself, empty cells, locked cells and cells already paired
                            // are passed over. The first reshufflable cell met becomes the
                            // partner.
                            for (int switchCounter = 0; switchCounter < 10 * colum - 1; ++switchCounter)
                            {
                                ++switchIndex2;
                                if (switchIndex2 >= colum)
                                {
                                    switchIndex2 = 0;
                                    ++switchIndex1;
                                    if (switchIndex1 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) switchIndex1 = _currentWindowStartRow;
                                }
                                if (switchIndex1 == index1 && switchIndex2 == index2) continue;
                                if (data1[switchIndex1, switchIndex2] == -2) { continue; }
                                if (data1[switchIndex1, switchIndex2] == -3) { continue; }
                                if (data1[switchIndex1, switchIndex2] == -4) { continue; }
                                if (data1[switchIndex1, switchIndex2] >= 0) continue;
                                script1 = _cubeData[switchIndex1, switchIndex2].GetComponent(typeof(GameCube)) as GameCube;
                                if (IsCubeCanReinit(script1))
                                {
                                    // Each cell of the pair stores the other's position, encoded
                                    // as rowIndex * row + columnIndex. Example: with row 9, cell
                                    // (3,4) is stored as 3 * 9 + 4 = 31, and the third pass
                                    // decodes it as 31 / 9 = 3 and 31 % 9 = 4.
                                    data1[switchIndex1, switchIndex2] = index1 * row + index2;
                                    data1[index1, index2] = switchIndex1 * row + switchIndex2;
                                    switchFound1 = true;
                                    break;
                                }
                            }
                            if (!switchFound1) index1 = index2 = VIEW_WINDOW_MOVE_INIT_SPEED;
                        }
                    }
                }
                // Third pass: each paired cube is given its partner's coordinates and told to fly
                // there. Both members of a pair are visited, so every pair swaps places. A cube is
                // left where it is if its partner's own entry is negative.
                for (int index1 = _currentWindowStartRow; index1 < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT; ++index1)
                {
                    for (int index2 = 0; index2 < colum; ++index2)
                    {
                        if (data1[index1, index2] >= 0)
                        {
                            script1 = _cubeData[index1, index2].GetComponent(typeof(GameCube)) as GameCube;
                            if (data1[data1[index1, index2] / row, data1[index1, index2] % row] < 0) continue;
                            script1.SetGameCoordinate(data1[index1, index2] / row, data1[index1, index2] % row);
                            script1.StartReinitFly();
                        }
                    }
                }
                // The coroutine is named by a string. The name must match the coroutine method
                // exactly, because the compiler does not check it.
                StartCoroutine("WaitForCheckNewReinit");
            }
        }
        // _superPowerFlag clears itself after the child named SuperPower has been missing from
        // _gamePanel for more than 5 frames. The counter is not reset when the child reappears, so
        // the missing frames need not be consecutive.
        if (_superPowerFlag)
        {
            if (_gamePanel.transform.Find("SuperPower") == null)
            {
                ++_superPowerFrameIndex;
                if (_superPowerFrameIndex > 5)
                {
                    _superPowerFlag = false;
                }
            }
        }
        // Slides _gamePanel vertically toward target1 = -_currentWindowStartRow * tileHeight. For
        // start row 3 and tileHeight 80 the target is -240.
        if (_viewWindowSlipping)
        {
            float target1 = -_currentWindowStartRow * tileHeight;

            // This frame's step uses the speed left over from the previous frame; the speed change
            // just below only affects the next frame. Example: a speed of 240 at 60 fps moves the
            // panel 4 units in one frame.
            float distance1 = viewWindowSpeed * Time.deltaTime; 
            
            // The speed eases in and out. Within 150 units of the target it drops by 2 per frame
            // down to a floor of 100; farther away it rises by 2 per frame up to a cap of 240.
            // Both changes are per frame, not per second, so how long the ramp lasts depends on
            // the frame rate.
            if (Mathf.Abs(_gamePanel.transform.localPosition.y - target1) <= 150f)
            {
                viewWindowSpeed -= 2f;
                if (viewWindowSpeed < 100f) viewWindowSpeed = 100f;
            }
            else
            {
                viewWindowSpeed += 2f;
                if (viewWindowSpeed > 240f) viewWindowSpeed = 240f;
            }
            // Arrival is declared when the remaining gap is no larger than this frame's step. The
            // panel then snaps exactly onto the target, so no overshoot builds up. Everything in
            // this block runs once per slide.
            if (Mathf.Abs(_gamePanel.transform.localPosition.y - target1) <= distance1)
            {
                SetViewWindowByY(target1);
                _viewWindowSlipping = false;
                // gameInitFinished only ever goes from false to true here. The first completed
                // slide marks the start of the game, and later slides leave it as it is.
                if (!gameInitFinished) gameInitFinished = true;
                // row becomes one past the last window row; start 3 with CURRENT_WINDOW_HEIGHT 9
                // gives 12. It is updated before the cube cleanup, empty check and match checks
                // below, so they all run with the new bound.
                row = _currentWindowStartRow + CURRENT_WINDOW_HEIGHT;
                DestoryCubesAboveRow();
                CheckEmptyCubeAll();
                // The resting panel position is recorded after the snap, so it holds the exact
                // target and not a mid-slide value.
                _orignalPosition = _gamePanel.transform.localPosition;
                CheckDisappearAll();
                // The stage target banner appears after arrival only on stages 2 and 3, and only
                // while the score is still 0 or below, so it shows just once at the start of those
                // stages.
                if (StageManager.GetInstance().CurrentStage == 2 && GameView.GetInstance().Score <= 0) MessageWindow.GetInstance().ShowStageTargetBanner();
                if (StageManager.GetInstance().CurrentStage == 3 && GameView.GetInstance().Score <= 0) MessageWindow.GetInstance().ShowStageTargetBanner();
                // A board with no valid switch is reshuffled at once. The deferred switch check is
                // still armed with a zeroed counter, so the board is tested again once everything
                // has settled.
                if (!CheckIfCanSwitch()) GameReinit();
                _pendingCheckIfCanSwitch = true;
                _pendingCheckFrameIndex = 0;
                UpdateAllCubesPowerTips();
                // Resetting lastMatchTime restarts the 4-second hint timer from the moment of
                // arrival.
                lastMatchTime = System.DateTime.Now;
            }
            else if (_gamePanel.transform.localPosition.y < target1)
            {
                if (_gamePanel.transform.localPosition.y % tileHeight <= -60f)
                {
                    if ((_gamePanel.transform.localPosition.y + distance1) % tileHeight > -60f)
                        CheckPowerFruitFlyAgain((int)(_gamePanel.transform.localPosition.y / tileHeight));
                }
                SetViewWindowByY(_gamePanel.transform.localPosition.y + distance1);
            }
            else
            {
                SetViewWindowByY(_gamePanel.transform.localPosition.y - distance1);
            }
        }
        // Periodic check after a move, on a 14-frame cycle. At phase 7 any pigs are removed; at
        // phase 0 the fruits are tested. Example from a zeroed counter: pigs at frames 7, 21 and
        // so on, checks at 14, 28 and so on.
        if (_pendingCheckFruitsMoveFlag)
        {
            ++_pendingCheckFruitsFrameIndex;
            if (_pendingCheckFruitsFrameIndex % 14 == 7 && HavePigs()) DestoryAllPigs();
            if (_pendingCheckFruitsFrameIndex % 14 == 0)
            {
                // Nothing is tested while cubes are being destroyed or are still moving.
                if (!DestroyingCubes && !HaveMovingCubes())
                {
                    // With play active and no moves left, the loss is queued and Update ends for
                    // this frame. The flag is not cleared, so the same test comes back 14 frames
                    // later if the flag is still set.
                    if (_gamePlaying && StageManager.GetInstance().StageMoves <= 0)
                    {
                        GameLosePending();
                        return;
                    }
                    else
                    {
                        // An open out-of-moves window, or no moves left, returns without clearing
                        // the flag, so the check repeats every 14 frames. CheckFruitsMoving runs,
                        // and the flag clears, only when moves remain.
                        if (MessageWindow.GetInstance().IsShowOutMovesWindow()) return;
                        if (StageManager.GetInstance().StageMoves <= 0) return;
                        CheckFruitsMoving();
                        _pendingCheckFruitsMoveFlag = false;
                    }
                }
                else
                {
                    // Setting the counter back to 1 puts the next phase-0 attempt 13 frames away,
                    // with a pig pass at phase 7 in between.
                    _pendingCheckFruitsFrameIndex = 1;
                }
            }
        }
        // While destroyingCubesFlag is set, every frame ends in this branch, so nothing after it
        // in Update runs during destruction. destroyingCubesLastIndex rises each frame. Once it
        // passes 2, destroyingTime is stamped from the system clock and DestroyingCubesStopCo is
        // started by name.
        if (destroyingCubesFlag)
        {
            if (destroyingCubesFrameIndex % 1 == 0)
            {
                ++destroyingCubesLastIndex;
                if (destroyingCubesLastIndex > 2)
                {
                    destroyingTime = System.DateTime.Now;
                    StartCoroutine("DestroyingCubesStopCo");
                }
            }
            ++destroyingCubesFrameIndex;
            return;
        }
        else if (_splashTime)
        {
            if (_splashTimeIndex % 20 == 0 && !HaveMovingCubes() && !HavePowerSplashing() && !HaveSplashBulletFlying())
            {
                // scoreFactor is reset to 1 before either path, so no multiplier left from normal
                // play carries into the bonus.
                scoreFactor = 1;
                // With moves left, FireSplashBullets fires a volley. With none left, the power
                // cubes are invoked. The phase ends and the victory dialog starts only when
                // InvokeAllPowerCubes returns false.
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    StartCoroutine("FireSplashBullets");
                }
                else
                {
                    if (!InvokeAllPowerCubes())
                    {
                        _splashTime = false;
                        // _victoryDialogAniming guards against starting the dialog coroutine a
                        // second time while it is already playing.
                        if (!_victoryDialogAniming) StartCoroutine("ShowVictoryDialogCo");
                    }
                }
            }
            ++_splashTimeIndex;
            if (flag1) UnityEngine.Debug.Log("GameEngine  Update   _splashTime  returned");
            return;
        }
        else if (_pendingGameLose)
        {
            // In time mode the loss is reported on the third frame after a zeroed counter, and the
            // flag is cleared.
            if (timeMode)
            {
                ++_pendingFrameCount;
                if (_pendingFrameCount > 2)
                {
                    _pendingGameLose = false;
                    GameView.GetInstance().StageLose();
                }
            }
            else
            {
                ++_pendingFrameCount;
                // In move mode the board plays a wave, one row at a time. From count 6, on every
                // even count, row (count - 6) / 2 makes each of its cubes call SniffStageJump.
                // Example: count 6 animates row 0, 8 row 1 and 10 row 2.
                if (_pendingFrameCount >= 6 && _pendingFrameCount % 2 == 0)
                {
                    GameCube script;
                    int rollLine = (_pendingFrameCount - 6) / 2;
                    // Rows past row - 1 do nothing, and empty cells are skipped, so the wave
                    // simply idles after the last row.
                    if (rollLine >= 0 && rollLine <= row - 1)
                    {
                        for (int i = 0; i < colum; i++)
                        {
                            if (_cubeData[rollLine, i] != null)
                            {
                                script = _cubeData[rollLine, i].GetComponent(typeof(GameCube)) as GameCube;
                                script.SniffStageJump();
                            }
                        }
                    }
                }
                // The wave ends once the count exceeds 2 * (row + 5) + 10, that is 2 * row + 20.
                // For row 9 that is at count 39, while the last row moved at count 22. The flag
                // clears in either case. StageLose is reported only if moves are still 0 or below,
                // so moves granted during the wave cancel the loss.
                if (_pendingFrameCount > 2 * (row + 5) + 10)
                {
                    _pendingGameLose = false;
                    if (StageManager.GetInstance().StageMoves <= 0) GameView.GetInstance().StageLose();
                }
            }
            if (flag1) UnityEngine.Debug.Log("GameEngine  Update   pending game lose  returned");
            return;
        }
        else if (_pendingGameVictory)
        {
            if (!HaveMovingCubes() && !HaveGatherBulletFlying()) ++_pendingFrameCount;
            if (_pendingFrameCount > BLOCKS_POWER_COLUM)
            {
                _pendingGameVictory = false;
                // Leftover power fruits or unused moves start the bonus phase, with _splashMaxStep
                // holding the moves left at that moment. Otherwise the victory dialog starts
                // directly. Both paths set _gamePlaying false, which also stops the idle hint
                // timer.
                if (HavePowerFruits() || StageManager.GetInstance().StageMoves > 0)
                {
                    _splashTime = true;
                    _splashTimeIndex = 0;
                    _splashMaxStep = StageManager.GetInstance().StageMoves;
                    _gamePlaying = false;
                    ShowGameBackgroundParticle();
                }
                else
                {
                    if (!_victoryDialogAniming) StartCoroutine("ShowVictoryDialogCo");
                    _gamePlaying = false;
                }
            }
            if (flag1) UnityEngine.Debug.Log("GameEngine  Update   pending game victory  returned");
            return;
        }
        else if (_gamePause)
        {
            if (flag1) UnityEngine.Debug.Log("GameEngine  Update   _gamePause  returned");
            return;
        }
        else if (_gamePlaying && !_gamePause && !_timeBonus && !_pendingGameVictory)
        {
            System.DateTime timeNow = System.DateTime.Now;
            double interval = timeNow.Subtract(lastMatchTime).TotalMilliseconds;
            if (interval > 4000)
            {
                if (!MessageWindow.GetInstance().IsShowTrainingBanner()) ShowHint();
                lastMatchTime = timeNow;
            }
        }
        // Board build while in state 1. The cursor (_gameInitIndexX for the row, _gameInitIndexY
        // for the column) advances colum cells per frame, which is one full row per frame when it
        // starts at column 0. Rows are built in rising index and columns from left to right. The
        // links between parts of multi-cell pieces below depend on that order.
        if (InState(1))
        {
            if (_gameInitFrameIndex % 1 == 0)
            {
                for (int j = 0; j < colum; ++j)
                {
                    int type;
                    // A cube is created only on cells that are neither a wall nor any no-cube
                    // blank, plain or mud. No-cube blanks get _data set to 0 in the else branch,
                    // and walls get nothing.
                    if (!StageManager.GetInstance().BackgroundBlockWall(_gameInitIndexX, _gameInitIndexY) &&
                        !StageManager.GetInstance().BackgroundBlockBlankNoCube(_gameInitIndexX, _gameInitIndexY) &&
                        !StageManager.GetInstance().BackgroundBlankNoCubeMud1(_gameInitIndexX, _gameInitIndexY) &&
                        !StageManager.GetInstance().BackgroundBlankNoCubeMud2(_gameInitIndexX, _gameInitIndexY) &&
                        !StageManager.GetInstance().BackgroundBlankNoCubeMud3(_gameInitIndexX, _gameInitIndexY) &&
                        !StageManager.GetInstance().BackgroundBlankNoCubeMud4(_gameInitIndexX, _gameInitIndexY))
                    {
                        GameObject cube;
                        GameCube script;
                        // Type precedence: a random type first, then a fixed layout for some
                        // untrained stages, then diamond injection, then the background rules
                        // below. Later rules overwrite earlier ones, so where several background
                        // tests match, the last matching rule in this list decides the type.
                        type = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);
                        // For stages 1 to 7, 10, 14, 42, 68 and 121, an untrained stage takes the
                        // type from its fixed layout array at the same cell and ignores the random
                        // roll.
                        if (UserManager.GetInstance().Stage == 1 && !MessageWindow.GetInstance().IsStageTrained(1))
                            type = stage1[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 2 && !MessageWindow.GetInstance().IsStageTrained(2))
                            type = stage2[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 3 && !MessageWindow.GetInstance().IsStageTrained(3))
                            type = stage3[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 4 && !MessageWindow.GetInstance().IsStageTrained(4))
                            type = stage4[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 5 && !MessageWindow.GetInstance().IsStageTrained(5))
                            type = stage5[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 6 && !MessageWindow.GetInstance().IsStageTrained(6))
                            type = stage6[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 7 && !MessageWindow.GetInstance().IsStageTrained(7))
                            type = stage7[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 10 && !MessageWindow.GetInstance().IsStageTrained(10))
                            type = stage10[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 14 && !MessageWindow.GetInstance().IsStageTrained(14))
                            type = stage14[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 42 && !MessageWindow.GetInstance().IsStageTrained(42))
                            type = stage42[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 68 && !MessageWindow.GetInstance().IsStageTrained(68))
                            type = stage68[_gameInitIndexX, _gameInitIndexY];
                        if (UserManager.GetInstance().Stage == 121 && !MessageWindow.GetInstance().IsStageTrained(121))
                            type = stage121[_gameInitIndexX, _gameInitIndexY];
                        // In stage mode 4 or diamond-gathering stages, when GetStageKeyNum reports
                        // 0 or less, the top-row cell at column _nextDiamondPos is forced to type
                        // 64. _currentDiamondNum goes up by one and _leftDiamondNum down by one. A
                        // cell that is already 64 is left alone, so it is not counted twice here.
                        if (StageManager.GetInstance().StageMode == 4 || StageManager.GetInstance().IsGatherDiamond())
                        {
                            if (_gameInitIndexX == StageManager.GetInstance().GetToppestRow() && StageManager.GetInstance().GetStageKeyNum() <= 0
                                && _gameInitIndexY == _nextDiamondPos && type != 64)
                            {
                                UnityEngine.Debug.Log("===== Generate a diamond on first row!");
                                type = 64;
                                _currentDiamondNum++;
                                _leftDiamondNum--;
                            }
                        }
                        // Cloud walls of three kinds map to types 96, 97 and 98. Each kind has a
                        // plain variant and four mud variants. The marker is rewritten to the
                        // matching mud layer, or to blank for the plain one, so the wall is read
                        // only once while the mud stays recorded under the cube.
                        if (StageManager.GetInstance().BackgroundCloudWall1(_gameInitIndexX, _gameInitIndexY) ||
                           StageManager.GetInstance().BackgroundCloudWall1Mud1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCloudWall1Mud2(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCloudWall1Mud3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCloudWall1Mud4(_gameInitIndexX, _gameInitIndexY)
                         )
                        {
                            type = 96;
                            if (StageManager.GetInstance().BackgroundCloudWall1Mud1(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall1Mud2(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall1Mud3(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall1Mud4(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                            else StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudWall2(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundCloudWall2Mud1(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundCloudWall2Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundCloudWall2Mud3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundCloudWall2Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 97;
                            if (StageManager.GetInstance().BackgroundCloudWall2Mud1(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall2Mud2(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall2Mud3(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall2Mud4(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                            else StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudWall3(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundCloudWall3Mud1(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundCloudWall3Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundCloudWall3Mud3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundCloudWall3Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 98;
                            if (StageManager.GetInstance().BackgroundCloudWall3Mud1(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall3Mud2(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall3Mud3(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundCloudWall3Mud4(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                            else StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Mushroom markers map to types 8, 9, 10, 11 and BLOCKS_POWER_COLUM. They
                        // use the same rule: the mud variants become the matching mud layer, and
                        // the plain ones become blank.
                        if (StageManager.GetInstance().BackgroundMushroom1(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom1Mud1(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom1Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom1Mud3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom1Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 8;
                            if (StageManager.GetInstance().BackgroundBlankMushroom1Mud1(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom1Mud2(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom1Mud3(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom1Mud4(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                            else StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMushroom2(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom2Mud1(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom2Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom2Mud3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom2Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 9;
                            if (StageManager.GetInstance().BackgroundBlankMushroom2Mud1(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom2Mud2(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom2Mud3(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom2Mud4(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                            else StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMushroom3(_gameInitIndexX, _gameInitIndexY) ||
                     StageManager.GetInstance().BackgroundBlankMushroom3Mud1(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom3Mud2(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom3Mud3(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom3Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 10;
                            if (StageManager.GetInstance().BackgroundBlankMushroom3Mud1(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom3Mud2(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom3Mud3(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom3Mud4(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                            else StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMushroom4(_gameInitIndexX, _gameInitIndexY) ||
                     StageManager.GetInstance().BackgroundBlankMushroom4Mud1(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom4Mud2(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom4Mud3(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom4Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 11;
                            if (StageManager.GetInstance().BackgroundBlankMushroom4Mud1(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom4Mud2(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom4Mud3(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom4Mud4(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                            else StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMushroom5(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBlankMushroom5Mud1(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom5Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom5Mud3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBlankMushroom5Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = BLOCKS_POWER_COLUM;
                            if (StageManager.GetInstance().BackgroundBlankMushroom5Mud1(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom5Mud2(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom5Mud3(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                            else if (StageManager.GetInstance().BackgroundBlankMushroom5Mud4(_gameInitIndexX, _gameInitIndexY)) StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                            else StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Flower and pumpkin markers give a fixed type and are blanked at once,
                        // since nothing after instantiation reads them.
                        if (StageManager.GetInstance().BackgroundFlower1(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 36;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundPumpkin2(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 61;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // A key marker gives type 64, raises CurrentDiamondNum through the
                        // singleton accessor, lowers _leftDiamondNum and is then blanked.
                        if (StageManager.GetInstance().BackgroundKey(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 64;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                            GetInstance().CurrentDiamondNum++;
                            _leftDiamondNum--;
                            UnityEngine.Debug.Log("BACKGROUND_KEY ++");
                        }
                        // Keys under cloud covers also give type 64 and count as a diamond, but
                        // the marker is not blanked here. The cover and mud steps after
                        // instantiation still need to read it to add the cloud cover and set the
                        // mud layer.
                        if (StageManager.GetInstance().BackgroundKeyCloudChain1(_gameInitIndexX, _gameInitIndexY) ||
                            StageManager.GetInstance().BackgroundKeyCloudChain2(_gameInitIndexX, _gameInitIndexY) ||
                            StageManager.GetInstance().BackgroundKeyCloudChain3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY)
                         )
                        {
                            type = 64;
                            GetInstance().CurrentDiamondNum++;
                            _leftDiamondNum--;
                            UnityEngine.Debug.Log("BACKGROUND_KEY ++");
                        }
                        // Honey pot markers of three levels map to types 87, 88 and 89 and are
                        // blanked right away.
                        if (StageManager.GetInstance().BackgroundHoneyPot1(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 87;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundHoneyPot2(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 88;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundHoneyPot3(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 89;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Enemy markers set types 26, PENDING_CHECK_FRAME_GAP and 24, checked in
                        // that order, without touching the marker. Their mud variants are
                        // rewritten to the mud layer after the cube is built.
                        if (StageManager.GetInstance().BackgroundBlockEnemy3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy3Mud1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy3Mud2(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy3Mud3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy3Mud4(_gameInitIndexX, _gameInitIndexY)
                         ) 
                        {
                            type = 26;
                        }
                        if (StageManager.GetInstance().BackgroundBlockEnemy2(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundEnemy2Mud1(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy2Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy2Mud3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy2Mud4(_gameInitIndexX, _gameInitIndexY)
                        
                         )
                        {
                            type = PENDING_CHECK_FRAME_GAP;
                        }
                        if (StageManager.GetInstance().BackgroundBlockEnemy1(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundEnemy1Mud1(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy1Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy1Mud3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy1Mud4(_gameInitIndexX, _gameInitIndexY)
                      
                         )
                        {
                            type = 24;
                        }
                        // Each bomb kind (types 111, 136, 161 and 186) raises a stage-wide flag
                        // and records its counter base. In the || chain evaluation stops at the
                        // first true call, so iTemp holds that call's out value. The marker stays
                        // in place so the counter and chain can be put on the cube once it exists.
                        int iTemp;
                        if (StageManager.GetInstance().BackgroundBomb1(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                            StageManager.GetInstance().BackgroundBomb1Chain1(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb1Chain2(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb1Chain3(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb1Chain4(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb1Chain5(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            type = 111;
                            _stageBomb1Flag = true;
                            _stageBomb1CounterBase = iTemp;
                        }
                        if (StageManager.GetInstance().BackgroundBomb2(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                      StageManager.GetInstance().BackgroundBomb2Chain1(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb2Chain2(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb2Chain3(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb2Chain4(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb2Chain5(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            type = 136;
                            _stageBomb2Flag = true;
                            _stageBomb2CounterBase = iTemp;
                        }
                        if (StageManager.GetInstance().BackgroundBomb3(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                      StageManager.GetInstance().BackgroundBomb3Chain1(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb3Chain2(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb3Chain3(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb3Chain4(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb3Chain5(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            type = 161;
                            _stageBomb3Flag = true;
                            _stageBomb3CounterBase = iTemp;
                        }
                        if (StageManager.GetInstance().BackgroundBomb5(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb5Chain1(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb5Chain2(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb5Chain3(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb5Chain4(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb5Chain5(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            type = 186;
                            _stageBomb5Flag = true;
                            _stageBomb5CounterBase = iTemp;
                        }
                        // Bug markers give type 27. A plain bug is blanked here, chained bugs keep
                        // the marker for the chain step later, and mud bugs are rewritten to their
                        // mud layer.
                        if (StageManager.GetInstance().BackgroundBlankFruitBug(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 27;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBugChain1(_gameInitIndexX, _gameInitIndexY) ||
                      StageManager.GetInstance().BackgroundBugChain2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBugChain3(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBugChain4(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundBugChain5(_gameInitIndexX, _gameInitIndexY)
                         )
                        {
                            type = 27;
                        }
                        if (StageManager.GetInstance().BackgroundBugMud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 27;
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBugMud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 27;
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBugMud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 27;
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBugMud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 27;
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        // In bird-gathering stages a type 4 chosen so far becomes the stage's
                        // starting bird type. This runs before the block rules below, so one of
                        // them can still replace it.
                        if (StageManager.GetInstance().IsGatherBird() && type == 4)
                        {
                            type = StageManager.GetInstance().GetGatherBirtStartType();
                        }
                        // These block cells take their type straight from the background block
                        // type. The type is read before the marker is blanked, because reading it
                        // afterward would lose it.
                        if (StageManager.GetInstance().BackgroundFoamBlocksAll(_gameInitIndexX, _gameInitIndexY) ||
                         StageManager.GetInstance().BackgroundWasher(_gameInitIndexX, _gameInitIndexY) ||
                         StageManager.GetInstance().BackgroundSoap(_gameInitIndexX, _gameInitIndexY) ||
                         StageManager.GetInstance().BackgroundCandyBox(_gameInitIndexX, _gameInitIndexY) ||
                          StageManager.GetInstance().BackgroundCandyPot(_gameInitIndexX, _gameInitIndexY) ||
                          StageManager.GetInstance().BackgroundBall(_gameInitIndexX, _gameInitIndexY) ||
                           StageManager.GetInstance().BackgroundBallSpot(_gameInitIndexX, _gameInitIndexY) ||
                            StageManager.GetInstance().BackgroundPiggy(_gameInitIndexX, _gameInitIndexY) ||
                             StageManager.GetInstance().BackgroundUFO(_gameInitIndexX, _gameInitIndexY) ||
                              StageManager.GetInstance().BackgroundHat(_gameInitIndexX, _gameInitIndexY) ||
                               StageManager.GetInstance().BackgroundWindmill(_gameInitIndexX, _gameInitIndexY) ||
                               StageManager.GetInstance().BackgroundEggy(_gameInitIndexX, _gameInitIndexY) ||
                               StageManager.GetInstance().BackgroundEggyPot(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = StageManager.GetInstance().GetBackgroundBlockType(_gameInitIndexX, _gameInitIndexY);
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Bowling cells also take the background type but keep the marker. The
                        // Top, Right and TopRight tests after instantiation still read it.
                        if (StageManager.GetInstance().BackgroundBowlingAll(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = StageManager.GetInstance().GetBackgroundBlockType(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Type 759. The marker stays until WindmillSecNum is set on the new cube.
                        if (StageManager.GetInstance().BackgroundWindmill5(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = 759;
                        }
                        // Pan and bear cells take the background type, with 777, 778 and 779 all
                        // mapped to 773. The marker stays for the part and level tests after
                        // instantiation.
                        if (StageManager.GetInstance().BackgroundPanAll(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBearAll(_gameInitIndexX, _gameInitIndexY))
                        {
                            type = StageManager.GetInstance().GetBackgroundBlockType(_gameInitIndexX, _gameInitIndexY);
                            if (type == 777 || type == 778 || type == 779)
                                type = 773;
                        }
                        // Cube6 chain and cloud-chain cells become type 6. The marker stays so the
                        // matching chain or cloud level can be added after instantiation.
                        if (StageManager.GetInstance().BackgroundCube6Chain1(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundCube6Chain2(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCube6Chain3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCube6Chain4(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCube6Chain5(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCube6CloudChain1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCube6CloudChain2(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundCube6CloudChain3(_gameInitIndexX, _gameInitIndexY)
                         )
                        {
                            type = 6;
                        }
                        // The cube is created under _gamePanel at unit scale, at the position
                        // computed for its cell. Its GameCube component receives all the setup
                        // below, so the prefab must carry that component.
                        cube = Instantiate(cubePrefab);
                        cube.transform.parent = _gamePanel.transform;
                        cube.transform.localScale = new Vector3(1f, 1f, 1f);
                        cube.transform.localPosition = GetCubePosition(_gameInitIndexX, _gameInitIndexY);
                        script = cube.GetComponent(typeof(GameCube)) as GameCube;
                        
                        // Parts of multi-cell pieces link to their base cube. A Top part points at
                        // the cell one row index lower, a Right part at one column lower, and a
                        // TopRight part at the diagonal. These cells were already visited by the
                        // row-by-row, left-to-right sweep. Example: a TopRight part at (5,4) links
                        // to (4,3). The layout must not put such parts in row 0 or column 0, where
                        // the lookup would fall outside the array.
                        if (StageManager.GetInstance().BackgroundPanTop(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBearTop(_gameInitIndexX, _gameInitIndexY)
                            || StageManager.GetInstance().BackgroundBowlingTop(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.PanBaseCube = cubesScriptReflection[_gameInitIndexX - 1, _gameInitIndexY];
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundPanRight(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBearRight(_gameInitIndexX, _gameInitIndexY)
                            || StageManager.GetInstance().BackgroundBowlingRight(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.PanBaseCube = cubesScriptReflection[_gameInitIndexX, _gameInitIndexY - 1];
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundPanTopRight(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBearTopRight(_gameInitIndexX, _gameInitIndexY)
                            || StageManager.GetInstance().BackgroundBowlingTopRight(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.PanBaseCube = cubesScriptReflection[_gameInitIndexX - 1, _gameInitIndexY - 1];
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // The base piece's marker is cleared here. Bears also get a maximum level
                        // of 10, 20, GAME_REINIT_FRAME_COUNT or 40, depending on the marker kind.
                        if (StageManager.GetInstance().BackgroundPan(_gameInitIndexX, _gameInitIndexY))
                        {
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBear(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.BearMaxLevel = 10;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBear20(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.BearMaxLevel = 20;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBear30(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.BearMaxLevel = GAME_REINIT_FRAME_COUNT;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBear40(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.BearMaxLevel = 40;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // WindmillSecNum is set to 5 and the marker kept for this step is now
                        // blanked.
                        if (StageManager.GetInstance().BackgroundWindmill5(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.WindmillSecNum = 5;
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Trapped fruit. The first one goes to slot 1 with its target credit from
                        // GetRescueCredit(1); every later one goes to slot 2, so a third replaces
                        // the second. TrappedType is 1 for the blank marker and 2 for the mud
                        // marker, and earned credit starts at 0. The slot type is stored before a
                        // gather-bird start type is turned into 1, so the slot keeps the original
                        // value.
                        if (StageManager.GetInstance().BackgroundBlockBlankTrappedFruit(_gameInitIndexX, _gameInitIndexY))
                        {
                            if (_trappedFruit1 == null)
                            {
                                _trappedFruit1 = cube;
                                _trappedFruit1Type = type;
                                script.TrappedType = 1;
                                script.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
                            }
                            else
                            {
                                _trappedFruit2 = cube;
                                _trappedFruit2Type = type;
                                script.TrappedType = 1;
                                script.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
                            }
                            script.TrappedCredit = 0;
                            script.Trapped = true;
                            if (type == StageManager.GetInstance().GetGatherBirtStartType())
                                type = 1;
                        }
                        else if (StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(_gameInitIndexX, _gameInitIndexY))
                        {
                            if (_trappedFruit1 == null)
                            {
                                _trappedFruit1 = cube;
                                _trappedFruit1Type = type;
                                script.TrappedType = 2;
                                script.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
                            }
                            else
                            {
                                _trappedFruit2 = cube;
                                _trappedFruit2Type = type;
                                script.TrappedType = 2;
                                script.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
                            }
                            script.TrappedCredit = 0;
                            script.Trapped = true;
                            if (type == StageManager.GetInstance().GetGatherBirtStartType())
                                type = 1;
                        }
                        // Coordinate, move mode and type are set in this order, then the birth is
                        // announced with the final type. The chain, bomb and cover calls that
                        // follow act on a cube that is already typed.
                        script.SetGameCoordinate(_gameInitIndexX, _gameInitIndexY);
                        script.StartMove(1);
                        script.SetCubeType(type);
                        NotifyCubeBirth(script.gameObject, type, _gameInitIndexX, _gameInitIndexY);
                        // Frame chains add a chain level without clearing the marker.
                        if (StageManager.GetInstance().BackgroundFrameChain1(_gameInitIndexX, _gameInitIndexY)) script.EnableChain1();
                        if (StageManager.GetInstance().BackgroundFrameChain2(_gameInitIndexX, _gameInitIndexY)) script.EnableChain2();
                        if (StageManager.GetInstance().BackgroundFrameChain3(_gameInitIndexX, _gameInitIndexY)) script.EnableChain3();
                        if (StageManager.GetInstance().BackgroundFrameChain4(_gameInitIndexX, _gameInitIndexY)) script.EnableChain4();
                        if (StageManager.GetInstance().BackgroundFrameChain5(_gameInitIndexX, _gameInitIndexY)) script.EnableChain5();
                        // Block chains, bug chains, honey and cloud covers form an else-if chain.
                        // At most one of them applies to a cell, in this priority order, and each
                        // clears its marker afterward.
                        if (StageManager.GetInstance().BackgroundBlockChain1(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBugChain1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain1();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if (StageManager.GetInstance().BackgroundBlockChain2(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBugChain2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain2();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if (StageManager.GetInstance().BackgroundBlockChain3(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBugChain3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain3();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if (StageManager.GetInstance().BackgroundBlockChain4(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBugChain4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain4();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if (StageManager.GetInstance().BackgroundBlockChain5(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundBugChain5(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain5();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if (StageManager.GetInstance().BackgroundHoney(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainHoney();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if (StageManager.GetInstance().BackgroundCloudChain1(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundKeyCloudChain1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if (StageManager.GetInstance().BackgroundCloudChain2(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundKeyCloudChain2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if (StageManager.GetInstance().BackgroundCloudChain3(_gameInitIndexX, _gameInitIndexY) || StageManager.GetInstance().BackgroundKeyCloudChain3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Cube6 chain and cloud-chain levels are applied as separate tests, each
                        // blanking its marker.
                        if (StageManager.GetInstance().BackgroundCube6Chain1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain1();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCube6Chain2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain2();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCube6Chain3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain3();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCube6Chain4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain4();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCube6Chain5(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain5();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCube6CloudChain1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCube6CloudChain2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCube6CloudChain3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        //mud
                        if (StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud1();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud2();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChainCloud3();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        //chain mud
                        if (StageManager.GetInstance().BackgroundChain1Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain1();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain1Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain1();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain1Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain1();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain1Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain1();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }

                        if (StageManager.GetInstance().BackgroundChain2Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain2();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain2Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain2();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain2Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain2();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain2Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain2();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }

                        if (StageManager.GetInstance().BackgroundChain3Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain3();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain3Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain3();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain3Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain3();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain3Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain3();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }

                        if (StageManager.GetInstance().BackgroundChain4Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain4();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain4Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain4();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain4Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain4();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain4Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain4();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain5Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain5();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain5Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain5();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain5Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain5();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundChain5Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableChain5();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }

                        // The bomb counter read from the marker goes onto the cube before the
                        // marker is blanked. The type and the stage-wide counter base were already
                        // taken from the same marker before instantiation.
                        if (StageManager.GetInstance().BackgroundBomb1(_gameInitIndexX, _gameInitIndexY, out iTemp))
                        {
                            script.SetBombCounter(iTemp);
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBomb2(_gameInitIndexX, _gameInitIndexY, out iTemp))
                        {
                            script.SetBombCounter(iTemp);
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBomb3(_gameInitIndexX, _gameInitIndexY, out iTemp))
                        {
                            script.SetBombCounter(iTemp);
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBomb5(_gameInitIndexX, _gameInitIndexY, out iTemp))
                        {
                            script.SetBombCounter(iTemp);
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundSpreadIce(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMuskSpreadIce();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk1();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk2();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk3();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundDMusk(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableDMusk();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk1Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk1();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk1Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk1();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk1Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk1();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk1Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk1();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk2Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk2();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk2Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk2();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk2Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk2();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk2Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk2();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk3Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk3();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk3Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk3();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk3Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk3();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundMusk3Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableMusk3();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundDMuskMud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableDMusk();
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundDMuskMud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableDMusk();
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundDMuskMud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableDMusk();
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundDMuskMud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            script.EnableDMusk();
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Enemy cells already got their type before instantiation. Here only their
                        // mud variants are rewritten to the mud layer of the same number.
                        if (StageManager.GetInstance().BackgroundEnemy1Mud1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy2Mud1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy3Mud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundEnemy1Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy2Mud2(_gameInitIndexX, _gameInitIndexY) ||
                       StageManager.GetInstance().BackgroundEnemy3Mud2(_gameInitIndexX, _gameInitIndexY))
                        {
                            StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundEnemy1Mud3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy2Mud3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy3Mud3(_gameInitIndexX, _gameInitIndexY))
                        {
                            StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundEnemy1Mud4(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy2Mud4(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundEnemy3Mud4(_gameInitIndexX, _gameInitIndexY))
                        {
                            StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
                        }
                        // Chained bombs get both the counter and the chain level. iTemp again
                        // carries the out value of the first matching call.
                        if (StageManager.GetInstance().BackgroundBomb1Chain1(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb2Chain1(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb3Chain1(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                         StageManager.GetInstance().BackgroundBomb5Chain1(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            script.SetBombCounter(iTemp);
                            script.EnableChain1();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBomb1Chain2(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb2Chain2(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb3Chain2(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                         StageManager.GetInstance().BackgroundBomb5Chain2(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            script.SetBombCounter(iTemp);
                            script.EnableChain2();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBomb1Chain3(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb2Chain3(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb3Chain3(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                         StageManager.GetInstance().BackgroundBomb5Chain3(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            script.SetBombCounter(iTemp);
                            script.EnableChain3();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBomb1Chain4(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                      StageManager.GetInstance().BackgroundBomb2Chain4(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb3Chain4(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                        StageManager.GetInstance().BackgroundBomb5Chain4(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            script.SetBombCounter(iTemp);
                            script.EnableChain4();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if (StageManager.GetInstance().BackgroundBomb1Chain5(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                      StageManager.GetInstance().BackgroundBomb2Chain5(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                       StageManager.GetInstance().BackgroundBomb3Chain5(_gameInitIndexX, _gameInitIndexY, out iTemp) ||
                         StageManager.GetInstance().BackgroundBomb5Chain5(_gameInitIndexX, _gameInitIndexY, out iTemp)
                         )
                        {
                            script.SetBombCounter(iTemp);
                            script.EnableChain5();
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        // While stage 7 is untrained, two fixed cells in row 2, columns 3 and 4,
                        // become power cubes of kinds 2 and 1.
                        if (UserManager.GetInstance().Stage == 7 && !MessageWindow.GetInstance().IsStageTrained(7))
                        {
                            if (_gameInitIndexX == 2 && _gameInitIndexY == 3) script.ChangeToPowerCube(2);
                            if (_gameInitIndexX == 2 && _gameInitIndexY == 4) script.ChangeToPowerCube(1);
                        }
                        // The finished cube joins allCubes, and its birth is announced with its
                        // final type and cell.
                        allCubes.Add(cube);
                        NotifyCubeBirth(cube, type, _gameInitIndexX, _gameInitIndexY);
                    }
                    else if (StageManager.GetInstance().BackgroundBlockBlankNoCube(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundBlankNoCubeMud1(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundBlankNoCubeMud2(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundBlankNoCubeMud3(_gameInitIndexX, _gameInitIndexY) ||
                        StageManager.GetInstance().BackgroundBlankNoCubeMud4(_gameInitIndexX, _gameInitIndexY))
                    {
                        // No-cube blanks set the data cell to 0 and create nothing.
                        _data[_gameInitIndexX, _gameInitIndexY] = 0;
                    }
                    // The cursor advances one column at a time; passing the last column wraps to
                    // column 0 of the next row.
                    ++_gameInitIndexY;
                    if (_gameInitIndexY >= colum)
                    {
                        _gameInitIndexY = 0;
                        ++_gameInitIndexX;
                    }
                    // After the last row the engine moves to state 2 and colors the board frame.
                    // It shows texts for boosters 1 and 3, opens the top banner, and then runs
                    // GamePostInit and the power-tip update, in that order.
                    if (_gameInitIndexX >= row)
                    {
                        ToState(2);
                        UpdateGameFrameColors();
                        if (JMBoosterPanel.GetInstance().IsBoostEnable(1)) ShowGameText("+5 Moves");
                        if (JMBoosterPanel.GetInstance().IsBoostEnable(3)) ShowGameText("Output x2");
                        GameTopBannerView.GetInstance().ShowWindow();
                        GamePostInit();
                        UpdateAllCubesPowerTips();
                        
                    }
                }
            }
            // Counts the frames spent in state 1.
            ++_gameInitFrameIndex;
        }
        #region 生长
        // Pending cube births are handled one per frame. On each frame with a non-empty queue, one
        // entry is dequeued, cast to int and passed to birthOneCubeDo. This point is reached only
        // on frames where no branch above returned.
        if (birthQueue != null && birthQueue.Count > 0)
        {
            UnityEngine.Debug.Log("birthQueueIndex=" + birthQueueIndex);
            birthQueueIndex++;
            if (birthQueueIndex % 1 == 0)
            {
                birthOneCubeDo((int)birthQueue.Dequeue());
            }
        }
        #endregion
        if (flag1) UnityEngine.Debug.Log("GameEngine  Update   leave  normal");
    }

}
