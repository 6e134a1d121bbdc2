/*
 * Drives one board cube each frame as a partial MonoBehaviour. It handles selection visuals, the
 * directional line overlay, and an Update loop. Decorative animations and fades run every frame.
 * Gated work runs only when the shared GameEngine singleton reports no pause, flying items,
 * splashing or destruction in progress; that work covers the pending gather, slide, destroy and
 * fall countdowns and the step-wise move toward the grid cell. State lives in fields declared
 * elsewhere in the partial class (_moving, _sniff, _pendingDestroy and others). It is shared with
 * the engine through Notify calls and counters such as CubeColorChangingNum and
 * CubeArrowMovingNum. Each Sniff starter backs up the transform and sets _sniff, and many Update
 * exit paths call CheckSniff.
 */
using UnityEngine;

public partial class GameCube:MonoBehaviour
{
    /// <summary>
    /// Setting this plays the select jump when the value flips, then re-skins the cube through
    /// SetCubeType with the new flag. From stage 3 up, a selection made when SelectedJewels equals
    /// one of the listed counts attaches a cubePowerPrefab child. A selected cube whose count is
    /// not listed keeps any child it already has. Deselecting, or any selection at stage 2 or
    /// below, destroys the child.
    /// </summary>
    public bool Selected {
        get {
            return _selected;
        }
        set {
            // Together with the next check, the jump fires only on a real change; assigning the
            // same value again re-runs SetCubeType but plays no jump.
            if(value && !_selected) {
                SniffSelectJump();
            }
            if(!value && _selected) {
                SniffSelectJump();
            }
            // The new state is stored first so that it is the value passed to SetCubeType below.
            _selected = value;
            SetCubeType(_type, _selected);

            if(_selected && UserManager.GetInstance().Stage > 2) {
                if(GameEngine.GetInstance().SelectedJewels == 6
                   || GameEngine.GetInstance().SelectedJewels == DIAMOND_GATHER_PENDING_FRAMES
                   || GameEngine.GetInstance().SelectedJewels == 17
                   || GameEngine.GetInstance().SelectedJewels == 21
                   || GameEngine.GetInstance().SelectedJewels == 24
                   || GameEngine.GetInstance().SelectedJewels == 27
                   || GameEngine.GetInstance().SelectedJewels == 30
                  ) {
                    // The null check stops a second power child being created when the setter runs
                    // again while already selected.
                    if(_cubePowerObj == null) {
                        _cubePowerObj = (GameObject)Instantiate(cubePowerPrefab);
                        _cubePowerObj.transform.parent = transform;
                        // The child is scaled to 1.2 and centred on the cube, so it sits slightly
                        // larger than the cube.
                        _cubePowerObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        _cubePowerObj.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
            } else {
                if(_cubePowerObj != null) {
                    Destroy(_cubePowerObj);
                    // Unity's Destroy only takes effect at the end of the frame, so the reference
                    // is cleared at once to let the next qualifying selection instantiate a fresh
                    // child.
                    _cubePowerObj = null;
                }
            }
        }
    }

    private void SetCubeLineColor()
    {
    }


    /// <summary>
    /// Spawns a DestroyingEffectPrefab at the cube's world position with z reduced by 0.1, then
    /// re-skins the cube as type t, unselected. The effect is not parented, so it stays where it
    /// was spawned if the cube later moves. Type 749 also initialises the piggy sprite animation.
    /// </summary>
    public void ChangeCubeType(int t)
    {
        GameObject obj = (GameObject)Instantiate(DestroyingEffectPrefab);
        obj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
        SetCubeType(t, false);

        if(t == 749) {
            InitPiggyAnimSprite();
        }
    }

    /// <summary>
    /// Lazily creates a single CubeLine child holding a UISprite, starting almost invisible at
    /// alpha 0.01, and records its initial rotation. Every call, whether new or reused, resets the
    /// rotation to that recorded value. This is why SetSelectedType can apply a fixed Rotate angle
    /// without angles piling up over repeated calls.
    /// </summary>
    private void CreateCubeLine()
    {
        if (_cubeLine == null) {
            GameObject obj = (GameObject)Instantiate(cubeLinePrefab);
            obj.transform.parent = this.transform;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.name = "CubeLine";
            _cubeLine = obj.GetComponent(typeof(UISprite)) as UISprite;
            cubeLineOrigRotation = _cubeLine.transform.localRotation;
            _cubeLine.alpha = 0.01f;
        }
        _cubeLine.transform.localRotation = cubeLineOrigRotation;
    }

    /// <summary>
    /// Removes the line overlay's GameObject when one is referenced.
    /// </summary>
    private void DestroyCubeLine()
    {
        if (_cubeLine != null) {
            Destroy(_cubeLine.gameObject);
        }
    }

    /// <summary>
    /// Always stores the direction code, but draws only while the cube is selected. Codes 1, 2, 3
    /// and 4 give a tileWidth-square line rotated 180, 0, 90 and 270 degrees. Codes 5, 6, 7 and 8
    /// rotate 135, 225, 45 and 315 degrees and stretch x by POWER_TIPS_HIDE_ALPHA_SPEED. Any other
    /// code, including 0, removes the line. Example: code 7 with tileWidth 80 gives a 45 degree
    /// line scaled (80 × POWER_TIPS_HIDE_ALPHA_SPEED, 80, 1).
    /// </summary>
    public void SetSelectedType(int t)
    {
        _selectedType = t;
        // An unselected cube keeps the code in _selectedType but gets no overlay from this call.
        if (!_selected) {
            return;
        }

        switch (_selectedType) {
            case 1:
            CreateCubeLine();
            SetCubeLineColor();
            _cubeLine.alpha = 1.0f;
            // The angle is added to the orientation CreateCubeLine just restored, so it is
            // measured from the prefab's rotation, not from the previous call's.
            _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 180);
            _cubeLine.transform.localScale = new Vector3 (GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
            // MarkAsChanged makes NGUI rebuild the widget so the new alpha and transform show up.
            _cubeLine.MarkAsChanged();
            break;
            case 2:
            CreateCubeLine();
            SetCubeLineColor();
            _cubeLine.alpha = 1.0f;
            _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
            _cubeLine.MarkAsChanged();
            break;
            case 4:
            CreateCubeLine();
            SetCubeLineColor();
            _cubeLine.alpha = 1.0f;
            _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 270);
            _cubeLine.transform.localScale = new Vector3 (GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
            _cubeLine.MarkAsChanged();
            break;
            case 3:
            CreateCubeLine();
            SetCubeLineColor();
            _cubeLine.alpha = 1.0f;
            _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 90);
            _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
            _cubeLine.MarkAsChanged();
            break;
            // The diagonal codes use the same steps as the straight ones but widen the line along
            // its own x axis.
            case 7:
            CreateCubeLine();
            SetCubeLineColor();
            _cubeLine.alpha = 1.0f;
            _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 45);
            _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * POWER_TIPS_HIDE_ALPHA_SPEED, GameEngine.GetInstance().tileWidth, 1);
            _cubeLine.MarkAsChanged();
            break;
            case 5:
            CreateCubeLine();
            SetCubeLineColor();
            _cubeLine.alpha = 1.0f;
            _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 135);
            _cubeLine.transform.localScale = new Vector3 (GameEngine.GetInstance().tileWidth * POWER_TIPS_HIDE_ALPHA_SPEED, GameEngine.GetInstance().tileWidth, 1);
            _cubeLine.MarkAsChanged();
            break;
            case 6:
            CreateCubeLine();
            SetCubeLineColor();
            _cubeLine.alpha = 1.0f;
            _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 225);
            _cubeLine.transform.localScale = new Vector3 (GameEngine.GetInstance().tileWidth * POWER_TIPS_HIDE_ALPHA_SPEED, GameEngine.GetInstance().tileWidth, 1);
            _cubeLine.MarkAsChanged();
            break;
            case 8:
            CreateCubeLine();
            SetCubeLineColor();
            _cubeLine.alpha = 1.0f;
            _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 315);
            _cubeLine.transform.localScale = new Vector3 (GameEngine.GetInstance().tileWidth * POWER_TIPS_HIDE_ALPHA_SPEED, GameEngine.GetInstance().tileWidth, 1);
            _cubeLine.MarkAsChanged();
            break;
            // Unknown codes fall through here, so selecting with an unrecognised direction clears
            // any overlay left from a previous code.
            default:
            DestroyCubeLine();
            break;
        }
    }

    /// <summary>
    /// Target cube for egg bullets; the pending-destroy branch for types 32 to 35 compares this
    /// with the current cube.
    /// </summary>
    public GameCube LastEggScript {
        get {
            return _lastEggScript;
        }
        set {
            _lastEggScript = value;
        }
    }

    /// <summary>
    /// Runs in two stages each frame. The first always runs, even while paused. It updates the
    /// debug label, the decorative animation updaters, the colour-change fade, the trap and honey
    /// shakes, and the bomb label fade, then advances _powerFrameIndex. The second stage returns
    /// early while the engine is paused, the view window moves, musk cubes move or cubes are being
    /// destroyed. It also returns for cubes with a negative coordinate. Past those gates it handles
    /// the pending countdowns, then the reinit fly-in or grid movement, unless props, powers, eggs
    /// or beans are flying or cubes are splashing.
    /// </summary>
    private void Update()
    {
        if (testCube && testLabel != null) {
            // Debug overlay for test cubes only: shows the grid coordinates and the moving flag.
            testLabel.text = "[" + _xCo + "," + _yCo + "]" + _moving;
        }
        UpdateSpreadIceAnim();
        UpdatePowerTips();
        UpdateWasherAnim();
        UpdateBowlingAnim();
        UpdateBearAnim();
        UpdatePanAnim();
        UpdateUFO2Anim();
        UpdateEggyPotAnim();
        UpdateWindmillAnim();
        UpdatePiggyAnim();
        UpdateBallSpotAnim();
        UpdateHintSniff();
        UpdateDragHighlightScale();
        UpdateMuskMove();
        UpdateFlowerRotate();
        // Colour change fades the background out and then back in by 0.1 alpha per frame, about
        // ten frames each way. At the bottom, only a plain colour type (at most _cubeTypeCount) is
        // re-rolled; other types fade without changing.
        if(_colorTypeChanging) {
            if(_colorTypeChangingDownFlag) {
                _cubeBackgroundSprite.alpha -= 0.1f;
                if(_cubeBackgroundSprite.alpha <= 0.0f) {
                    if (_type <= GameEngine.GetInstance()._cubeTypeCount) {
                        // The integer Random.Range excludes its upper bound, hence the +1, so with
                        // _cubeTypeCount 5 the result is 1 to 5.
                        _type = UnityEngine.Random.Range(1, GameEngine.GetInstance()._cubeTypeCount + 1);
                        _colorTypeChangedFlag = true;
                        SetCubeType(_type, false);
                    }
                    _colorTypeChangingDownFlag = false;
                }
            } else {
                _cubeBackgroundSprite.alpha += 0.1f;
                if(_cubeBackgroundSprite.alpha >= 1f) {
                    // Every fading cube decrements CubeColorChangingNum on reaching full alpha.
                    // CubeColorTypeChangingNum and the engine notifications apply only when the
                    // type was actually re-rolled. The re-rolled cube that brings that counter to
                    // 0 or below refreshes power tips for the whole board.
                    _colorTypeChanging = false;
                    GameEngine.GetInstance().CubeColorChangingNum--;
                    _colorTypeChangingDownFlag = false;
                    if(_colorTypeChangedFlag) {
                        GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
                        GameEngine.GetInstance().NotifyPendingCheckIfCanSwitch();
                        _colorTypeChangedFlag = false;
                        GameEngine.GetInstance().CubeColorTypeChangingNum--;
                        if(GameEngine.GetInstance().CubeColorTypeChangingNum <= 0) {
                            GameEngine.GetInstance().UpdateAllCubesPowerTips();
                        }
                    }
                }
            }
        }
        // Only trapped types 1 and 2 get the squash-and-stretch shake on their fill sprite.
        if((_trapped && _trappedType == 1) || (_trapped && _trappedType == 2)) {
            CheckTrappedShakeSniff();
        }
        if(IsChainHoney()) {
            CheckHoneyShakeSniff();
        }
        // The bomb counter text is swapped while invisible. The label fades down by
        // BOMB_LABEL_ALPHA_STEP to 0, takes the new _bombCounter value, then fades back up. Once
        // it is fully visible, a counter at 0 or below sets the bomb off through
        // DestroyMeBomb(false).
        if(_bombLabelDownFlag) {
            _bombCounterLabel.alpha -= BOMB_LABEL_ALPHA_STEP;
            if(_bombCounterLabel.alpha <= 0.0f) {
                _bombLabelDownFlag = false;
                _bombLabelUpFlag = true;
                _bombCounterLabel.text = "" + _bombCounter;
            }
        }
        if(_bombLabelUpFlag) {
            _bombCounterLabel.alpha += BOMB_LABEL_ALPHA_STEP;
            if(_bombCounterLabel.alpha >= 1.0f) {
                _bombLabelUpFlag = false;
                if(_bombCounter <= 0) {
                    DestroyMeBomb(false);
                }
            }
        }

        // Advances on every frame, paused or not, because it comes before the engine gates.
        _powerFrameIndex++;

        // From here on, every early return skips all pending countdowns and movement. Frames spent
        // in these states do not count toward any countdown below.
        if (GameEngine.GetInstance().IsGamePause()) {
            return;
        }
        if (GameEngine.GetInstance().IsViewWindowMoving()) {
            CheckSniff();
            return;
        }
        if(GameEngine.GetInstance().HaveMuskMoving()) {
            return;
        }
        if(GameEngine.GetInstance().DestroyingCubes) {
            CheckSniff();
            return;
        }
        // A cube with a negative grid coordinate does no countdown or movement work.
        if(_xCo < 0 || _yCo < 0) {
            return;
        }
        bool debugFlag = false;
        if(debugFlag) {
            Debug.Log("GameCUbe  Update  enter ");
        }
        // Diamond gather fires on the first gated frame where the counter passes
        // DIAMOND_GATHER_PENDING_FRAMES, then clears its flag so it runs once.
        if(_pendingDiamondGather) {
            _pendingDiamondFrameIndex++;
            if(_pendingDiamondFrameIndex > DIAMOND_GATHER_PENDING_FRAMES) {
                DiamondGather();
                _pendingDiamondGather = false;
            }
        }
        // The slide fires on exactly frame 4 + _delayFrames; with _delayFrames 2 that is the sixth
        // counted frame. The old cell is reported as vacated before the coordinates are
        // overwritten, then the cube starts moving toward the pending cell.
        if(_pendingSlide) {
            _pendingSlideFrameIndex++;
            if(_pendingSlideFrameIndex == (4 + _delayFrames)) {
                _pendingSlide = false;
                GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _xCo, _yCo, false);
                _xCo = _pendingSlideX;
                _yCo = _pendingSlideY;
                StartMove(1.0f);
            }
        }
        // Destroy sequence keyed off _pendingDestroyFrameCount. At 3 + _delayFrames the effect
        // plays, or the egg handling runs for types 32 to 35. At 4 + _delayFrames NotifyDestroyed
        // is attempted. This branch always returns, so a cube pending destruction neither starts a
        // fall nor moves.
        if(_pendingDestroy) {
            bool chainFlag = false;
            _pendingDestroyFrameCount++;
            if (_pendingDestroyFrameCount == (3 + _delayFrames)) {
                // For these types with an egg target, a cube that is itself the target stays and
                // grows, reported as a trapped-cube destroy. Any other such cube is removed and
                // replaced by an egg bullet flying to the target, whose EggBulletNum rises by one.
                if (32 == _type || 33 == _type
                    || 34 == _type || 35 == _type) {
                    if (LastEggScript != null) {
                        // Equality is tested on the GameObjects, so the target is recognised even
                        // through a different script reference.
                        if (LastEggScript.gameObject.Equals(gameObject)) {
                            _eggGrowFlag = true;
                            GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY);
                            _pendingDestroy = false;
                        } else {
                            GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, true);
                            // Destroy is deferred to the end of the frame, so this cube's
                            // transform can still be read for the bullet's placement below.
                            Destroy(gameObject);
                            GameObject obj = (GameObject)Instantiate(EggBulletPrefab);

                            // The bullet becomes a sibling of the cube and copies its local
                            // position, so it starts exactly where the cube was.
                            obj.transform.parent = transform.parent;

                            obj.name = "eggBullet";
                            obj.transform.localPosition = transform.localPosition;

                            EggBulletScript eb = obj.GetComponent(typeof(EggBulletScript)) as EggBulletScript;

                            eb.FlyTo(LastEggScript);

                            eb.SetType(_type);
                            LastEggScript.EggBulletNum++;
                            GameEngine.GetInstance().StartPowerLastForSeconds(POWER_TIPS_SHOW_ALPHA_MIN);

                            MusicManager.GetInstance().PlaySE(39, POWER_TIPS_FRAME_COUNT, 3);
                        }
                        // Both egg outcomes return here, skipping the normal destroy effect and
                        // its sound.
                        return;
                    }
                }
                // A true result cancels the destruction. The flag and counter are reset, and the
                // cube snaps back to lastPosition instead of being removed.
                chainFlag = InvokeDestroyEffect(true);
                MusicManager.GetInstance ().PlaySE (3, POWER_TIPS_FRAME_COUNT, 1);
            }
            if (chainFlag) {
                _pendingDestroy = false;
                _pendingDestroyFrameCount = 0;
                transform.localPosition = lastPosition;
                if (debugFlag) {
                    Debug.Log("GameCUbe  Update  chainFlag returned ");
                }
                return;
            }
            // When NotifyDestroyed returns false, the counter is stepped back so that the next
            // frame's increment lands on 4 + _delayFrames again and retries.
            if (_pendingDestroyFrameCount == (4 + _delayFrames))
            {
                if (NotifyDestroyed(false) == false)
                {
                    _pendingDestroyFrameCount--;
                }
            }

            CheckDestroySniff();
            if (debugFlag) {
                Debug.Log("GameCUbe  Update  pending destroyed returned ");
            }
            return;
        }

        // The fall starts on the sixth counted frame after the flag is set, independent of
        // _delayFrames.
        if(_pendingFall){
            _pendingFallFrameCount++;
            if(_pendingFallFrameCount == 6){
                StartFall();
                _pendingFall = false;
            }
        }

        if(GameEngine.GetInstance().HavePropsFlying()){
            CheckSniff();
            return;
        }

        if (GameEngine.GetInstance().HavePowerFlying() && !GameEngine.GetInstance().Splashing) {
            CheckSniff();
            return;
        }

        // Power flight blocks further work whether or not the engine is splashing.
        if(GameEngine.GetInstance().HavePowerFlying()) {
            CheckSniff();
            return;
        }

        if(GameEngine.GetInstance().HaveEggFlying()){
            CheckSniff();
            return;
        }
        if(GameEngine.GetInstance().PowerAnimingFlag){
            CheckSniff();
            return;
        }

        if(GameEngine.GetInstance().HaveBeansFlying()){
            CheckSniff();
            return;
        }

        if(GameEngine.GetInstance().SplashingCubes){
            CheckSniff();
            return;
        }

        // A 30-frame fly-in. Each frame closes 1/(30 − index) of the remaining gap and adds 0.4 ×
        // (30 − index) along the fly direction, an offset that shrinks every frame. Example: at
        // index 0 it closes 1/30 of the gap plus 12 units per direction unit. At index 29 it
        // divides by 1, closing the gap fully, then adds 0.4. The divisor stays at least 1 because
        // the flag clears once the index reaches 30.
        if(_reinitFlying){
            Vector3 posDiff = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo) - gameObject.transform.localPosition;
            posDiff = posDiff / (float)(30 - _reinitFlyFrameIndex);
            gameObject.transform.localPosition += posDiff;
            gameObject.transform.localPosition += new Vector3(_reinitFlyDirectionX * (30 - _reinitFlyFrameIndex) * 0.4f,
                                                              _reinitFlyDirectionY * (30 - _reinitFlyFrameIndex) * 0.4f, 0);
            _reinitFlyFrameIndex++;
            if(_reinitFlyFrameIndex >= 30){
                _reinitFlying = false;
                _lastCOX = _xCo;
                _lastCOY = _yCo;
                // Snapping to the exact cell removes the last small offset before the engine is
                // told the cube has arrived.
                gameObject.transform.localPosition = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);

                GameEngine.GetInstance().NotifyCubeReinitAtPosition(_xCo,_yCo, GetCubeType(), gameObject);

                // _reinitFlying is already false here, so the select jump is not blocked by its
                // own fly-in guard.
                SniffSelectJump();
            }
            return;
        }
        

        // Steps toward a target each frame: MoveSpeed vertically and 0.6 × MoveSpeed horizontally,
        // each snapping to the target once it is within one step. For arrow and volution moves,
        // the target is a halfway point until that point is reached, then the grid cell.
        if(_moving){
            bool triggerStop = false;
            if(GameEngine.GetInstance().HaveDestroyingCubes()){
                CheckSniff();
                
                if(debugFlag) {
                    Debug.Log("GameCUbe  Update  HaveDestroyingCubes  returned ");
                }
                return;
            }
            
            Vector3 trgPos;
            if(_arrowMovingDirection > 0 && _arrowMovingHalfFlag){
                trgPos = _arrowMovingHalfPos;
            }else if(_volutionMovingFlag && _volutionHalfFlag){
                trgPos = volutionP1;
            }else{
                trgPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
            }
            
            // A clearing fall drops to y = −400 instead of the cell, and the arrival code then
            // skips reporting the cube's position.
            if(_fallingClear){
                trgPos = new Vector3(trgPos.x, -400, trgPos.z);
            }

            // Exact float equality is reliable here because each axis is assigned the target value
            // directly once within one step.
            if(gameObject.transform.localPosition.x == trgPos.x &&
               gameObject.transform.localPosition.y == trgPos.y){
                // At the halfway point the cube jumps to the opposite side of its destination
                // cell, half a tile away. Direction 1 puts it to the right, 2 to the left, 3 below
                // and 4 above. The following frames move it into the cell.
                if(_arrowMovingDirection > 0 && _arrowMovingHalfFlag){
                    switch(_arrowMovingDirection){
                    case 1:
                        trgPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                        gameObject.transform.localPosition = new Vector3(trgPos.x + GameEngine.GetInstance().tileWidth/2, trgPos.y, trgPos.z);
                        break;
                    case 2:
                        trgPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                        gameObject.transform.localPosition = new Vector3(trgPos.x - GameEngine.GetInstance().tileWidth/2, trgPos.y, trgPos.z);
                        break;
                    case 3:
                        trgPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                        gameObject.transform.localPosition = new Vector3(trgPos.x, trgPos.y - GameEngine.GetInstance().tileHeight/2, trgPos.z);
                        break;
                    case 4:
                        trgPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                        gameObject.transform.localPosition = new Vector3(trgPos.x, trgPos.y + GameEngine.GetInstance().tileHeight/2, trgPos.z);
                        break;
                    }
                    
                    _arrowMovingHalfFlag = false;
                    return;
                }else if(_volutionMovingFlag && _volutionHalfFlag){
                    gameObject.transform.localPosition = volutionP2;
                    _volutionHalfFlag = false;
                    return;
                }
                
                // Arrival clears the movement flags. CubeArrowMovingNum is decremented on every
                // arrival, not only after arrow moves.
                _moving = false;
                
                
                _fruitsMoveFlag = false;
                _fruitsDragFlag = false;
                _volutionMovingFlag = false;
                if(_arrowMovingDirection > 0){
                    GameEngine.GetInstance().NotifyCubeArrowMoveFinish(_xCo, _yCo, this);
                }
                _arrowMovingDirection = 0;
                GameEngine.GetInstance().CubeArrowMovingNum--;
                _lastCOX = _xCo;
                _lastCOY = _yCo;
                _falling = false;

                // _moving was cleared above, so the sniff started here is not rejected by its
                // _moving guard. A finished drag swipe restores the rotation and skin, notifies
                // the engine and replays the swipe sniff; any other arrival plays the fall jump.
                if(sniffDragSwiping){
                    sniffDragSwiping = false;
                    gameObject.transform.localRotation = _sniffOriRotate;
                    SetCubeType(_type, false);
                    GameEngine.GetInstance().NotifyCubeDragSwipeFinished(_lastCOX, _lastCOY, gameObject);

                    SniffDragSwipe(sniffDragSwipLeft);
                }else{
                    SniffFallJump();
                }

                _cubeBackgroundSprite.transform.localRotation = origRotation;
                if(!_fallingClear){
                    GameEngine.GetInstance().CubeAtPosition(_xCo, _yCo, _type, gameObject);
                }else{
                    _fallingClear = false;
                }

                // The landing sound plays only on the first arrival while _falled is unset.
                if(!_falled){
                    _falled = true;
                    MusicManager.GetInstance().PlaySE(2, POWER_TIPS_FRAME_COUNT, 2);
                }
                
                if(debugFlag) {
                    Debug.Log("GameCUbe  Update  CubeAtPosition  returned ");
                }
                return;
            }
            
            
            // On a downward, non-arrow move, only the lookup at (_xCo − 1, _yCo) decides the stop.
            // When it is positive, the cube moves only while it stays more than one tileHeight
            // above that value, otherwise it sets triggerStop. A non-positive lookup lets the cube
            // fall freely. Example: MoveSpeed 10, tileHeight 80, posY 100, y 195: it moves to 185,
            // then stops because 175 is not above 180.
            if (gameObject.transform.localPosition.y != trgPos.y) {
                if(gameObject.transform.localPosition.y > trgPos.y){
                    if(gameObject.transform.localPosition.y - trgPos.y < MoveSpeed){
                        // Closer than one step: snap to the target y. Every move on this axis also
                        // forces z to 0.
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x,
                            trgPos.y,
                            0 );
                    }else if(_arrowMovingDirection > 0){
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x,
                            gameObject.transform.localPosition.y - MoveSpeed,
                            0 );
                    }else{
                        float posY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo);
                        float posYA = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo+1);
                        float posYB = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo - 1);
                        if (gameObject.transform.localPosition.x == trgPos.x) {
                            posY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo);
                        }else if(gameObject.transform.localPosition.x < trgPos.x){
                            posY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo+ 1);
                        }else{
                            posY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo- 1);                            }
                        
                        posY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo);
                        if(posY > 0){
                            if(gameObject.transform.localPosition.y - MoveSpeed > posY + GameEngine.GetInstance().tileHeight){
                                gameObject.transform.localPosition = new Vector3(
                                    gameObject.transform.localPosition.x,
                                    gameObject.transform.localPosition.y - MoveSpeed,
                                    0 );
                            }else{
                                triggerStop = true;
                            }
                        }else{
                            gameObject.transform.localPosition = new Vector3(
                                gameObject.transform.localPosition.x,
                                gameObject.transform.localPosition.y - MoveSpeed,
                                0 );
                        }
                    }
                }else{
                    if(trgPos.y - gameObject.transform.localPosition.y < MoveSpeed){
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x,
                            trgPos.y,
                            0 );
                    }else{
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x,
                            gameObject.transform.localPosition.y + MoveSpeed,
                            0 );
                    }
                }
            }
            
            // Horizontal steps are held back this frame when the vertical step hit triggerStop,
            // though the snap within one step still applies. The background spins at
            // BLOCK_FALL_ROTATE_SPEED degrees per second, positive z when moving left and negative
            // when moving right. A purely vertical move restores the original rotation.
            if (gameObject.transform.localPosition.x != trgPos.x) {
                if(gameObject.transform.localPosition.x > trgPos.x){
                    if(gameObject.transform.localPosition.x - trgPos.x < MoveSpeed * 0.6f){
                        gameObject.transform.localPosition = new Vector3(
                            trgPos.x,
                            gameObject.transform.localPosition.y,
                            0 );
                    }else if(!triggerStop){
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x - MoveSpeed * 0.6f,
                            gameObject.transform.localPosition.y,
                            0 );
                    }
                    // Rotation is scaled by Time.deltaTime and so is frame-rate independent,
                    // unlike the per-frame position steps.
                    _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), BLOCK_FALL_ROTATE_SPEED * Time.deltaTime);
                }else{
                    if(trgPos.x - gameObject.transform.localPosition.x < MoveSpeed * 0.6f){
                        gameObject.transform.localPosition = new Vector3(
                            trgPos.x,
                            gameObject.transform.localPosition.y,
                            0 );
                    }else if(!triggerStop){
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x + MoveSpeed * 0.6f,
                            gameObject.transform.localPosition.y,
                            0 );
                    }
                    _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, -1), BLOCK_FALL_ROTATE_SPEED * Time.deltaTime);
                }
            }else{
                _cubeBackgroundSprite.transform.localRotation = origRotation;
            }
        }

        // Normal exit: the current sniff animation is advanced only on paths that reach a
        // CheckSniff call.
        CheckSniff();
        if(debugFlag) {
            Debug.Log("GameCUbe  Update  normal leave ");
        }
    }

    /// <summary>
    /// Restores the background sprite's stored rotation, for example after a sideways fall tilted
    /// it; does nothing without a sprite.
    /// </summary>
    public void ResetCubeRotation(){
        if(_cubeBackgroundSprite != null) {
            _cubeBackgroundSprite.transform.localRotation = origRotation;
        }
    }

    /// <summary>
    /// Starts the drag-swipe sniff, storing dLeft in sniffDragSwipMagicFlag. It is ignored while
    /// the cube is moving or flying in. Any running sniff is stopped before the transform is backed
    /// up, so the backup holds the resting pose.
    /// </summary>
    public void SniffDragSwipe(bool dLeft){
        if(Trapped && TrappedType == 1) {
            Debug.Log("SniffDragSwipe  enter backup  y=" + transform.localPosition.y);
        }
        if(_moving){
            return;
        }

        if(_reinitFlying){
            return;
        }

        if(_sniff > 0){
            StopSniff();
        }

        BackupSniffPos();
        
        _sniff = (int)GameCube.SniffType.SNIFF_TYPE_DRAG_SWIPE;

        sniffDragSwipeDirection = true;
        sniffDragSwipMagicFlag = dLeft;
        sniffDragSwipeWScaleAmt = 1f;
        sniffDragSwipeScaleTimes = 1;

    }

    /// <summary>
    /// Starts the destroy jump. It shares the sniffStageJump fields with SniffStageJump and differs
    /// only in the _sniff value, so the two cannot run independently.
    /// </summary>
    public void SniffDestroyJump() {
        if(Trapped && TrappedType == 1) {
            Debug.Log("SniffStageJump  enter backup  y=" + transform.localPosition.y);
        }
        if(_moving) {
            return;
        }

        if(_reinitFlying) {
            return;
        }

        if(_sniff > 0) {
            StopSniff();
        }

        BackupSniffPos();

        _sniff = (int)GameCube.SniffType.SNIFF_TYPE_DESTROY_JUMP;
        sniffStageJumpDirection = true;
        sniffStageJumpWScaleAmt = 1f;
        sniffStageJumpScaleTimes = 1;

    }

    /// <summary>
    /// Starts the stage jump with the same guards and backup order as the other jump starters.
    /// </summary>
    public void SniffStageJump(){
        if(_moving){
            return;
        }
        
        if(_reinitFlying){
            return;
        }
        
        if(_sniff > 0){
            StopSniff();
        }
        
        BackupSniffPos();
        
        _sniff = (int)GameCube.SniffType.SNIFF_TYPE_STAGE_JUMP;
        sniffStageJumpDirection = true;
        sniffStageJumpWScaleAmt = 1f;
        sniffStageJumpScaleTimes = 1;
        
    }

    /// <summary>
    /// Starts the select jump used by the Selected setter. It is skipped while moving or flying in,
    /// so a selection change during movement shows no jump.
    /// </summary>
    public void SniffSelectJump(){
        if(_moving){
            return;
        }
        
        if(_reinitFlying){
            return;
        }
        
        if(_sniff > 0){
            StopSniff();
        }
        
        BackupSniffPos();
        
        _sniff = (int)GameCube.SniffType.SNIFF_TYPE_SELECT_JUMP;
        sniffSelectJumpDirection = true;
        sniffSelectJumpWScaleAmt = 1f;
        sniffSelectJumpScaleTimes = 1;
    }

    /// <summary>
    /// Unlike the other starters, a repeat call while already running returns without restarting.
    /// It does not call BackupSniffPos, so the stored pose is whatever the last backup recorded. It
    /// also sets sniffOutputIncreaseAmt to 1.
    /// </summary>
    public void SniffOutputIncrease(){
        if(_sniff == (int)GameCube.SniffType.SNIFF_TYPE_OUTPUT_INCREASE){
            return;
        }

        if(_moving){
            return;
        }

        if(_reinitFlying){
            return;
        }

        if(_sniff > 0){
            StopSniff();
        }

        _sniff = (int)GameCube.SniffType.SNIFF_TYPE_OUTPUT_INCREASE;
        sniffOutputIncreaseDirection = true;
        sniffOutputIncreaseWScaleAmt = 1f;
        sniffOutputIncreaseScaleTimes = 1;
        sniffOutputIncreaseAmt = 1f;
    }
    
    /// <summary>
    /// Starts the landing jump. Update calls it after _moving is cleared, so it passes the _moving
    /// guard on arrival.
    /// </summary>
    public void SniffFallJump(){
        if(_moving){
            return;
        }
        
        if(_reinitFlying){
            return;
        }
        
        if(_sniff > 0){
            StopSniff();
        }
        
        BackupSniffPos();
        
        _sniff = (int)GameCube.SniffType.SNIFF_TYPE_FALL_JUMP;
        sniffFallJumpDirection = true;
        sniffFallJumpWScaleAmt = 1f;
        sniffFallJumpScaleTimes = 1;
        
    }
    
    /// <summary>
    /// Records the whole cube's local position, rotation and scale, and marks the backup as present
    /// so the sniff can be undone.
    /// </summary>
    void BackupSniffPos(){
        _backupedPos = true;
        _sniffOriPosition = transform.localPosition;
        _sniffOriRotate = transform.localRotation;
        _sniffOriScale = transform.localScale;
    }

    /// <summary>
    /// Queues hintTimes nudges of 30 frames each in direction hintDirection. Because the count is
    /// checked only after a cycle ends, hintTimes of 0 or less still plays one cycle.
    /// </summary>
    public void ShowHintSniff(int hintDirection, int hintTimes) {
        sniffHintFlag = true;
        sniffHintTimes = 0;
        maxSniffHintTimes = hintTimes;
        sniffHintDirection = hintDirection;
        sniffHintFrameIndex = 0;
    }

    /// <summary>
    /// On frame 0 the background is offset 8 units: direction 1 to −x, 2 to +x, 3 to +y, 4 to −y.
    /// Other values leave it where it is. Each later frame removes index/30 of the current offset,
    /// so 8 becomes about 7.73 on frame 1 and keeps decaying toward zero until the cycle ends at
    /// frame 30.
    /// </summary>
    void UpdateHintSniff() {
        if(sniffHintFlag) {
            if(sniffHintFrameIndex == 0) {
                switch(sniffHintDirection) {
                    case 4:
                    _cubeBackgroundSprite.transform.localPosition = new Vector3(0, -8, 0);
                    break;
                    case 1:
                    _cubeBackgroundSprite.transform.localPosition = new Vector3(-8, 0, 0);
                    break;
                    case 2:
                    _cubeBackgroundSprite.transform.localPosition = new Vector3(8, 0, 0);
                    break;
                    case 3:
                    _cubeBackgroundSprite.transform.localPosition = new Vector3(0, 8, 0);
                    break;
                }
            }
            else {
                
                _cubeBackgroundSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition - _cubeBackgroundSprite.transform.localPosition * sniffHintFrameIndex / 30;
            }
            sniffHintFrameIndex++;
            if(sniffHintFrameIndex >= 30) {
                sniffHintTimes++;
                if(sniffHintTimes >= maxSniffHintTimes) {
                    sniffHintFlag = false;
                }
                else {
                    sniffHintFrameIndex = 0;
                }
            }
        }
    }

    void CheckDestroySniff(){
    }

    /// <summary>
    /// Squash-and-stretch over SNIFF_SHAKE_FRAME_COUNT frames with s = 1 − (20 − n) ×
    /// SNIFF_SHAKE_SCALE_STEP. Frames before BALL_SPOT_SCALE_5 widen x by (2 − s) and narrow y by
    /// s; later frames, renumbered from 0, swap the axes. The two factors always add up to 2.
    /// Without a fill sprite it returns without advancing the counter.
    /// </summary>
    void CheckTrappedShakeSniff() {
        if(_trappedFillSprite == null) {
            return;
        }
        // Both shake methods read and advance shakeSniffIndex, so a cube running both steps the
        // counter twice per frame.
        int _frameNumber = shakeSniffIndex % SNIFF_SHAKE_FRAME_COUNT;
        float _scale;
        if(_frameNumber >= BALL_SPOT_SCALE_5) {
            _frameNumber = _frameNumber - BALL_SPOT_SCALE_5;
            _scale = 1 - (20 - _frameNumber) * SNIFF_SHAKE_SCALE_STEP;
            _trappedFillSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * _scale,
                                                                GameEngine.GetInstance().tileHeight * (2 - _scale), 1);
        }
        else {
            _scale = 1 - (20 - (float)_frameNumber) * SNIFF_SHAKE_SCALE_STEP;
            _trappedFillSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * (2 - _scale),
                                                                GameEngine.GetInstance().tileHeight * _scale, 1);
        }
        shakeSniffIndex++;
    }

    /// <summary>
    /// Same squash-and-stretch as the trapped shake, applied to a child found by the name "Chain".
    /// When that child is missing it returns before advancing the counter.
    /// </summary>
    void CheckHoneyShakeSniff() {
        int _frameNumber = shakeSniffIndex % SNIFF_SHAKE_FRAME_COUNT;
        if(transform.Find("Chain") == null) {
            return;
        }
        float _scale;
        UISprite _spr = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        if(_frameNumber >= BALL_SPOT_SCALE_5) {
            _frameNumber = _frameNumber - BALL_SPOT_SCALE_5;
            _scale = 1 - (20 - _frameNumber) * SNIFF_SHAKE_SCALE_STEP;
            _spr.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * _scale,
                                                GameEngine.GetInstance().tileHeight * (2 - _scale), 1);
        }
        else {
            _scale = 1 - (20 - (float)_frameNumber) * SNIFF_SHAKE_SCALE_STEP;
            _spr.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * (2 - _scale),
                                                GameEngine.GetInstance().tileHeight * _scale, 1);
        }
        shakeSniffIndex++;
    }

}
