/*
 * Animates the board cube's obstacle overlays frame by frame and manages the chain sprites laid
 * over it. Each Update*Anim method scales its motion by Time.deltaTime, so it is meant to run once
 * per frame, and it returns at once unless _type is its obstacle. Most of them advance a frame
 * counter while a flag is set, then put back the saved original position or rotation and clear the
 * flag. The musk moves work as a pair: a Start method sets _muskMoveType and adds one to
 * GameEngine's MoveMuskNum, and UpdateMuskMove slides the sprite to the cube centre, calls
 * SniffFallJump and takes the one back off. The chain methods create or reuse child objects named
 * "Chain" and "Chain2" and set chainType, and the predicates only read muskType and chainType.
 */
using UnityEngine;
using System;
using System.Timers;


public partial class GameCube : MonoBehaviour {

    /// <summary>
    /// Begins a move of type 1: the musk sprite slides back to the cube centre while it flips
    /// around an axis that _muskMoveDirection picks.
    /// </summary>
    public void StartMuskMove()
    {
        // Returning here, before MoveMuskNum is raised, means the counter only counts moves that
        // UpdateMuskMove will later finish and take back off.
        if (transform.Find("MuskSprite") == null) return;
        GameObject muskSpriteObj = transform.Find("MuskSprite").gameObject;
        _muskSprite = muskSpriteObj.GetComponent(typeof(UISprite)) as UISprite;
        _muskMoveType = 1;
        _muskMoveFrameIndex = 0;
        // Type 1 sets the sprite back to this rotation on every frame before it applies the flip
        // angle, so the flip never builds on the last frame's rotation.
        _muskOrigRotation = _muskSprite.transform.localRotation;
        // Every increment here is matched by one decrement in UpdateMuskMove when the move ends,
        // so the engine can tell while any musk is still moving.
        GameEngine.GetInstance().MoveMuskNum++;
    }
    /// <summary>
    /// Begins a move of type 2, which only moves the sprite's position, so no starting rotation is
    /// saved.
    /// </summary>
    public void StartDMuskMove()
    {
        if (transform.Find("MuskSprite") == null) return;
        GameObject muskSpriteObj = transform.Find("MuskSprite").gameObject;
        _muskSprite = muskSpriteObj.GetComponent(typeof(UISprite)) as UISprite;
        _muskMoveType = 2;
        _muskMoveFrameIndex = 0;
        GameEngine.GetInstance().MoveMuskNum++;
    }
    /// <summary>
    /// Restarts the three-phase spin from frame zero. The rotation is reset first, so a spin
    /// started over in the middle of another one begins from rest.
    /// </summary>
    public void StartFlowerRotate()
    {
        _flowerRotateFrameIndex = 0;
        _flowerRotating = true;

        _cubeBackgroundSprite.transform.localRotation = origRotation;
    }

    /// <summary>
    /// The spin advances one frame per call and has three phases. Frames 1 to 30 turn at
    /// FLOWER_ROATE_STEP degrees per second. Frames 31 to 45 turn back at 300 degrees per second.
    /// From frame 46 up to BOWLING_SHAKE_FRAME_COUNT it turns at FLOWER_ROATE_STEP again. On the
    /// next frame the sprite snaps back to origRotation.
    /// </summary>
    public void UpdateFlowerRotate()
    {
        if (_flowerRotating)
        {
            _flowerRotateFrameIndex++;
            if (_flowerRotateFrameIndex <= 30)
            {
                // first step
                _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), FLOWER_ROATE_STEP * Time.deltaTime);
            }
            else if (_flowerRotateFrameIndex <= 45)
            {
                // second step
                _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), -300 * Time.deltaTime);
            }
            else if (_flowerRotateFrameIndex <= BOWLING_SHAKE_FRAME_COUNT)
            {
                // third step
                _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), FLOWER_ROATE_STEP * Time.deltaTime);
            }
            else
            {
                // Snapping to origRotation at the end wipes out any small error left over from the
                // deltaTime-based turning.
                _cubeBackgroundSprite.transform.localRotation = origRotation;
                _flowerRotating = false;
            }
        }
    }

    /// <summary>
    /// Shows the washer's level on every frame. Level 1 is still. Levels 2 and 3 spin the washer
    /// sprite and jitter the background scale, and level 3 has twice the speed and twice the
    /// jitter. Any other level leaves the sprites as they are.
    /// </summary>
    public void UpdateWasherAnim()
    {
        if (_type != TYPE_WASHER) return;

        switch (_washerLevel)
        {
            case 1:
                {
                    _washerSprite.transform.localRotation = _washerOrigRotation;
                    // Level 1 sets both transforms back to rest, so a washer that drops to level 1
                    // stops spinning and wobbling on its next frame.
                    _cubeBackgroundSprite.transform.localScale = new Vector3(80, 80, 1.0F);
                    break;
                }
            case 2:
                {
                    // Turns at 1000 degrees per second about -Z, so at 60 frames per second each
                    // frame adds about 16.7 degrees.
                    _washerSprite.transform.Rotate(new Vector3(0, 0, -1), 1000 * Time.deltaTime);
                    // The integer Random.Range leaves out its upper bound, so each axis here gets
                    // an offset from -2 to 1. The X and Y offsets are drawn apart, so the sprite
                    // stretches unevenly.
                    _cubeBackgroundSprite.transform.localScale = new Vector3(
                        SNIFF_SHAKE_FRAME_COUNT + UnityEngine.Random.Range(-2, 2),
                        SNIFF_SHAKE_FRAME_COUNT + UnityEngine.Random.Range(-2, 2),
                        1.0F);
                    break;
                }
            case 3:
                {
                    _washerSprite.transform.Rotate(new Vector3(0, 0, -1), 2000 * Time.deltaTime);
                    _cubeBackgroundSprite.transform.localScale = new Vector3(
                        SNIFF_SHAKE_FRAME_COUNT + UnityEngine.Random.Range(-4, 4),
                        SNIFF_SHAKE_FRAME_COUNT + UnityEngine.Random.Range(-4, 4),
                        1.0F);
                    break;
                }
        }

    }

    /// <summary>
    /// Shakes the bear while _bearShakeFlag is set, and on every call updates the four-tier life
    /// bar from BearMaxLevel and _bearLevel.
    /// </summary>
    public void UpdateBearAnim()
    {
        if (_type != TYPE_BEAR) return;

        // The new position is drawn around _bearOrigPosition, not around the current one, so the
        // shake never drifts away from where it started.
        if (_bearShakeFlag)
        {
            _bearFrameIndex++;
            if (_bearFrameIndex % 2 == 0)
            {
                _cubeBackgroundSprite.transform.localPosition = new Vector3(
                    _bearOrigPosition.x + UnityEngine.Random.Range(-_bearShakeGap, _bearShakeGap),
                    _bearOrigPosition.y + UnityEngine.Random.Range(-_bearShakeGap, _bearShakeGap),
                    _bearOrigPosition.z
                );
                // The shake range only gets smaller on the frames that move the sprite, by 1 unit
                // per second of deltaTime.
                _bearShakeGap -= 1 * Time.deltaTime;
            }

            // When the shake ends the sprite goes back to its original position, and the flag
            // stops the shake block from running again.
            if (_bearFrameIndex > BEAR_SHAKE_FRAME_COUNT)
            {
                _cubeBackgroundSprite.transform.localPosition = _bearOrigPosition;
                _bearShakeFlag = false;
            }

        }

        // The backgrounds of the tiers show only up to the bear's maximum level: 10 shows tier 1,
        // 20 shows tier 2, 30 shows tier 3, and the BALL_SPOT_SCALE_5 value shows tier 4.
        _bearLifeBarBg_4.alpha = (BearMaxLevel >= BALL_SPOT_SCALE_5) ? 1 : 0;
        _bearLifeBarBg_3.alpha = (BearMaxLevel >= 30) ? 1 : 0;
        _bearLifeBarBg_2.alpha = (BearMaxLevel >= 20) ? 1 : 0;
        _bearLifeBarBg_1.alpha = (BearMaxLevel >= 10) ? 1 : 0;
        // The fill of a tier above the maximum level is hidden as well. Tier 1's fill is never
        // hidden here.
        if (BearMaxLevel < BALL_SPOT_SCALE_5)
        {
            _bearLifeBarFg_4.alpha = 0;
        }
        if (BearMaxLevel < 30)
        {
            _bearLifeBarFg_3.alpha =  0;
        }
        if (BearMaxLevel < 20)
        {
            _bearLifeBarFg_2.alpha = 0;
        }

        // Each tier covers 10 levels. With _bearLevel 25 the targets are 2.5, 1.5, 0.5 and -0.5,
        // so tiers 1 and 2 stay full, tier 3 drains to half and tier 4 drains to empty.
        float rate1 = _bearLevel*1.0F/10;
        float rate2 = (_bearLevel-10)*1.0F/10;
        float rate3 = (_bearLevel-20)*1.0F/10;
        float rate4 = (_bearLevel-30)*1.0F/10;

        // The fills only drain, at 0.1 per second, down toward their targets. Nothing here raises
        // a fill again if _bearLevel goes up.
        if (_bearLifeBarFg_1.fillAmount > rate1)
        {
            _bearLifeBarFg_1.fillAmount -= 0.1f * Time.deltaTime;
        }
        if (_bearLifeBarFg_2.fillAmount > rate2)
        {
            _bearLifeBarFg_2.fillAmount -= 0.1f * Time.deltaTime;
        }
        if (_bearLifeBarFg_3.fillAmount > rate3)
        {
            _bearLifeBarFg_3.fillAmount -= 0.1f * Time.deltaTime;
        }
        if (_bearLifeBarFg_4.fillAmount > rate4)
        {
            _bearLifeBarFg_4.fillAmount -= 0.1f * Time.deltaTime;
        }


    }

    /// <summary>
    /// Shakes the pan while _panShakeFlag is set, and shows one fewer of its six ball sprites with
    /// each step of _panLevel.
    /// </summary>
    public void UpdatePanAnim()
    {
        if (_type != TYPE_PAN) return;

        if (_panShakeFlag)
        {
            _panFrameIndex++;
            // The pan moves on every third frame, which makes its shake coarser than the bear's,
            // which moves on every other frame.
            if (_panFrameIndex % 3 == 0)
            {
                _cubeBackgroundSprite.transform.localPosition = new Vector3(
                    _panOrigPosition.x + UnityEngine.Random.Range(-_panShakeGap, _panShakeGap),
                    _panOrigPosition.y + UnityEngine.Random.Range(-_panShakeGap, _panShakeGap),
                    _panOrigPosition.z
                );

                // Each of the six ball sprites jitters only along X, within half the pan's range,
                // around its own saved position.
                for (int i = 0; i < 6; i++)
                {
                    _panSprites[i].transform.localPosition = new Vector3(
                        _panBallOrigPosition[i].x + UnityEngine.Random.Range(-_panShakeGap / 2, _panShakeGap / 2),
                        _panBallOrigPosition[i].y,
                        _panBallOrigPosition[i].z);
                }

                _panShakeGap -= 1 * Time.deltaTime;
            }

            // The pan's shake lasts a fixed 90 frames. After that the background goes back to its
            // original position.
            if (_panFrameIndex > 90)
            {
                _cubeBackgroundSprite.transform.localPosition = _panOrigPosition;
                _panShakeFlag = false;
            }

        }

        // All the balls are made visible first, so any that an earlier level hid show up again
        // before the loop below hides the right ones for now.
        for (int i = 0; i < 6; i++)
        {
            _panSprites[i].alpha = 1f;
        }

        // With _panLevel 1 the loop starts at index 6 and hides none. With _panLevel 3 it hides
        // indices 4 and 5. With _panLevel 7 it hides all six.
        for (int i = (7-_panLevel); i< 6;i++)
        {
            _panSprites[i].alpha = 0f;
        }

    }

    /// <summary>
    /// Shakes the bowling obstacle while _bowlingShakeFlag is set and hides its ten pin sprites one
    /// at a time as _bowlingLevel goes up.
    /// </summary>
    public void UpdateBowlingAnim()
    {
        if (_type != TYPE_BOWLING) return;

        if (_bowlingShakeFlag)
        {
            _bowlingFrameIndex++;
            if (_bowlingFrameIndex % 3 == 0)
            {
                _cubeBackgroundSprite.transform.localPosition = new Vector3(
                    _bowlingOrigPosition.x + UnityEngine.Random.Range(-_bowlingShakeGap, _bowlingShakeGap),
                    _bowlingOrigPosition.y + UnityEngine.Random.Range(-_bowlingShakeGap, _bowlingShakeGap),
                    _bowlingOrigPosition.z
                );
                for (int i = 0; i < 10; i++)
                {
                    _bowlingBallSprites[i].transform.localPosition = new Vector3(
                        _bowlingBallOrigPosition[i].x + UnityEngine.Random.Range(-_bowlingShakeGap / 2, _bowlingShakeGap / 2),
                        _bowlingBallOrigPosition[i].y + UnityEngine.Random.Range(-_bowlingShakeGap / 2, _bowlingShakeGap / 2),
                        _bowlingBallOrigPosition[i].z
                    );
                    // Each pin goes back to its saved rotation before it gets a random tilt of up
                    // to two degrees either way, so the tilts never add up from one shaking frame
                    // to the next.
                    _bowlingBallSprites[i].transform.localRotation = _bowlingBallOrigRotation;
                    _bowlingBallSprites[i].transform.Rotate(new Vector3(0, 0, 1), UnityEngine.Random.Range(-2.0f, 2.0f));
                }
                _bowlingShakeGap -= 1 * Time.deltaTime;
            }

            // After BOWLING_SHAKE_FRAME_COUNT frames only the background goes back to its original
            // position. The pins stay where the last shaking frame put them.
            if (_bowlingFrameIndex > BOWLING_SHAKE_FRAME_COUNT)
            {
                _cubeBackgroundSprite.transform.localPosition = _bowlingOrigPosition;
                _bowlingShakeFlag = false;
            }

        }

        // As with the pan, every pin is shown again first so that only the current level's pins
        // end up hidden.
        for (int i = 0; i < 10; i++)
        {
            _bowlingBallSprites[i].alpha = 1f;
        }

        // The loop hides the pins from index 0 up to _bowlingLevel-2. Level 1 hides none, and
        // level 4 hides pins 0, 1 and 2.
        for (int i = 1; i < _bowlingLevel; i++)
        {
            _bowlingBallSprites[i - 1].alpha = 0f;
        }


    }

    /// <summary>
    /// Spins the windmill with a speed that falls off over time. Whatever code raises
    /// _windmillRotateSpeed sets off a burst that slows back down to the minimum.
    /// </summary>
    public void UpdateWindmillAnim()
    {
        if (_type != TYPE_WINDMILL && _type != TYPE_WINDMILL2) return;

        // The speed drops by WINDMILL_ROTATE_MINUSE_ACC per second and is held at
        // WINDMILL_ROTATE_MIN_SPEED, so the windmill never stops and never turns backward.
        _windmillRotateSpeed -= WINDMILL_ROTATE_MINUSE_ACC * Time.deltaTime;
        if (_windmillRotateSpeed < WINDMILL_ROTATE_MIN_SPEED)
        {
            _windmillRotateSpeed = WINDMILL_ROTATE_MIN_SPEED;
        }

        _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), _windmillRotateSpeed * Time.deltaTime);
        
        // The wrapper takes the background's rotation after the turn, so everything under it turns
        // along with the windmill.
        _windmillWrapperObj.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;


    }


    /// <summary>
    /// Makes the UFO wobble with a new random tilt on every frame.
    /// </summary>
    public void UpdateUFO2Anim()
    {
        if (_type != TYPE_UFO2) return;

        if (_cubeBackgroundSprite == null)
        {
            // The background sprite is looked up here when it is missing, so this can run before
            // the reference has been set anywhere else.
            _cubeBackgroundSprite = transform.Find("Background").GetComponent(typeof(UISprite)) as UISprite;
        }

        // Resetting to origRotation before each random tilt keeps the wobble within six degrees of
        // rest instead of letting it add up into a spin.
        _cubeBackgroundSprite.transform.localRotation = origRotation;
        _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), UnityEngine.Random.Range(-6f, 6f));
    }


    /// <summary>
    /// Shows the ball-spot level as a background wobble and a spot sprite whose speed grows with
    /// _ballSpotLevel.
    /// </summary>
    public void UpdateBallSpotAnim()
    {
        if (_type != TYPE_BALL_SPOT) return;

        switch (_ballSpotLevel)
        {
            case 1:
                {
                    // At level 1 the background is at rest and the spot is hidden, but the
                    // rotation below still turns the hidden sprite.
                    _cubeBackgroundSprite.transform.localScale = new Vector3(80, 80, 1.0F);
                    _ballSpotSprite.alpha = 0.0f;
                    break;
                }
            case 2:
                {
                    _cubeBackgroundSprite.transform.localScale = new Vector3(
                        SNIFF_SHAKE_FRAME_COUNT + UnityEngine.Random.Range(-2, 2),
                        SNIFF_SHAKE_FRAME_COUNT + UnityEngine.Random.Range(-2, 2),
                        1.0F);

                    _ballSpotSprite.alpha = 1.0f;
                    break;
                }
            case 3:
                {
                    _cubeBackgroundSprite.transform.localScale = new Vector3(
                        SNIFF_SHAKE_FRAME_COUNT + UnityEngine.Random.Range(-4, 4),
                        SNIFF_SHAKE_FRAME_COUNT + UnityEngine.Random.Range(-4, 4),
                        1.0F);
                    _ballSpotSprite.alpha = 1.0f;
                    break;
                }
        }
        
        // Turns at 360 * level / 3 degrees per second: 120 at level 1, 240 at level 2 and 360 at
        // level 3.
        _ballSpotSprite.transform.Rotate(new Vector3(0, 0, -1), 360 * Time.deltaTime * _ballSpotLevel / 3);

    }

    /// <summary>
    /// Spins the TYPE_PIGGY1 sprite at 90 degrees per second and hides the piggy sprite on treasure
    /// cubes.
    /// </summary>
    public void UpdatePiggyAnim()
    {
        if (_type == TYPE_PIGGY1)
        {
            _piggySprite.transform.Rotate(new Vector3(0, 0, -1), 90 * Time.deltaTime);
        }
        else if(_type == TYPE_TRESURE1 || _type ==TYPE_TRESURE2)
        {
            // The null check is only on the treasure path. The TYPE_PIGGY1 path expects
            // _piggySprite to be set already.
            if (_piggySprite != null)
            {
                _piggySprite.alpha = 0;
            }
        }
    }

    /// <summary>
    /// Moves the musk one frame along its current path. _muskMoveType 1 takes
    /// MUSK_MOVE_FRAME_NORMAL frames with a flip, 2 takes 50 frames with a lift toward the top, and
    /// 0 does nothing.
    /// </summary>
    public void UpdateMuskMove()
    {
        if (_muskMoveType == 1)
        {
            _muskMoveFrameIndex++;

            // The end check runs before the division below, so the divisor MUSK_MOVE_FRAME_NORMAL
            // - frame index is always at least 1.
            if (_muskMoveFrameIndex >= MUSK_MOVE_FRAME_NORMAL)
            {
                _muskSprite.transform.localPosition = new Vector3(0, 0, 0);
                // SniffFallJump runs once, after the sprite is back at the centre, and then the
                // move type goes back to 0 so later calls do nothing.
                SniffFallJump();
                _muskMoveType = 0;

                _muskSprite.transform.localRotation = _muskOrigRotation;
                // This decrement undoes the increment made in StartMuskMove.
                GameEngine.GetInstance().MoveMuskNum--;
                return;
            }

            _muskSprite.transform.localRotation = _muskOrigRotation;
            // Taking away the remaining offset divided by the remaining frames gives a straight,
            // even glide. With 10 frames and an offset of 90 at frame 1, each frame takes off 10
            // until it reaches zero.
            _muskSprite.transform.localPosition -= _muskSprite.transform.localPosition / (MUSK_MOVE_FRAME_NORMAL - _muskMoveFrameIndex);
            // Direction 1 flips around Y, the horizontal flip, and any other value flips around X.
            if (this._muskMoveDirection == 1)
            {
                // The angle comes from the frame index alone and does not add up, because the
                // rotation was reset just above. Frame 13 gives 90 degrees and frame 26 gives 180.
                _muskSprite.transform.Rotate(new Vector3(0, 1, 0), 180f * _muskMoveFrameIndex / 26);
            }
            else
            {
                _muskSprite.transform.Rotate(new Vector3(1, 0, 0), 180f * _muskMoveFrameIndex / 26);
            }
        }
        else if (_muskMoveType == 2)
        {
            _muskMoveFrameIndex++;

            // The type-2 move always lasts 50 frames, no matter what MUSK_MOVE_FRAME_NORMAL is.
            if (_muskMoveFrameIndex >= 50)
            {
                _muskSprite.transform.localPosition = new Vector3(0, 0, 0);
                SniffFallJump();
                _muskMoveType = 0;

                GameEngine.GetInstance().MoveMuskNum--;
                return;
            }

            // The same even glide as type 1, spread over 50 frames.
            _muskSprite.transform.localPosition -= _muskSprite.transform.localPosition / (50 - _muskMoveFrameIndex);

            // The lift is largest at the start and gets smaller: 49 units at frame 1 and 1 unit at
            // frame 49, added on top of the glide.
            float offsetY = 1.0f * (50 - _muskMoveFrameIndex);

            // The top bound is the y of the highest row, taken from the engine's tile height and
            // row count. Adding the parent's y puts the sprite on the same scale.
            float topBoundH =GameEngine.GetInstance().tileHeight * (GameEngine.GetInstance().row-1);

            // When the lift would carry the sprite above the top row, y is set so the sprite sits
            // right on the top row.
            if (_muskSprite.transform.localPosition.y+offsetY+_muskSprite.transform.parent.localPosition.y > topBoundH)
            {
                _muskSprite.transform.localPosition = new Vector3(
                    _muskSprite.transform.localPosition.x,
                    (topBoundH - _muskSprite.transform.parent.localPosition.y),
                     _muskSprite.transform.localPosition.z);
            }
            else
            {
                _muskSprite.transform.localPosition = new Vector3(
                    _muskSprite.transform.localPosition.x,
                    (_muskSprite.transform.localPosition.y + offsetY),
                    _muskSprite.transform.localPosition.z);
            }
        }
    }
    





    /// <summary>
    /// Each musk predicate compares muskType against one constant.
    /// </summary>
    public bool IsMuskSpreadIce()
    {
        if (muskType == MUSK_TYPE_SPREAD)
        {
            return true;
        }
        return false;
    }

    public bool IsMusk1()
    {
        if (muskType == MUSK_TYPE_1)
        {
            return true;
        }
        return false;
    }

    public bool IsMusk2()
    {
        if (muskType == MUSK_TYPE_2)
        {
            return true;
        }
        return false;
    }

    public bool IsMusk3()
    {
        if (muskType == MUSK_TYPE_3)
        {
            return true;
        }
        return false;
    }

    public bool IsDMusk()
    {
        if (muskType == MUSK_TYPE_D)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for every musk kind checked above, including the spread kind and the D kind.
    /// </summary>
    public bool IsMusked()
    {
        if (muskType == MUSK_TYPE_1
            || muskType == MUSK_TYPE_2
            || muskType == MUSK_TYPE_3
            || muskType == MUSK_TYPE_D
            || muskType == MUSK_TYPE_SPREAD)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Puts a type-1 chain on this cube. The five numbered chain methods and the honey method
    /// follow the same steps, with only the sprite name and chainType changed.
    /// </summary>
    public void EnableChain1()
    {
        
        UISprite sprite;
        // An existing "Chain" child is reused, so calling this again or moving to another chain
        // level never stacks up duplicate overlays.
        if (transform.Find("Chain") == null)
        {
            GameObject newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            // The new child is scaled to the tile size so the chain sprite covers the whole cell.
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            // The name "Chain" is how the Enable methods and DisableChain find this object again
            // later.
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }
        // A negative index means no variant has been picked yet. Random.Range(1, 6) picks 1 to 5,
        // and that choice is kept for every later chain level on this cube.
        if (_cubeRandomIndex < 0)
        {
            _cubeRandomIndex = UnityEngine.Random.Range(1, 6);

        }

        // With index 3 the sprite becomes "Chain1-3".
        sprite.spriteName = "Chain1-" + _cubeRandomIndex;

        // chainType records the level that the predicates below read. The sprite only shows it.
        chainType = CUBE_CHAIN_TYPE_1;
    }

    /// <summary>
    /// Same steps as EnableChain1 with the "Chain2-" prefix. The child object is still named
    /// "Chain", not "Chain2".
    /// </summary>
    public void EnableChain2()
    {
        
        UISprite sprite;

        if (transform.Find("Chain") == null)
        {
            GameObject newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }

        if (_cubeRandomIndex < 0)
        {
            _cubeRandomIndex = UnityEngine.Random.Range(1, 6);

        }

        sprite.spriteName = "Chain2-" + _cubeRandomIndex;

        chainType = CUBE_CHAIN_TYPE_2;
    }

    /// <summary>
    /// Same steps with the "Chain3-" prefix and the shared random variant.
    /// </summary>
    public void EnableChain3()
    {
        
        UISprite sprite;

        if (transform.Find("Chain") == null)
        {
            GameObject newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }

        if (_cubeRandomIndex < 0)
        {
            _cubeRandomIndex = UnityEngine.Random.Range(1, 6);

        }

        sprite.spriteName = "Chain3-" + _cubeRandomIndex;

        chainType = CUBE_CHAIN_TYPE_3;
    }

    /// <summary>
    /// Same steps with the "Chain4-" prefix.
    /// </summary>
    public void EnableChain4()
    {
        
        UISprite sprite;

        if (transform.Find("Chain") == null)
        {
            GameObject newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }

        if (_cubeRandomIndex < 0)
        {
            _cubeRandomIndex = UnityEngine.Random.Range(1, 6);
        }

        sprite.spriteName = "Chain4-" + _cubeRandomIndex;

        chainType = CUBE_CHAIN_TYPE_4;
    }

    /// <summary>
    /// Same steps with the "Chain5-" prefix.
    /// </summary>
    public void EnableChain5()
    {
        
        UISprite sprite;

        if (transform.Find("Chain") == null)
        {
            GameObject newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }

        if (_cubeRandomIndex < 0)
        {
            _cubeRandomIndex = UnityEngine.Random.Range(1, 6);

        }

        sprite.spriteName = "Chain5-" + _cubeRandomIndex;

        chainType = CUBE_CHAIN_TYPE_5;
    }

    /// <summary>
    /// Honey has a single fixed sprite, so it neither uses nor sets _cubeRandomIndex.
    /// </summary>
    public void EnableChainHoney()
    {
        
        UISprite sprite;

        if (transform.Find("Chain") == null)
        {
            GameObject newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }

        sprite.spriteName = "CubeHoney";

        chainType = CUBE_CHAIN_TYPE_HONEY;
    }

    /// <summary>
    /// A cloud chain uses two children: "Chain" for the top layer, which shows the cloud level, and
    /// "Chain2" for a shared bottom layer.
    /// </summary>
    public void EnableChainCloud1()
    {

        UISprite sprite;
        GameObject newChain;
        if (transform.Find("Chain") == null)
        {
            newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }
        // Only the top sprite changes between cloud levels 1, 2 and 3.
        sprite.spriteName = "CloudChain1";
        //bottom
        if (transform.Find("Chain2") == null)
        {
            // The bottom layer is found or created in the same way, under the name "Chain2", which
            // DisableChain also removes.
            newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain2";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain2").GetComponent(typeof(UISprite)) as UISprite;
        }
        sprite.spriteName = "CloudChainBottom";
        // The depth setting is what puts this layer at the cloud-bottom depth. The top layer keeps
        // the prefab's depth.
        sprite.depth = DEPTH_CLOUD_CHAIN_BOTTOM;

        chainType = CUBE_CHAIN_TYPE_CLOUD1;
    }

    /// <summary>
    /// Same as EnableChainCloud1 except for the top sprite name and the chainType level.
    /// </summary>
    public void EnableChainCloud2()
    {

        UISprite sprite;
        GameObject newChain;
        if (transform.Find("Chain") == null)
        {
            newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }

        sprite.spriteName = "CloudChain2";
        //bottom
        if (transform.Find("Chain2") == null)
        {
            newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain2";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain2").GetComponent(typeof(UISprite)) as UISprite;
        }
        sprite.spriteName = "CloudChainBottom";
        sprite.depth = DEPTH_CLOUD_CHAIN_BOTTOM;

        chainType = CUBE_CHAIN_TYPE_CLOUD2;
    }

    /// <summary>
    /// Same as EnableChainCloud1 except for the top sprite name and the chainType level.
    /// </summary>
    public void EnableChainCloud3()
    {
        UISprite sprite;
        GameObject newChain;
        if (transform.Find("Chain") == null)
        {
            newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }
        sprite.spriteName = "CloudChain3";


        //bottom
        if (transform.Find("Chain2") == null)
        {
            newChain = Instantiate(FruitChainPrefab) as GameObject;
            newChain.transform.parent = this.transform;
            newChain.transform.localPosition = new Vector3(
                0,
                0,
                0
                );
            newChain.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight,
                1);
            newChain.name = "Chain2";
            sprite = newChain.GetComponent(typeof(UISprite)) as UISprite;

        }
        else
        {
            sprite = transform.Find("Chain2").GetComponent(typeof(UISprite)) as UISprite;
        }
        sprite.spriteName = "CloudChainBottom";
        sprite.depth = DEPTH_CLOUD_CHAIN_BOTTOM;

        chainType = CUBE_CHAIN_TYPE_CLOUD3;
    }

    /// <summary>
    /// Removes whichever of the "Chain" and "Chain2" children are there, so one call clears both
    /// the single-layer and the two-layer chains.
    /// </summary>
    public void DisableChain()
    {

        if (transform.Find("Chain") == null)
        {
        }
        else
        {
            GameObject objChain = transform.Find("Chain").gameObject;
            Destroy(objChain);
        }

        if (transform.Find("Chain2") == null)
        {
        }
        else
        {
            GameObject objChain = transform.Find("Chain2").gameObject;
            Destroy(objChain);
        }

        chainType = CUBE_CHAIN_TYPE_NONE;

        // The top banner is refreshed after chainType is cleared, so whatever it reads sees that
        // this cube has no chain.
        GameTopBannerView.GetInstance().UpdateTargetObj();

        return;
    }




    /// <summary>
    /// The chain predicates each compare chainType against fixed constants.
    /// </summary>
    public bool IsChain1()
    {
        if (chainType == CUBE_CHAIN_TYPE_1)
        {
            return true;
        }
        return false;
    }

    public bool IsChain2()
    {
        if (chainType == CUBE_CHAIN_TYPE_2)
        {
            return true;
        }
        return false;
    }

    public bool IsChain3()
    {
        if (chainType == CUBE_CHAIN_TYPE_3)
        {
            return true;
        }
        return false;
    }

    public bool IsChain4()
    {
        if (chainType == CUBE_CHAIN_TYPE_4)
        {
            return true;
        }
        return false;
    }

    public bool IsChain5()
    {
        if (chainType == CUBE_CHAIN_TYPE_5)
        {
            return true;
        }
        return false;
    }

    public bool IsChainHoney()
    {
        if (chainType == CUBE_CHAIN_TYPE_HONEY)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for any of the three cloud levels, which are the chains that use two layers.
    /// </summary>
    public bool IsCloudChained()
    {
        if (chainType == CUBE_CHAIN_TYPE_CLOUD1 ||
            chainType == CUBE_CHAIN_TYPE_CLOUD2 ||
            chainType == CUBE_CHAIN_TYPE_CLOUD3)
        {
            return true;
        }

        return false;
    }

    public bool IsChainCloud1()
    {
        if (chainType == CUBE_CHAIN_TYPE_CLOUD1)
        {
            return true;
        }

        return false;
    }

    public bool IsChainCloud2()
    {
        if (chainType == CUBE_CHAIN_TYPE_CLOUD2)
        {
            return true;
        }

        return false;
    }

    public bool IsChainCloud3()
    {
        if (chainType == CUBE_CHAIN_TYPE_CLOUD3)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Covers only the five numbered chains, and leaves out honey and cloud.
    /// </summary>
    public bool IsChainedSingle()
    {
        if (chainType == CUBE_CHAIN_TYPE_2 ||
            chainType == CUBE_CHAIN_TYPE_1 ||
            chainType == CUBE_CHAIN_TYPE_3 ||
            chainType == CUBE_CHAIN_TYPE_4 ||
            chainType == CUBE_CHAIN_TYPE_5)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for every chain type set by the Enable methods above, and false only for
    /// CUBE_CHAIN_TYPE_NONE or any value that is not listed.
    /// </summary>
    public bool IsChained()
    {
        if (chainType == CUBE_CHAIN_TYPE_2 ||
            chainType == CUBE_CHAIN_TYPE_1 ||
            chainType == CUBE_CHAIN_TYPE_3 ||
            chainType == CUBE_CHAIN_TYPE_4 ||
            chainType == CUBE_CHAIN_TYPE_5 ||
            chainType == CUBE_CHAIN_TYPE_HONEY ||
            chainType == CUBE_CHAIN_TYPE_CLOUD1 ||
            chainType == CUBE_CHAIN_TYPE_CLOUD2 ||
            chainType == CUBE_CHAIN_TYPE_CLOUD3)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Gives read-only access to _bombCounter. Nothing in these methods changes it.
    /// </summary>
    public int GetBombCounter()
    {
        return _bombCounter;
    }

}
