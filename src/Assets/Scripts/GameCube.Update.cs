/*
 * Runs one grid piece of a match-style board each frame. Decorative animations, the colour-change
 * fade and the bomb-label fade always run first. Update then returns early whenever the shared
 * GameEngine singleton reports a board-wide activity such as pause, view scrolling, destroying, or
 * flying powers, props, eggs or beans. Only when nothing blocks does the piece advance its own
 * pending timers (diamond gather, slide, destroy, fall), its reinit flight and its step-by-step
 * movement toward its cell, which ends by reporting the cell back to GameEngine. The Sniff*
 * starters pick one numbered bounce effect held in _sniff; CheckSniff is called on most early
 * exits and at the end of Update.
 */
using UnityEngine;
using System;

public partial class GameCube : MonoBehaviour    
{
    /// <summary>
    /// The animation updates and fades come before the pause check, so they keep playing while the
    /// game is paused; everything after the gates waits for the board to settle.
    /// </summary>
    void Update()
    {
        if(testCube && testLabel != null) 
        {
            // Debug label text, e.g. "[3,5]False" for a resting piece at column 3, row 5.
            testLabel.text = "[" + _xCo + "," + _yCo  + "]" + _moving.ToString();
        }
        UpdateFishCubeAnims();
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
        // Colour change runs in two phases of 0.1 alpha per frame. It fades out over about 10
        // frames, picks a new type at zero alpha, then fades back in over about 10 more.
        if(_colorTypeChanging)
        {
            if(_colorTypeChangingDownFlag)
            {
                _cubeBackgroundSprite.alpha -= 0.1f;
                if(_cubeBackgroundSprite.alpha <= 0)
                {
                    // Only ordinary colour types (1.._cubeTypeCount) are re-rolled; a special type
                    // above that range still fades out and in but keeps its type. Random.Range
                    // with ints excludes the upper bound, hence the +1: with 5 types the result is
                    // 1 to 5.
                    if(_type <= GameEngine.GetInstance()._cubeTypeCount)
                    {
                        _type = UnityEngine.Random.Range(1, GameEngine.GetInstance()._cubeTypeCount+1);
                        _colorTypeChangedFlag = true;
                        SetCubeType(_type);    
                    }
                     
                    _colorTypeChangingDownFlag = false;
                }
            }
            else
            {
                _cubeBackgroundSprite.alpha += 0.1f;
                if(_cubeBackgroundSprite.alpha >= 1.0f)
                {
                    _colorTypeChanging = false;
                    // CubeColorChangingNum drops for every finished fade, but
                    // CubeColorTypeChangingNum only when a new type was actually chosen. When the
                    // last such piece finishes, power tips are recomputed for the whole board.
                    GameEngine.GetInstance().CubeColorChangingNum--;
                    _colorTypeChangingDownFlag = false;
                    if(_colorTypeChangedFlag)
                    {
                        GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
                        GameEngine.GetInstance().NotifyPendingCheckIfCanSwitch();
                        _colorTypeChangedFlag = false;
                        GameEngine.GetInstance().CubeColorTypeChangingNum--;
                        if(GameEngine.GetInstance().CubeColorTypeChangingNum <= 0)
                        {
                            GameEngine.GetInstance().UpdateAllCubesPowerTips();
                            
                        }
                    }
                }
            }
        }

		// && binds tighter than ||, so this reads as: trapped and of trapped type 1 or 2.
		if(_trapped && _trappedType == 1 || _trapped && _trappedType == 2)
        {
            CheckTrappedShakeSniff();
        }

        if(IsChainHoney() == true)
        {
            CheckHoneyShakeSniff();
        }

        // Bomb counter label: fade out, swap in the new counter text at zero alpha, then fade in.
        // The up block below runs in the same frame the down phase ends, so there is no idle frame
        // between phases.
        if(_bombLabelDownFlag)
        {
            _bombCounterLabel.alpha -= BOMB_LABEL_ALPHA_STEP;
            if(_bombCounterLabel.alpha <= 0)
            {
                _bombLabelDownFlag = false;
                _bombLabelUpFlag = true;
                _bombCounterLabel.text = _bombCounter.ToString();
            }
        } 

        if(_bombLabelUpFlag)
        {
            _bombCounterLabel.alpha += BOMB_LABEL_ALPHA_STEP;
            if(_bombCounterLabel.alpha >= 1)
            {
                _bombLabelUpFlag = false;
                // The bomb only destroys itself after the label has fully reappeared showing a
                // counter of zero or less.
                if(_bombCounter <= 0)
                {
                    DestroyMeBomb(false);
                }
            }
        }

        // Counts every frame, including paused ones, because it sits before all the early returns.
        _powerFrameIndex++;

        // Pause returns without CheckSniff, so running bounce effects freeze. Most other gates
        // below call CheckSniff first, so effects keep animating while the piece's own logic
        // waits.
        if(GameEngine.GetInstance().IsGamePause() == true)
        {
            return;
        }
        if(GameEngine.GetInstance().IsViewWindowMoving() == true)
        {
            CheckSniff();
            return;
        }
        // A moving musk also freezes bounce effects, because this gate skips CheckSniff.
        if(GameEngine.GetInstance().HaveMuskMoving() == true)
        {
            return;
        }
        if(GameEngine.GetInstance().DestroyingCubes == true)
        {
            CheckSniff();
            return;
        }
        if(GameEngine.GetInstance().FishPowerDisplaying == true)
        {
            CheckSniff();
            return;
        }
        if(GameEngine.GetInstance().IsCubeArrowMoving() == true)
        {
            CheckSniff();
            return;
        }
        // Flying power pieces only block the piece when no splash is in progress.
        if(GameEngine.GetInstance().HavePowerPieceFlying() == true && GameEngine.GetInstance().Splashing == false)
        {
            CheckSniff();
            return;     
        }
        

        // A negative coordinate means the piece has no board cell, so none of the pending timers
        // or movement apply.
        if(_xCo < 0 || _yCo < 0)
        {
            return;
        }


        bool debugSniff = false;
        if(debugSniff)
        {
            Debug.Log("GameCUbe  Update  enter ");
        }
        // The counter only advances on frames that pass the gates above, so the gather fires on
        // the 13th unblocked frame after being armed.
        if(_pendingDiamondGather)
        {
            _pendingDiamondFrameIndex++;
            if(_pendingDiamondFrameIndex > 12)
            {
                DiamondGather();
                _pendingDiamondGather = false;
            }
        }

        // Slide fires at exactly frame 12 + _delayFrames. The old cell is reported destroyed
        // (passing itself as both cell and source), then the piece adopts its pending coordinates
        // and starts moving there.
        if(_pendingSlide)
        {
            _pendingSlideFrameIndex++;
            if(_pendingSlideFrameIndex == 12 + _delayFrames)
            {
                _pendingSlide = false;
                GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _xCo, _yCo);
                _xCo = _pendingSlideX;
                _yCo = _pendingSlideY;
                StartMove(1);
                
            }
        }

        // A pending destroy always ends Update here, so falling and movement are not processed for
        // a dying piece. The effect plays at frame 4 + _delayFrames and the engine is notified at
        // frame 12 + _delayFrames.
        if(_pendingDestroy)
        {
            bool chainFlag=false;
            _pendingDestroyFrameCount++;
            if(_pendingDestroyFrameCount == 4 + _delayFrames)
            {
                // Types 32 to 35 go to the last egg when one exists. The egg piece itself is
                // marked to grow and reported as a trapped piece destroyed. Any other such piece
                // removes itself and launches an egg bullet of its own type toward that egg.
                if(_type == 32 ||
                    _type == 33 || 
                    _type == 34 || 
                    _type == 35)
                {
                    if(LastEggScript != null)   
                    {
                        if(LastEggScript.gameObject.Equals(gameObject))
                        {
                            _eggGrowFlag = true;
                            GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY);
                            _pendingDestroy = false;
                             
                            return;
                        }                  
                        GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, true);
                        // Object.Destroy takes effect at the end of the frame, so the transform is
                        // still readable for placing the bullet below.
                        UnityEngine.Object.Destroy(gameObject);
                    
                        GameObject obj = GameObject.Instantiate(EggBulletPrefab) as GameObject;
                        obj.transform.parent = transform.parent;
                        obj.name = "eggBullet";
                        obj.transform.localPosition = transform.localPosition;
                        EggBulletScript script = obj.GetComponent(typeof(EggBulletScript)) as EggBulletScript;
                        script.FlyTo(LastEggScript);
                        script.SetType(_type);
                        // EggBulletNum is raised as each bullet is launched, giving the egg a
                        // count of bullets aimed at it.
                        LastEggScript.EggBulletNum++;
                        GameEngine.GetInstance().StartPowerLastForSeconds(0.05f);
                        MusicManager.GetInstance().PlaySE(39, 100, 3);
                        return;
                    }
                }
                // A true result from InvokeDestroyEffect turns the destroy into a chain. The
                // pending destroy is cancelled and the piece returns to lastPosition instead of
                // disappearing.
                chainFlag = InvokeDestroyEffect(true);
                MusicManager.GetInstance().PlaySE(3, 100, 1);
            }    
            if(chainFlag)
            {
                _pendingDestroy = false;
                _pendingDestroyFrameCount = 0;
                transform.localPosition = lastPosition;
                if(debugSniff)
                {
                    Debug.Log("GameCUbe  Update  chainFlag returned ");
                }
                return;

            }  
            // When NotifyDestroyed returns false, the counter is stepped back so the same frame
            // number is reached again next frame. The notification therefore retries every frame
            // until the engine accepts it.
            if(_pendingDestroyFrameCount == 12 + _delayFrames && NotifyDestroyed(false) == false)
            {
                _pendingDestroyFrameCount--;
            }
            CheckDestroySniff();
            if(debugSniff)
            {
                Debug.Log("GameCUbe  Update  pending destroyed returned ");
            }
            return;
        }

        if(_pendingFall)
        {
            _pendingFallFrameCount++;
            // The fall starts on the 6th unblocked frame after being armed.
            if(_pendingFallFrameCount == 6)
            {
                StartFall();
                _pendingFall = false;
            }
        }

        if(GameEngine.GetInstance().HavePropsFlying() == true)
        {
            CheckSniff();
            return;
        }

        if(GameEngine.GetInstance().HavePowerFlying() == true && GameEngine.GetInstance().Splashing == false)
        {
            CheckSniff();
            return;     
        }        

        if(GameEngine.GetInstance().HavePowerFlying() == true)
        {
            CheckSniff();
            return;     
        }
   
        if(GameEngine.GetInstance().HaveEggFlying() == true)
        {
            CheckSniff();
            return;     
        }
   
        if(GameEngine.GetInstance().PowerAnimingFlag == true)
        {
            CheckSniff();
            return;     
        }
   
        if(GameEngine.GetInstance().HaveBeansFlying() == true)
        {
            CheckSniff();
            return;     
        }

        if(GameEngine.GetInstance().SplashingCubes == true)
        {
            CheckSniff();
            return;     
        }

        // Reinit flight lasts 30 frames. Each frame covers 1/(30 - i) of the remaining distance,
        // plus a sideways offset of (30 - i) * 0.4 along the fly direction that shrinks to
        // nothing. At i = 0 that is 1/30 of the gap plus 12 units of offset; the divisor never
        // reaches zero because the flight ends once i hits 30.
        if(_reinitFlying)
        {
            Vector3 distance = (GameEngine.GetInstance().GetCubePosition(_xCo, _yCo) - transform.localPosition) / (30 - _reinitFlyFrameIndex);
            transform.localPosition += distance;

            transform.localPosition += new Vector3(_reinitFlyDirectionX * (30 - _reinitFlyFrameIndex) * 0.4f, _reinitFlyDirectionY * (30 - _reinitFlyFrameIndex) * 0.4f, 0f);
            _reinitFlyFrameIndex++;
            if(_reinitFlyFrameIndex >= 30)
            {
                _reinitFlying = false;
                _lastCOX = _xCo;
                _lastCOY = _yCo;
                // The position is snapped to the exact cell before reporting, because the decaying
                // offset leaves the piece slightly off target. _reinitFlying is cleared before
                // SniffSelectJump is called, otherwise that method would refuse to start.
                transform.localPosition = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                GameEngine.GetInstance().NotifyCubeReinitAtPosition(_xCo, _yCo, GetCubeType(), gameObject);
                SniffSelectJump();
            }        
            return;  
        }
        if(_moving)
        {
            Vector3 targetPos;
            bool swapFlag = false;
        
            if(GameEngine.GetInstance().HaveDestroyingCubes())
            {
                CheckSniff();
                if(debugSniff)
                {
                    Debug.Log("GameCUbe  Update  HaveDestroyingCubes  returned ");
                }
                return;
            }

            // Arrow and volution moves go in two legs. The first targets a midpoint; on arrival
            // the piece jumps to a second point and then continues to its cell.
            if(_arrowMovingDirection > 0 && _arrowMovingHalfFlag == true)
            {
                targetPos = _arrowMovingHalfPos;
            }
            else if(_volutionMovingFlag && _volutionHalfFlag)
            {
                targetPos = volutionP1;
            }
            else
            {
                targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
            }
            // A clearing fall aims at y = -400, below the board, and skips registering a cell on
            // arrival.
            if(_fallingClear == true)
            {
                targetPos = new Vector3(targetPos.x, -400, targetPos.z);
            }            



            // Exact float comparison works because every step below snaps to the target once it is
            // closer than one step.
            if(transform.localPosition.x == targetPos.x && transform.localPosition.y == targetPos.y)
            {
                if(_arrowMovingDirection > 0 && _arrowMovingHalfFlag == true)
                {
                    // The second leg of an arrow move restarts half a tile from the destination:
                    // right for 1, left for 2, below for 3, above for 4.
                    switch(_arrowMovingDirection)
                    {
                        case 1:
                            targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                            transform.localPosition = new Vector3(targetPos.x + GameEngine.GetInstance().tileWidth/2, targetPos.y, targetPos.z);
                            break;
                        case 2:
                            targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                            transform.localPosition = new Vector3(targetPos.x - GameEngine.GetInstance().tileWidth/2, targetPos.y, targetPos.z);
                            break;
                        case 3:
                            targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                            transform.localPosition = new Vector3(targetPos.x, targetPos.y-GameEngine.GetInstance().tileHeight/2, targetPos.z);
                            break;
                        case 4:
                            targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                            transform.localPosition = new Vector3(targetPos.x, targetPos.y+GameEngine.GetInstance().tileHeight/2, targetPos.z);
                            break;
                    }

                    _arrowMovingHalfFlag = false;
                }
                else if(_volutionMovingFlag && _volutionHalfFlag)
                {
                    transform.localPosition = volutionP2;
                    _volutionHalfFlag = false;
                }
                else
                {
                    // Arrival: every movement flag is cleared and the current cell becomes the
                    // last cell. _moving must be false before the Sniff calls below, which refuse
                    // to start while the piece moves.
                    _moving = false;
                    _fruitsMoveFlag = false;
                    _fruitsDragFlag = false;
                    _volutionMovingFlag = false;
                    if(_arrowMovingDirection > 0)
                    {
                        GameEngine.GetInstance().NotifyCubeArrowMoveFinish(_xCo, _yCo, this);
                    }
                    _arrowMovingDirection = 0;
                    GameEngine.GetInstance().CubeArrowMovingNum--;
                    _lastCOX = _xCo;
                    _lastCOY = _yCo;
                    _falling = false;
                    // A drag swipe restores the rotation saved by BackupSniffPos, reapplies the
                    // type, reports the swipe finished, and starts the swipe bounce. Any other
                    // arrival gets the landing bounce.
                    if(sniffDragSwiping)
                    {
                        sniffDragSwiping = false;
                        transform.localRotation = _sniffOriRotate;
                        SetCubeType(_type);
                        GameEngine.GetInstance().NotifyCubeDragSwipeFinished(_lastCOX, _lastCOY, gameObject);
                        SniffDragSwipe(sniffDragSwipLeft);
                    }
                    else
                    {
                        SniffFallJump();
                    }
                    _cubeBackgroundSprite.transform.localRotation = origRotation;
                    if(_fallingClear == false)
                    {
                       GameEngine.GetInstance().CubeAtPosition(_xCo, _yCo, _type, gameObject);
                    }
                    else
                    {
                        _fallingClear = false;
                    }
                    // The landing sound plays only on this piece's first landing.
                    if(_falled == false)
                    {
                        _falled = true;
                        MusicManager.GetInstance().PlaySE(2, 100, 2);
                    }
                    if(debugSniff)
                    {
                        Debug.Log("GameCUbe  Update  CubeAtPosition  returned ");
                    }
                }

                return;
            }    
            // Vertical step of MoveSpeed per frame, snapping to the target when the gap is smaller
            // than one step. Arrow moves always descend freely.
            if(transform.localPosition.y != targetPos.y)
            {
                if(transform.localPosition.y > targetPos.y)
                {
                    if(transform.localPosition.y - targetPos.y < MoveSpeed)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, targetPos.y);
                    }
                    else
                    {
                        if(_arrowMovingDirection > 0)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - MoveSpeed);
                        }
                        else
                        {
                            float checkPosY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo-1, _yCo);
                            float clearCubePosY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo-1, _yCo+1);
                            float againClearCubePosY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo-1, _yCo-1);
                            if(transform.localPosition.x == targetPos.x)
                            {
                                checkPosY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo-1, _yCo);
                            }
                            else if(transform.localPosition.x < targetPos.x)
                            {
                                checkPosY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo-1, _yCo+1);
                            }
                            else
                            {
                                checkPosY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo-1, _yCo-1);
                            }
                            // Falling pieces check the position reported for cell (_xCo-1, _yCo).
                            // A positive value makes this piece stop one tileHeight above it and
                            // set swapFlag, which also blocks the horizontal step. For example,
                            // with checkPosY 100, tileHeight 80 and MoveSpeed 20, a piece at y 205
                            // moves to 185 and then holds, since 165 is not above 180.
                            checkPosY = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo-1, _yCo);
                            if(checkPosY > 0)
                            {
                                if(transform.localPosition.y - MoveSpeed > checkPosY + GameEngine.GetInstance().tileHeight)
                                {
                                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - MoveSpeed);
                                }
                                else
                                {
                                    swapFlag = true;
                                }
                            }
                            else
                            {
                                // A non-positive value is treated as nothing to wait behind, so
                                // the piece keeps falling.
                                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - MoveSpeed);
                            }
                        }
                    }
                }
                else
                {
                    if(targetPos.y - transform.localPosition.y < MoveSpeed)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, targetPos.y);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + MoveSpeed);
                    }
                }
                
            }
            // Horizontal steps are 0.6 of MoveSpeed, so a diagonal slide covers vertical distance
            // faster. Snapping still happens under swapFlag; only full steps are blocked.
            if(transform.localPosition.x != targetPos.x)
            {
                if(transform.localPosition.x > targetPos.x)
                {
                    if(transform.localPosition.x - targetPos.x < MoveSpeed * 0.6f)
                    {
                        transform.localPosition = new Vector3(targetPos.x, transform.localPosition.y);
                    }
                    else
                    {
                        if(swapFlag == false)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x - MoveSpeed * 0.6f, transform.localPosition.y);
                        }
                    }
                }
                else
                {
                    if(targetPos.x - transform.localPosition.x < MoveSpeed * 0.6f)
                    {
                        transform.localPosition = new Vector3(targetPos.x, transform.localPosition.y);
                    }
                    else
                    {
                        if(swapFlag == false)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x + MoveSpeed * 0.6f, transform.localPosition.y);
                        }
                    }    
                }       
            }
            else
            {
                // Once the column is reached, the background's rotation is reset.
                _cubeBackgroundSprite.transform.localRotation = origRotation;
            }
        }
        CheckSniff();
        if(debugSniff)
        {
            Debug.Log("GameCUbe  Update  normal leave ");
        }
    }

    /// <summary>
    /// Null check lets this be called before the background sprite exists.
    /// </summary>
    public void ResetCubeRotation()
    {
        if(_cubeBackgroundSprite != null)
        {
            _cubeBackgroundSprite.transform.localRotation = origRotation;
        }
    }
    /// <summary>
    /// Starts bounce effect 4; dLeft is kept in sniffDragSwipMagicFlag as the swipe side. Like the
    /// other starters, it does nothing while the piece moves or reinit-flies and stops any running
    /// effect first.
    /// </summary>
    public void SniffDragSwipe(bool dLeft)
    {
		if(Trapped && TrappedType == 1)
        {
            Debug.Log("SniffDragSwipe  enter backup  y=" + transform.localPosition.y);
        }
        if(_moving || _reinitFlying)
        {
            return;
        }
        if(_sniff > 0)
        {
            StopSniff();
        }

        // The transform is saved before scaling begins so the effect can restore the resting
        // position, rotation and scale.
        BackupSniffPos();

        _sniff = 4;
        sniffDragSwipeDirection = true;
        sniffDragSwipMagicFlag = dLeft;
        sniffDragSwipeWScaleAmt = 1.0f;
        sniffDragSwipeScaleTimes = 1;

    }
    /// <summary>
    /// Starts bounce effect 7, beginning at scale 1 and counting from the first repetition.
    /// </summary>
    public void SniffDestroyJump()
    {
        if(Trapped && TrappedType == 1)
        {
            Debug.Log("SniffStageJump  enter backup  y=" + transform.localPosition.y);
        }
        if(_moving || _reinitFlying)
        {
            return;
        }
        if(_sniff > 0)
        {
            StopSniff();
        }

        BackupSniffPos();

        _sniff = 7;
        sniffDestroyScaleDirection = true;
        sniffDestroyScaleAmt = 1.0f;
        sniffDestroyScaleTimes = 1;

    }
    /// <summary>
    /// Starts bounce effect 3 with the same guards and transform backup as the other jumps.
    /// </summary>
    public void SniffStageJump()
    {
        if(_moving || _reinitFlying)
        {
            return;
        }
        if(_sniff > 0)
        {
            StopSniff();
        }

        BackupSniffPos();

        _sniff = 3;
        sniffStageJumpDirection = true;
        sniffStageJumpWScaleAmt = 1.0f;
        sniffStageJumpScaleTimes = 1;

    }
    /// <summary>
    /// Starts bounce effect 2; it is also triggered at the end of a reinit flight.
    /// </summary>
    public void SniffSelectJump()
    {
        if(_moving || _reinitFlying)
        {
            return;
        }
        if(_sniff > 0)
        {
            StopSniff();
        }

        BackupSniffPos();

        _sniff = 2;
        sniffSelectJumpDirection = true;
        sniffSelectJumpWScaleAmt = 1.0f;
        sniffSelectJumpScaleTimes = 1;

    }
    /// <summary>
    /// Starts effect 8 and, unlike the others, returns early if effect 8 is already running, so
    /// repeated calls don't restart it. It also skips BackupSniffPos.
    /// </summary>
    public void SniffOutputIncrease()
    {
        if(_sniff == 8)
        {
            return;
        }

        if(_moving || _reinitFlying)
        {
            return;
        }
        if(_sniff > 0)
        {
            StopSniff();
        }
     
        _sniff = 8;
        sniffOutputIncreaseDirection = true;
        sniffOutputIncreaseWScaleAmt = 1.0f;
        sniffOutputIncreaseScaleTimes = 1;
        sniffOutputIncreaseAmt = 1.0f;
    }
    /// <summary>
    /// Starts bounce effect 1, used as the landing bounce after normal movement.
    /// </summary>
    public void SniffFallJump()
    {
        if(_moving || _reinitFlying)
        {
            return;
        }
        if(_sniff > 0)
        {
            StopSniff();
        }

        BackupSniffPos();
        _sniff = 1;
        sniffFallJumpDirection = true;
        sniffFallJumpWScaleAmt = 1.0f;
        sniffFallJumpScaleTimes = 1;

    }

    /// <summary>
    /// _backupedPos records that a saved transform exists to be restored.
    /// </summary>
    void BackupSniffPos()
    {
        _backupedPos = true;
        _sniffOriPosition = transform.localPosition;
        _sniffOriRotate = transform.localRotation;
        _sniffOriScale = transform.localScale;
    }
    /// <summary>
    /// Arms a hint nudge: hintDirection 1 to 4 picks the side and hintTimes the number of 30-frame
    /// cycles. Because the stop test is times &gt;= max, a value of 0 still plays one cycle.
    /// </summary>
    public void ShowHintSniff(int hintDirection, int hintTimes)
    {
        sniffHintFlag = true;
        sniffHintTimes = 0;
        maxSniffHintTimes = hintTimes;
        sniffHintDirection = hintDirection;
        sniffHintFrameIndex = 0;
    }
    /// <summary>
    /// Each cycle, frame 0 offsets the background 8 units: left for 1, right for 2, up for 3, down
    /// for 4. Other direction values leave the position unchanged.
    /// </summary>
    void UpdateHintSniff()
    {
        if(sniffHintFlag)
        {
            if(sniffHintFrameIndex == 0)
            {
                switch(sniffHintDirection)
                {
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
            else
            {
                // Each later frame removes index/30 of the current offset, so it shrinks by
                // compounding: 8, about 7.73 after frame 1, about 7.21 after frame 2, reaching
                // near zero before frame 30.
                _cubeBackgroundSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition - _cubeBackgroundSprite.transform.localPosition * sniffHintFrameIndex/30;
            }
            
            sniffHintFrameIndex++;
            if(sniffHintFrameIndex >= 30)
            {
                sniffHintTimes++;
                if(sniffHintTimes >= maxSniffHintTimes)
                {
                    sniffHintFlag = false;
                }
                else
                {
                    sniffHintFrameIndex = 0;
                }
            }
            // Fish sprites are realigned every frame the hint runs, so they follow the moved
            // background.
            UpdateFishCubeSpritesPos();
        }
    }

    void CheckDestroySniff()
    {
    }
    /// <summary>
    /// Squash-and-stretch with a period of 2 * BALL_SPOT_SCALE_5 frames. In the first half the fill
    /// is wider than a tile and shorter; in the second half the two axes swap. scaleStep rises from
    /// 1 - BALL_SPOT_SCALE_5 * SNIFF_SHAKE_SCALE_STEP at the start of a half to 1 -
    /// SNIFF_SHAKE_SCALE_STEP at its end.
    /// </summary>
    void CheckTrappedShakeSniff()
    {
        int temp = shakeSniffIndex % (BALL_SPOT_SCALE_5*2);
        float scaleStep;
        if(temp < BALL_SPOT_SCALE_5)
        {
            scaleStep = 1.0f - (BALL_SPOT_SCALE_5 - temp) * SNIFF_SHAKE_SCALE_STEP;
            if(_trappedFillSprite == null)
            {
                // Returning before the increment means the phase does not advance while there is
                // no fill sprite.
                return;
            }
            _trappedFillSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*(2-scaleStep), GameEngine.GetInstance().tileHeight*scaleStep, 1f);
        }
        else
        {
            temp -= BALL_SPOT_SCALE_5;
            scaleStep = 1.0f - (BALL_SPOT_SCALE_5 - temp) * SNIFF_SHAKE_SCALE_STEP;
            if(_trappedFillSprite == null)
            {
                return;
            }
            _trappedFillSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*scaleStep, GameEngine.GetInstance().tileHeight*(2-scaleStep), 1f);
        }
        // shakeSniffIndex is shared with the honey shake, so a piece running both advances the
        // phase twice per frame.
        shakeSniffIndex++;
    }
    /// <summary>
    /// Applies the same squash-and-stretch cycle to the child named "Chain". Without that child it
    /// returns before advancing the phase.
    /// </summary>
    void CheckHoneyShakeSniff()
    {
        int temp = shakeSniffIndex % (BALL_SPOT_SCALE_5*2);
        if(transform.Find("Chain") == null)
        {
            return;
        }
        float scaleStep;
        UISprite chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
        if(temp < BALL_SPOT_SCALE_5)
        {
            scaleStep = 1.0f - (BALL_SPOT_SCALE_5 - temp) * SNIFF_SHAKE_SCALE_STEP;
            chainSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*(2-scaleStep), GameEngine.GetInstance().tileHeight*scaleStep, 1f);
        }
        else
        {
            temp -= BALL_SPOT_SCALE_5;
            scaleStep = 1.0f - (BALL_SPOT_SCALE_5 - temp) * SNIFF_SHAKE_SCALE_STEP;
            chainSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*scaleStep, GameEngine.GetInstance().tileHeight*(2-scaleStep), 1f);
        }
        shakeSniffIndex++;
    }
}
