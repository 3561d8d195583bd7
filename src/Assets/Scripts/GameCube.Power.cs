/*
 * Gives a board cube its special-power behaviour. ChangeToPowerCube turns an ordinary cube into
 * one of several power kinds by setting a matching flag and telling GameEngine. InvokePower later
 * consumes those flags, asks GameEngine to fire each power at _lastCOX/_lastCOY, and spawns the
 * bomb visuals. A separate hint path previews which power a move would make: ShowPowerTips swaps
 * the fruit sprite or adds an overlay, UpdatePowerTips pulses that overlay each frame, and the two
 * HidePowerTips methods undo it. GameEngine's PowerTipsFlashWhiteFlag is read on every call and
 * picks which hint style is used.
 */
using UnityEngine;
using System;

public partial class GameCube : MonoBehaviour
{
    /// <summary>
    /// InvokePower hands this position, not the cube's own _xCo/_yCo, to InvokePowerGemEx for every
    /// power; both values start at -1.
    /// </summary>
    private int _lastCOX = -1, _lastCOY = -1;
    private int _lastXTemp = -1, _lastYTemp = -1;

    private int _arrowMovingTargetY = 1;
    
    private int _cubeDiamondIndex = -1;
    private int _cubeRandomIndex = -1;
    private float destroyingTweenTime = 0.5f;
    private float _speedFactor = 1f;

    private float destroyingShakeFactor = 0.6f;

    private int _outputNum = 1, _pendingOutput = 1;

    public int _cubePowerDirection = 1;


    private int _trappedType = 1;

    private int _fruitScore = 200;

    private int _windmillSecNum = 6;
    private float _windmillRotateSpeed = 40f;

    private int _eggyPotLevel = 1;
    private int _ballSpotLevel = 1;

    private int _washerLevel = 1;
    private int _bowlingLevel = 1;
    private int _panLevel = 1;
    private int _bearLevel = 1;
    private int _bearMaxLevel = 1;
    private int _bearAttackCounter = 3;


    //fish power
    private bool _fishCubeBWingsRotateLeftFlag = true;
    private bool _fishCubeFWingsRotateLeftFlag = true;
    private int _fishCubeBWingsRotateMaxTimes = 5;
    private int _fishCubeBWingsRotateRatio = 10;
    private float _fishCubeBWingsRotateSpeed = 5f;
    private float _fishCubeBWingsRotateMax = 1.8f;

    //sniff power
    private bool sniffOutputIncreaseDirection = true;
    private float sniffOutputIncreaseWScaleAmt = 1;
    private int sniffOutputIncreaseScaleTimes = 1;
    private float sniffOutputIncreaseAmt = 1;

    private bool sniffFallJumpDirection = true;
    private float sniffFallJumpWScaleAmt = 1f;
    private int sniffFallJumpScaleTimes = 1;

    private float sniffSelectJumpWScaleAmt = 1f;
    private int sniffSelectJumpScaleTimes = 1;

    private bool sniffStageJumpDirection = true;
    private float sniffStageJumpWScaleAmt = 1f;
    private int sniffStageJumpScaleTimes = 1;


    private bool sniffDragSwipLeft = true;
    private bool sniffDragSwipMagicFlag = true;
    private bool sniffDragSwipeDirection = true;
    private float sniffDragSwipeWScaleAmt = 1f;
    private int sniffDragSwipeScaleTimes = 1;

    private bool sniffDestroyScaleDirection = true;
    private float sniffDestroyScaleAmt = 1f;
    private int sniffDestroyScaleTimes = 1;

    private int sniffHintDirection = 4;


    private int _muskMoveDirection = 1;

    private bool _powerTipsAlphaIncreaseFlag = true;


    /// <summary>
    /// Checks each power flag in turn and fires every one that is set, so a cube holding several
    /// flags triggers several powers in one call. Each flag is cleared before its engine call, so a
    /// second InvokePower does not repeat that power.
    /// </summary>
    public void InvokePower()
    {
        if (_powerBomb)
        {
            _powerBomb = false;
            GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, (int)SpecialCubeType.BOMB_ONCE, this);


            // The burst is placed in world space 0.1 in front of the cube on z so it draws over
            // it. The splash below instead copies the cube's local position under the same parent.
            GameObject bomb3BurstAnim = (GameObject)UnityEngine.Object.Instantiate(bombPowerStarBurstPrefab);
            bomb3BurstAnim.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
            bomb3BurstAnim.transform.localScale = new Vector3(1f, 1f, 1f);

            //Instantiate a cube shake
            GameObject cubeShakeEffect = (GameObject)UnityEngine.Object.Instantiate(bombSplashPrefab);
            cubeShakeEffect.transform.parent = this.transform.parent;
            cubeShakeEffect.transform.localScale = new Vector3(1f, 1f, 1f);
            cubeShakeEffect.name = "powerTag";
            cubeShakeEffect.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);

            BombPowerScript bombPowerScript = cubeShakeEffect.GetComponent(typeof(BombPowerScript)) as BombPowerScript;
            // BombPowerScript takes the blast size as a side length: 3 here for a 3x3 area, 5 in
            // the five-bomb branch.
            bombPowerScript.TargetMatrix = 3;//3*3
        }

        if (_powerBomb5)
        {
            //在这里产生随机的smallcookiebullet
            GameEngine.GetInstance().BirthABomb5BulletRandom(_xCo, _yCo, this.transform.position);
            _powerBomb5 = false;
            GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, (int)SpecialCubeType.BOMB_FIVE, this);
            Debug.Log("++++++++++++++++++++++++++++++++++");
            GameObject bomb5BurstAnim = (GameObject)UnityEngine.Object.Instantiate(bombPowerStarBurstPrefab);
            bomb5BurstAnim.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
            bomb5BurstAnim.transform.localScale = new Vector3(1f, 1f, 1f);

            //Instantiate a cube shake
            GameObject cubeShakeEffect = (GameObject)UnityEngine.Object.Instantiate(bombSplashPrefab);
            cubeShakeEffect.transform.parent = this.transform.parent;
            cubeShakeEffect.transform.localScale = new Vector3(1f, 1f, 1f);
            cubeShakeEffect.name = "powerTag";
            cubeShakeEffect.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);


            BombPowerScript bombPowerScript = cubeShakeEffect.GetComponent(typeof(BombPowerScript)) as BombPowerScript;
            bombPowerScript.TargetMatrix = 5;//5*5
        }

        // The three rocket flags differ only in the SpecialCubeType they pass, and none of them
        // spawns a visual here.
        if (_powerDestroyColum)
        {
            _powerDestroyColum = false;
            GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, (int)SpecialCubeType.ROCKET_COL, this);
        }

        if (_powerDestroyCross)
        {
            _powerDestroyCross = false;
            GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, (int)SpecialCubeType.ROCKET_CROSS, this);
        }

        if (_powerDestroyRow)
        {
            _powerDestroyRow = false;
            GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, (int)SpecialCubeType.ROCKET_ROW, this);
        }

        if (_powerDestroyThisType)
        {
            //在这里产生随机的smallcookiebullet
            GameEngine.GetInstance().BirthASuperBlockBulletRandom(_xCo, _yCo, this.transform.position);
            _powerDestroyThisType = false;
            GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, (int)SpecialCubeType.SUPERPOWER, this);
        }

        if (_powerDestroyAll)
        {
            _powerDestroyAll = false;
            GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, (int)SpecialCubeType.DESTROY_ALL, this);
        }
    }

    /// <summary>
    /// Reports only the SUPERPOWER flag, which stays true from ChangeToPowerCube until InvokePower
    /// clears it.
    /// </summary>
    public bool IsPowerSuperBomb()
    {
        return _powerDestroyThisType;
    }

    /// <summary>
    /// Setting true immediately runs InvokeCubeAttack and hides the background sprite if it has
    /// been found. Setting false only stores the value.
    /// </summary>
    public bool PowerToBeFlag
    {
        set
        {
            _powerToBeFlag = value;
            if (_powerToBeFlag)
            {
                InvokeCubeAttack();

                if (_cubeBackgroundSprite != null)
                {
                    _cubeBackgroundSprite.alpha = 0f;
                }
            }
        }
        get { return _powerToBeFlag; }
    }


    /// <summary>
    /// Turns this cube into the power cube named by type, or refuses. The order of checks matters.
    /// Chained or musked cubes, and cubes with _type above 7, are destroyed by power instead of
    /// converted. Trapped and egg cubes are left untouched. Only after these checks is a pending
    /// destroy cancelled, so the new power cube survives.
    /// </summary>
    public void ChangeToPowerCube(int type)
    {
        if (IsChained() || IsMusked() || _type > 7)
        {
            DestroyMeByPower(false);
            return;
        }

        if (Trapped)
        {
            return;
        }

        if (IsEggCube())
        {
            return;
        }

        if (_pendingDestroy)
            _pendingDestroy = false;

        // A cube that already holds bomb, five-bomb, row, column or superpower is not converted
        // again. DESTROY_ALL is the exception and can be added on top.
        if (type != (int)SpecialCubeType.DESTROY_ALL)
        {
            if (_powerBomb || _powerBomb5 || _powerDestroyRow || _powerDestroyColum || _powerDestroyThisType)
                return;
        }

        HideOutputNum();
        Transform cubeTransForm = transform.Find("Background");
        UnityEngine.Object backgroundObject = cubeTransForm.gameObject.GetComponent(typeof(UISprite));

        // The background sprite is looked up lazily because the DESTROY_ALL branch and the final
        // alpha reset both need it.
        if (_cubeBackgroundSprite == null)
        {
            _cubeBackgroundSprite = transform.Find("Background").GetComponent(typeof(UISprite)) as UISprite;
        }

        // Each SPECIAL_ variant maps to the same flag as its plain kind. A type that matches no
        // case sets no power flag, but the output number is still hidden and the cube type
        // refreshed below.
        switch (type)
        {
            case (int)SpecialCubeType.BOMB_ONCE:
            case (int)SpecialCubeType.SPECIAL_SUGER_BOMB:
                _powerBomb = true;
                GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo, _yCo, this, _xCo, _yCo, true);
                _powerFlag = true;
                break;

            case (int)SpecialCubeType.BOMB_FIVE:
            case (int)SpecialCubeType.SPECIAL_BOMBFIVE_BOMBFIVE:
                _powerBomb5 = true;
                GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo, _yCo, this, _xCo, _yCo, true);
                _powerFlag = true;
                break;

            case (int)SpecialCubeType.ROCKET_ROW:
            case (int)SpecialCubeType.SPECIAL_ROCKET_ROW:
                _powerDestroyRow = true;
                GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo, _yCo, this, _xCo, _yCo, true);
                _powerFlag = true;
                break;

            case (int)SpecialCubeType.ROCKET_COL:
            case (int)SpecialCubeType.SPECIAL_ROCKET_COL:
                _powerDestroyColum = true;
                GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo, _yCo, this, _xCo, _yCo, true);
                _powerFlag = true;
                break;

            case (int)SpecialCubeType.SUPERPOWER:
            case (int)SpecialCubeType.SPECIAL_SUGER_SUGER:
                _powerDestroyThisType = true;
                GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo, _yCo, this, _xCo, _yCo, true);
                _powerFlag = true;
                // On stage 5 the engine is also told where the superpower block sits.
                if (UserManager.GetInstance().Stage == 5) { GameEngine.GetInstance().NotifySuperPowerBlockPos(_xCo, _yCo); }
                break;

            case (int)SpecialCubeType.DESTROY_ALL:
                _powerDestroyAll = true;
                // Only DESTROY_ALL passes false as the last argument to the engine, and it sets
                // its own background sprite name directly.
                GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo, _yCo, this, _xCo, _yCo, false);
                _cubeBackgroundSprite.spriteName = "FruitSuper";
                _powerFlag = true;
                break;
        }


        // Refreshes the cube's look for its unchanged _type and makes the background fully visible
        // again, undoing any earlier alpha 0 set by PowerToBeFlag.
        PowerFruitsLiveOneStepFlag = false;
        SetCubeType(_type, false);
        _cubeBackgroundSprite.alpha = 1;
    }

    public bool PowerTipsFlag
    {
        set { _powerTipsFlag = value; }
        get { return _powerTipsFlag; }
    }

    public GameCube PowerTipsTargetCube
    {
        set { _powerTipsTargetCube = value; }
        get { return _powerTipsTargetCube; }
    }

    public int PowerTipsTargetBlockNum
    {
        set { _powerTipsTargetBlockNum = value; }
        get { return _powerTipsTargetBlockNum; }
    }

    public int PowerTipsType
    {
        get { return _powerTipsType; }
    }

    /// <summary>
    /// Clears the hint type first, so UpdatePowerTips starts fading any overlay. Power cubes and
    /// cubes with _type above 6 keep their sprite. Other cubes get the plain "Fruit{type}-{index}"
    /// name back, but only in sprite-swap mode; a flash-white overlay is left to fade out.
    /// </summary>
    public void HidePowerTips()
    {
        _powerTipsType = 0;

        if (IsPowerCube() || _type > 6)
            return;

        if (!GameEngine.GetInstance().PowerTipsFlashWhiteFlag)
        {
            _cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex;
        }
    }

    /// <summary>
    /// Unlike HidePowerTips, this hides the hint at once. The overlay's alpha drops straight to 0
    /// instead of fading, and the plain sprite name is restored without the power-cube or _type
    /// checks.
    /// </summary>
    public void HidePowerTipsIm()
    {
        _powerTipsType = 0;

        if (GameEngine.GetInstance().PowerTipsFlashWhiteFlag)
        {
            if (_powerTipsSprite != null)
            {
                _powerTipsSprite.alpha = 0f;
            }
        }
        else
        {
            _cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex;
        }
    }

    /// <summary>
    /// Records the hinted power and shows it in one of two styles chosen by
    /// PowerTipsFlashWhiteFlag: an overlay sprite on top of the cube, or a variant of the cube's
    /// own sprite name.
    /// </summary>
    public void ShowPowerTips(int powerType)
    {
        _powerTipsType = powerType;

        if (GameEngine.GetInstance().PowerTipsFlashWhiteFlag)
        {
            // The overlay is created once from FruitChainPrefab and reused by later calls. Depth
            // 16 and scale 50 set its draw order and size under this cube.
            if (_powerTipsSprite == null)
            {
                GameObject powerTipsIm = (GameObject)UnityEngine.Object.Instantiate(FruitChainPrefab);

                powerTipsIm.transform.parent = this.transform;
                _powerTipsSprite = powerTipsIm.GetComponent(typeof(UISprite)) as UISprite;
                _powerTipsSprite.depth = 16;

                _powerTipsSprite.transform.localScale = new Vector3(50f, 50f, 1f);
            }

            switch (_powerTipsType)
            {
                case (int)SpecialCubeType.BOMB_ONCE:
                    _powerTipsSprite.spriteName = "CubePowerTips_Bomb3";
                    break;

                case (int)SpecialCubeType.BOMB_FIVE:
                    _powerTipsSprite.spriteName = "CubePowerTips_Bomb5";
                    break;

                case (int)SpecialCubeType.ROCKET_COL:
                    _powerTipsSprite.spriteName = "CubePowerTips_RocketColum";
                    break;

                case (int)SpecialCubeType.ROCKET_ROW:
                    _powerTipsSprite.spriteName = "CubePowerTips_RocketRow";
                    break;

                case (int)SpecialCubeType.SUPERPOWER:
                    _powerTipsSprite.spriteName = "CubePowerTips_SuperBlock";
                    break;

                // Other power types leave the overlay with whatever sprite name it already had.
                default:
                    break;
            }

            _powerTipsAlphaIncreaseFlag = true;

            // The overlay's x shifts with the fruit variant: _cubeRandomIndex 1 gives -10, 3 gives
            // 0 and 5 gives 10.
            _powerTipsSprite.transform.localPosition = new Vector3((_cubeRandomIndex - 3) * 5, -5, 0);
        }
        else
        {
            // The name is built from type and variant plus a suffix. For example, _type 2, index 3
            // and BOMB_ONCE give "Fruit2-3-Bomb3". Row and column rockets share the "-Rocket"
            // suffix, and other types leave the name unchanged.
            switch (_powerTipsType)
            {
                case (int)SpecialCubeType.BOMB_ONCE:
                    _cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex + "-Bomb3";
                    break;

                case (int)SpecialCubeType.BOMB_FIVE:
                    _cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex + "-Bomb5";
                    break;

                case (int)SpecialCubeType.ROCKET_COL:
                    _cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex + "-Rocket";
                    break;

                case (int)SpecialCubeType.ROCKET_ROW:
                    _cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex + "-Rocket";
                    break;

                case (int)SpecialCubeType.SUPERPOWER:
                    _cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex + "-SuperBlock";
                    break;
            }
        }
    }

    /// <summary>
    /// Runs the overlay animation each frame. It does nothing in sprite-swap mode or before the
    /// overlay exists. When no hint is active, the alpha falls by 1.5 per second, so a full 0.6
    /// fades out in 0.4 seconds.
    /// </summary>
    public void UpdatePowerTips()
    {
        if (GameEngine.GetInstance().PowerTipsFlashWhiteFlag)
        {
            if (_powerTipsSprite == null)
            {
                return;
            }

            if (_powerTipsType <= 0)
            {
                _powerTipsSprite.alpha -= 1.5f * Time.deltaTime;
                return;
            }

            float deltaAlpha = 0.011f;
            // Alpha follows a triangle wave over the engine's shared frame index, so all hinted
            // cubes pulse in step. Index 50 gives 0.6, index 20 or 80 gives 0.27, and index 0 or
            // 100 gives 0.05.
            _powerTipsSprite.alpha = 0.6f - Mathf.Abs(GameEngine.GetInstance().PowerTipsFrameIndex - 50) * deltaAlpha;
        }
    }
}
