/*
 * Handles a cube's gather and boss attacks, its move, fall and color-change starts, and its grid
 * coordinates. InvokeCubeAttack either spawns a GatherBullet flying to a banner target or plays
 * the disappear animation. The StartMove* methods set flags and _speedFactor. MoveSpeed later
 * reads those flags to choose a speed multiplier. The fall methods lower _xCo and report each
 * change to GameEngine.NotifyMoveCubes, using _lastXTemp/_lastYTemp as the previous cell. Several
 * methods bump shared GameEngine counters (flying bullets, arrow moves, color changes) as they
 * start work.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
    /// <summary>
    /// Checks run in a fixed order and the first one that returns wins. The power flag goes first,
    /// then the boss-stage path, then gather mode, then the excluded special cubes, then gather
    /// types 1 to 4. The disappear animation is the fallback.
    /// </summary>
    private void InvokeCubeAttack()
    {
        if (_powerFlag)
        {
            return;
        }
        // Only boss stages with a boss-eligible cube type take this path. Other cubes in a boss
        // stage drop to the gather-mode check below, which returns for them.
        if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_BOSS && StageManager.GetInstance().IsCubeTypeForBoss(_type))
        {
            // A mud-covered cell or a dead boss ends the attack with no bullet and no disappear
            // animation.
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            if (!BossManager.GetInstance().IsBossLive())
            {
                return;
            }
            GameObject bossBullet = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            // The bullet is attached to the cube's grandparent, so its transform is one level
            // above the container that holds the cube.
            bossBullet.transform.parent = transform.parent.parent;
            bossBullet.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
            bossBullet.transform.localScale = new Vector3(1f, 1f, 1f);
            // Each branch that spawns a bullet raises this in-flight count once.
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite bossBulletSprite = (UISprite)bossBullet.transform.Find("s").GetComponent(typeof(UISprite));
            // The sprite name comes from the cube type, so type 3 gives "Cube3Gather".
            bossBulletSprite.spriteName = "Cube" + (_type).ToString() + "Gather";
            bossBulletSprite.depth = 50;
            GatherBullet bossBulletScript = (GatherBullet)bossBullet.GetComponent(typeof(GatherBullet));
            bossBulletScript.targetTransform = GameTopBannerView.GetInstance().bossCubeTargetAnchor.transform;
            bossBulletScript.cubeType = _type;
            bossBulletScript.Output = OutputNum;
            return;
        }
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_GATHER)
        {
            return;
        }
        if (IsPiggyCube() || IsBallCube() || IsUFOCube())
        {
            return;
        }
        // Gather types 1 to 4 are tested in order and the first match picks the banner fruit slot.
        // If two slots share a type, the lower slot gets the bullet. The four blocks differ only
        // in that target.
        if (_type == GameEngine.GetInstance().GetGatherType(1))
        {
            // A match in a mud-covered cell returns without a bullet and without the disappear
            // animation.
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            GameObject bullet1 = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            bullet1.transform.parent = transform.parent.parent;
            bullet1.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
            bullet1.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite bulletSprite1 = (UISprite)bullet1.transform.Find("s").GetComponent(typeof(UISprite));
            bulletSprite1.spriteName = "Cube" + (_type).ToString() + "Gather";
            bulletSprite1.depth = 50;
            GatherBullet bulletScript1 = (GatherBullet)bullet1.GetComponent(typeof(GatherBullet));
            bulletScript1.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            bulletScript1.cubeType = _type;
            bulletScript1.Output = OutputNum;
            return;
        }
        if (_type == GameEngine.GetInstance().GetGatherType(2))
        {
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            GameObject bullet2 = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            bullet2.transform.parent = transform.parent.parent;
            bullet2.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
            bullet2.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite bulletSprite2 = (UISprite)bullet2.transform.Find("s").GetComponent(typeof(UISprite));
            bulletSprite2.spriteName = "Cube" + (_type).ToString() + "Gather";
            bulletSprite2.depth = 50;
            GatherBullet bulletScript2 = (GatherBullet)bullet2.GetComponent(typeof(GatherBullet));
            bulletScript2.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            bulletScript2.cubeType = _type;
            bulletScript2.Output = OutputNum;
            return;
        }
        if (_type == GameEngine.GetInstance().GetGatherType(3))
        {
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            GameObject bullet3 = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            bullet3.transform.parent = transform.parent.parent;
            bullet3.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
            bullet3.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite bulletSprite3 = (UISprite)bullet3.transform.Find("s").GetComponent(typeof(UISprite));
            bulletSprite3.spriteName = "Cube" + (_type).ToString() + "Gather";
            bulletSprite3.depth = 50;
            GatherBullet bulletScript3 = (GatherBullet)bullet3.GetComponent(typeof(GatherBullet));
            bulletScript3.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            bulletScript3.cubeType = _type;
            bulletScript3.Output = OutputNum;
            return;
        }
        if (_type == GameEngine.GetInstance().GetGatherType(4))
        {
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            GameObject bullet4 = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            bullet4.transform.parent = transform.parent.parent;
            bullet4.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
            bullet4.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite bulletSprite4 = (UISprite)bullet4.transform.Find("s").GetComponent(typeof(UISprite));
            bulletSprite4.spriteName = "Cube" + (_type).ToString() + "Gather";
            bulletSprite4.depth = 50;
            GatherBullet bulletScript4 = (GatherBullet)bullet4.GetComponent(typeof(GatherBullet));
            bulletScript4.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            bulletScript4.cubeType = _type;
            bulletScript4.Output = OutputNum;
            return;
        }
        // Reached only in gather mode, by a cube that is not piggy, ball or UFO and matches none
        // of the four gather types.
        DisplayCubeDisappearAnim();
    }

    /// <summary>
    /// The vector argument is not used. The call only marks the cube as moving at speed factor 1.
    /// </summary>
    public void SetOrignalPosition(Vector3 v)
    {
        _moving = true;
        _speedFactor = 1f;
    }

    /// <summary>
    /// When either previous coordinate is negative, the new cell is stored but no move is reported.
    /// Every later call reports the move from the last stored cell to (x, y).
    /// </summary>
    public void SetGameCoordinate(int x, int y)
    {
        _xCo = x;
        _yCo = y;
        if (_lastXTemp >= 0 && _lastYTemp >= 0)
        {
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
        }
        _lastXTemp = _xCo;
        _lastYTemp = _yCo;
    }

    /// <summary>
    /// _fruitsDragFlag makes MoveSpeed return 0.38 of the base cube speed.
    /// </summary>
    public void StartMoveSwitch()
    {
        StopSniff();
        _moving = true;
        _speedFactor = 1f;
        _fruitsDragFlag = true;
    }

    /// <summary>
    /// _fruitsMoveFlag makes MoveSpeed return 0.25 of the base speed. It is checked after the drag
    /// flag.
    /// </summary>
    public void StartMoveSlow()
    {
        StopSniff();
        _moving = true;
        _speedFactor = 1f;
        _fruitsMoveFlag = true;
    }

    /// <summary>
    /// Only stores the slide target and resets its frame counter. Nothing moves during this call.
    /// </summary>
    public void PendingSlideTo(int slideX, int slideY)
    {
        _pendingSlide = true;
        _pendingSlideFrameIndex = 0;
        _pendingSlideX = slideX;
        _pendingSlideY = slideY;
    }

    /// <summary>
    /// The speed factor equals the argument, so StartMove(2f) gives 2 and the default gives 1.
    /// </summary>
    public void StartMove(float fast = 1f)
    {
        StopSniff();
        _moving = true;
        _speedFactor = 1f * fast;
    }

    /// <summary>
    /// Stores the two path points and sets the half flag for a two-stage volution move. The
    /// volution flag makes MoveSpeed return 0.75 of the base speed.
    /// </summary>
    public void StartMoveVolution(int direction, Vector3 p1, Vector3 p2)
    {
        StopSniff();
        _moving = true;
        _arrowMovingDirection = direction;
        _volutionMovingFlag = true;
        _volutionHalfFlag = true;
        volutionP1 = p1;
        volutionP2 = p2;
        _speedFactor = 1f;
    }

    public void StartMoveArrow(int direction, float fast = 1f)
    {
        // The argument is replaced here, so _speedFactor is 0.3 whatever the caller passes.
        fast = 0.3f;
        StopSniff();
        _moving = true;
        _arrowMovingDirection = direction;
        _arrowMovingHalfFlag = true;
        _speedFactor = 1f * fast;
        // Counts arrow moves in progress on the engine; each call adds one.
        GameEngine.GetInstance().CubeArrowMovingNum++;
        // The halfway point lies half a tile from the current local position: direction 1 is -x, 2
        // is +x, 3 is +y and 4 is -y. With tileWidth 80 and x = 100, direction 1 gives a half
        // point at x = 60. Any other direction leaves the previous half point in place.
        switch (direction)
        {
            case 1:
                _arrowMovingHalfPos = new Vector3(transform.localPosition.x - GameEngine.GetInstance().tileWidth / 2f, transform.localPosition.y, transform.localPosition.z);
                break;
            case 2:
                _arrowMovingHalfPos = new Vector3(transform.localPosition.x + GameEngine.GetInstance().tileWidth / 2f, transform.localPosition.y, transform.localPosition.z);
                break;
            case 3:
                _arrowMovingHalfPos = new Vector3(transform.localPosition.x, transform.localPosition.y + GameEngine.GetInstance().tileHeight / 2f, transform.localPosition.z);
                break;
            case 4:
                _arrowMovingHalfPos = new Vector3(transform.localPosition.x, transform.localPosition.y - GameEngine.GetInstance().tileHeight / 2f, transform.localPosition.z);
                break;
        }
    }

    public bool IsColorChanging()
    {
        return _colorTypeChanging;
    }

    public void ChangeToRandomType()
    {
        // Types above the engine's cube type count are left unchanged, and neither counter is
        // raised.
        if (_type > GameEngine.GetInstance()._cubeTypeCount)
        {
            return;
        }
        // The flags start a color change in its down phase with no type chosen yet. Both engine
        // counters go up once per accepted call.
        _colorTypeChanging = true;
        _colorTypeChangingDownFlag = true;
        _colorTypeChangedFlag = false;
        GameEngine.GetInstance().CubeColorChangingNum++;
        GameEngine.GetInstance().CubeColorTypeChangingNum++;
    }

    public bool IsReinitFlying()
    {
        return _reinitFlying;
    }

    public void StartReinitFly()
    {
        StopSniff();
        _reinitFlying = true;
        _reinitFlyFrameIndex = 0;
        // Random.Range with int bounds excludes the maximum, so each axis gets -1, 0 or 1, and (0,
        // 0) is possible.
        _reinitFlyDirectionX = UnityEngine.Random.Range(-1, 2);
        _reinitFlyDirectionY = UnityEngine.Random.Range(-1, 2);
    }

    public void StartFall()
    {
        _moving = true;
        _falling = true;
        _speedFactor = 1f;
        // The engine is notified with _lastCOX/_lastCOY, not the current grid coordinates.
        GameEngine.GetInstance().NotifyFalling(_lastCOX, _lastCOY, gameObject);
    }

    /// <summary>
    /// Flags are checked in priority order: drag 0.38, slow 0.25, volution 0.75, arrow 0.15,
    /// otherwise full base speed. With a base speed of 10, a dragged cube moves at 3.8. The
    /// Splashing branch returns the same base speed as the default.
    /// </summary>
    public float MoveSpeed
    {
        get
        {
            if (_fruitsDragFlag)
            {
                return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.38f;
            }
            if (_fruitsMoveFlag)
            {
                return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.25f;
            }
            if (_volutionMovingFlag)
            {
                return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.75f;
            }
            if (_arrowMovingDirection > 0)
            {
                return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.15f;
            }
            if (GameEngine.GetInstance().Splashing)
            {
                return GameEngine.GetInstance().GetCubeMoveSpeed();
            }
            return GameEngine.GetInstance().GetCubeMoveSpeed();
        }
    }

    /// <summary>
    /// Moves the cube n rows down by lowering _xCo. For example, n = 2 from row 5 gives row 3, and
    /// the engine is told of the move from the last stored cell in every branch.
    /// </summary>
    public void FallNLevel(int n)
    {
        // A cube that is destroyed or about to be only gets its coordinate and bookkeeping
        // updated, with no fall started.
        if (_pendingDestroy || _destroying)
        {
            _xCo -= n;
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
            return;
        }
        // A cube already falling restarts its fall toward the new row.
        if (_falling)
        {
            _xCo -= n;
            StartFall();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
        }
        else
        {
            // A resting cube takes the engine's fall speed and waits as a pending fall with its
            // frame counter reset. Sniffing is stopped so the two animations do not overlap.
            _moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
            _xCo -= n;
            _pendingFall = true;
            _pendingFallFrameCount = 0;
            StopSniff();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
        }
    }

    /// <summary>
    /// Same three cases as FallNLevel with n = 1.
    /// </summary>
    public void FallOneLevel()
    {
        if (_pendingDestroy || _destroying)
        {
            _xCo--;
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
            return;
        }
        if (_falling)
        {
            _xCo--;
            StartFall();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
        }
        else
        {
            _moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
            _xCo--;
            _pendingFall = true;
            _pendingFallFrameCount = 0;
            StopSniff();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
        }
    }

    public int GetCubeType()
    {
        return _type;
    }

    public void SetCubeTypeSelected(int type)
    {
    }
}
