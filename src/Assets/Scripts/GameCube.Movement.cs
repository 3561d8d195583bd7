using UnityEngine;

public partial class GameCube : MonoBehaviour
{
    private void InvokeCubeAttack()
    {
        if (_powerFlag)
        {
            return;
        }
        if (StageManager.GetInstance().StageMode == 13 && StageManager.GetInstance().IsCubeTypeForBoss(_type))
        {
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            if (!BossManager.GetInstance().IsBossLive())
            {
                return;
            }
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            gameObject.transform.parent = base.transform.parent.parent;
            gameObject.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite uISprite = (UISprite)gameObject.transform.Find("s").GetComponent(typeof(UISprite));
            uISprite.spriteName = "Cube" + (_type).ToString() + "Gather";
            uISprite.depth = 50;
            GatherBullet gatherBullet = (GatherBullet)gameObject.GetComponent(typeof(GatherBullet));
            gatherBullet.targetTransform = GameTopBannerView.GetInstance().bossCubeTargetAnchor.transform;
            gatherBullet.cubeType = _type;
            gatherBullet.Output = OutputNum;
            return;
        }
        if (StageManager.GetInstance().StageMode != 3)
        {
            return;
        }
        if (IsPiggyCube() || IsBallCube() || IsUFOCube())
        {
            return;
        }
        if (_type == GameEngine.GetInstance().GetGatherType(1))
        {
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            gameObject2.transform.parent = base.transform.parent.parent;
            gameObject2.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
            gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite uISprite2 = (UISprite)gameObject2.transform.Find("s").GetComponent(typeof(UISprite));
            uISprite2.spriteName = "Cube" + (_type).ToString() + "Gather";
            uISprite2.depth = 50;
            GatherBullet gatherBullet2 = (GatherBullet)gameObject2.GetComponent(typeof(GatherBullet));
            gatherBullet2.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            gatherBullet2.cubeType = _type;
            gatherBullet2.Output = OutputNum;
            return;
        }
        if (_type == GameEngine.GetInstance().GetGatherType(2))
        {
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            gameObject3.transform.parent = base.transform.parent.parent;
            gameObject3.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
            gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite uISprite3 = (UISprite)gameObject3.transform.Find("s").GetComponent(typeof(UISprite));
            uISprite3.spriteName = "Cube" + (_type).ToString() + "Gather";
            uISprite3.depth = 50;
            GatherBullet gatherBullet3 = (GatherBullet)gameObject3.GetComponent(typeof(GatherBullet));
            gatherBullet3.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            gatherBullet3.cubeType = _type;
            gatherBullet3.Output = OutputNum;
            return;
        }
        if (_type == GameEngine.GetInstance().GetGatherType(3))
        {
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            gameObject4.transform.parent = base.transform.parent.parent;
            gameObject4.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
            gameObject4.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite uISprite4 = (UISprite)gameObject4.transform.Find("s").GetComponent(typeof(UISprite));
            uISprite4.spriteName = "Cube" + (_type).ToString() + "Gather";
            uISprite4.depth = 50;
            GatherBullet gatherBullet4 = (GatherBullet)gameObject4.GetComponent(typeof(GatherBullet));
            gatherBullet4.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            gatherBullet4.cubeType = _type;
            gatherBullet4.Output = OutputNum;
            return;
        }
        if (_type == GameEngine.GetInstance().GetGatherType(4))
        {
            if (StageManager.GetInstance().BackgroundMudAll(_xCo, _yCo))
            {
                return;
            }
            GameObject gameObject5 = (GameObject)UnityEngine.Object.Instantiate(GatherBulletPrefab);
            gameObject5.transform.parent = base.transform.parent.parent;
            gameObject5.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
            gameObject5.transform.localScale = new Vector3(1f, 1f, 1f);
            GameEngine.GetInstance().FlyingGatherBulletNum++;
            UISprite uISprite5 = (UISprite)gameObject5.transform.Find("s").GetComponent(typeof(UISprite));
            uISprite5.spriteName = "Cube" + (_type).ToString() + "Gather";
            uISprite5.depth = 50;
            GatherBullet gatherBullet5 = (GatherBullet)gameObject5.GetComponent(typeof(GatherBullet));
            gatherBullet5.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            gatherBullet5.cubeType = _type;
            gatherBullet5.Output = OutputNum;
            return;
        }
        DisplayCubeDisappearAnim();
    }

    public void SetOrignalPosition(Vector3 v)
    {
        _moving = true;
        _speedFactor = 1f;
    }

    public void SetGameCoordinate(int x, int y)
    {
        _xCo = x;
        _yCo = y;
        if (_lastXTemp >= 0 && _lastYTemp >= 0)
        {
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, base.gameObject, _type, _xCo, _yCo);
        }
        _lastXTemp = _xCo;
        _lastYTemp = _yCo;
    }

    public void StartMoveSwitch()
    {
        StopSniff();
        _moving = true;
        _speedFactor = 1f;
        _fruitsDragFlag = true;
    }

    public void StartMoveSlow()
    {
        StopSniff();
        _moving = true;
        _speedFactor = 1f;
        _fruitsMoveFlag = true;
    }

    public void PendingSlideTo(int slideX, int slideY)
    {
        _pendingSlide = true;
        _pendingSlideFrameIndex = 0;
        _pendingSlideX = slideX;
        _pendingSlideY = slideY;
    }

    public void StartMove(float fast = 1f)
    {
        StopSniff();
        _moving = true;
        _speedFactor = 1f * fast;
    }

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
        fast = 0.3f;
        StopSniff();
        _moving = true;
        _arrowMovingDirection = direction;
        _arrowMovingHalfFlag = true;
        _speedFactor = 1f * fast;
        GameEngine.GetInstance().CubeArrowMovingNum++;
        switch (direction)
        {
            case 1:
                _arrowMovingHalfPos = new Vector3(base.transform.localPosition.x - GameEngine.GetInstance().tileWidth / 2f, base.transform.localPosition.y, base.transform.localPosition.z);
                break;
            case 2:
                _arrowMovingHalfPos = new Vector3(base.transform.localPosition.x + GameEngine.GetInstance().tileWidth / 2f, base.transform.localPosition.y, base.transform.localPosition.z);
                break;
            case 3:
                _arrowMovingHalfPos = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + GameEngine.GetInstance().tileHeight / 2f, base.transform.localPosition.z);
                break;
            case 4:
                _arrowMovingHalfPos = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - GameEngine.GetInstance().tileHeight / 2f, base.transform.localPosition.z);
                break;
        }
    }

    public bool IsColorChanging()
    {
        return _colorTypeChanging;
    }

    public void ChangeToRandomType()
    {
        if (_type > GameEngine.GetInstance()._cubeTypeCount)
        {
            return;
        }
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
        _reinitFlyDirectionX = UnityEngine.Random.Range(-1, 2);
        _reinitFlyDirectionY = UnityEngine.Random.Range(-1, 2);
    }

    public void StartFall()
    {
        _moving = true;
        _falling = true;
        _speedFactor = 1f;
        GameEngine.GetInstance().NotifyFalling(_lastCOX, _lastCOY, base.gameObject);
    }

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

    public void FallNLevel(int n)
    {
        if (_pendingDestroy || _destroying)
        {
            _xCo -= n;
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, base.gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
            return;
        }
        if (_falling)
        {
            _xCo -= n;
            StartFall();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, base.gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
        }
        else
        {
            _moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
            _xCo -= n;
            _pendingFall = true;
            _pendingFallFrameCount = 0;
            StopSniff();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, base.gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
        }
    }

    public void FallOneLevel()
    {
        if (_pendingDestroy || _destroying)
        {
            _xCo--;
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, base.gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
            return;
        }
        if (_falling)
        {
            _xCo--;
            StartFall();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, base.gameObject, _type, _xCo, _yCo);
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
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, base.gameObject, _type, _xCo, _yCo);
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
