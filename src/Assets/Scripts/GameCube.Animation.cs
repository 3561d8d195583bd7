/*
 * Drives the cube's animated overlays: the egg-pot wobble, the windmill section fades, the
 * ball-spot pulse, the selection power effect, the direction line sprite and the fish-cube wing
 * flaps. Most methods read shared state (_type, _selected, level fields and sprite references) and
 * write only sprite alpha, transform or lifetime, so they can be called every frame.
 * SetSelectedType draws nothing unless Selected is already true, and ScaleTweenComplete keeps
 * restarting itself through iTween callbacks. The fish methods keep their overlay sprites lined up
 * with _cubeBackgroundSprite, so that sprite must exist while _type is 6 or less.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
    /// <summary>
    /// Level 1 hides all three eggs, and levels 2, 3 and 4 show one, two and three eggs. Each shown
    /// egg is placed at a random offset from its stored original position, with a range that grows
    /// by 0.6 per level. Any other level leaves the eggs as they were.
    /// </summary>
    public void UpdateEggyPotAnim()
    {
        // Non egg-pot cubes return here, so the egg sprite fields are only used on cubes that pass
        // this check.
        if(!IsEggyPotCube())
            return;
        
        if(_eggyPotLevel == 1)
        {
            _eggyEgg1.alpha = 0f;
            _eggyEgg2.alpha = 0f;
            _eggyEgg3.alpha = 0f;
        }
        else if(_eggyPotLevel == 2)
        {
            _eggyEgg1.alpha = 1f;
            _eggyEgg2.alpha = 0f;
            _eggyEgg3.alpha = 0f;
            
            // Each offset is drawn fresh from the original position, not added to the current one,
            // so repeated calls shake the egg without drift. For example, an original x of 10
            // gives an x between 9.4 and 10.6, with z always 1.
            _eggyEgg1.transform.localPosition = new Vector3(_eggyEggOrigPosition1.x + UnityEngine.Random.Range(-0.6f,0.6f), 
                                                            _eggyEggOrigPosition1.y + UnityEngine.Random.Range(-0.6f,0.6f), 
                                                            1f);
        }
        else if(_eggyPotLevel == 3)
        {
            _eggyEgg1.alpha = 1f;
            _eggyEgg2.alpha = 1f;
            _eggyEgg3.alpha = 0f;
            
            _eggyEgg1.transform.localPosition = new Vector3(_eggyEggOrigPosition1.x + UnityEngine.Random.Range(-1.2f,1.2f), 
                                                            _eggyEggOrigPosition1.y + UnityEngine.Random.Range(-1.2f,1.2f), 
                                                            1f);
            _eggyEgg2.transform.localPosition = new Vector3(_eggyEggOrigPosition2.x + UnityEngine.Random.Range(-1.2f,1.2f), 
                                                            _eggyEggOrigPosition2.y + UnityEngine.Random.Range(-1.2f,1.2f), 
                                                            1f);
        }
        else if(_eggyPotLevel == 4)
        {
            _eggyEgg1.alpha = 1f;
            _eggyEgg2.alpha = 1f;
            _eggyEgg3.alpha = 1f;
            
            // At level 4 every egg jitters by about ±1.8, three times the level 2 range.
            _eggyEgg1.transform.localPosition = new Vector3(_eggyEggOrigPosition1.x + UnityEngine.Random.Range(-1.8000001f,1.8000001f), 
                                                            _eggyEggOrigPosition1.y + UnityEngine.Random.Range(-1.8000001f,1.8000001f), 
                                                            1f);
            _eggyEgg2.transform.localPosition = new Vector3(_eggyEggOrigPosition2.x + UnityEngine.Random.Range(-1.8000001f,1.8000001f), 
                                                            _eggyEggOrigPosition2.y + UnityEngine.Random.Range(-1.8000001f,1.8000001f), 
                                                            1f);
            _eggyEgg3.transform.localPosition = new Vector3(_eggyEggOrigPosition3.x + UnityEngine.Random.Range(-1.8000001f,1.8000001f), 
                                                            _eggyEggOrigPosition3.y + UnityEngine.Random.Range(-1.8000001f,1.8000001f), 
                                                            1f);
        }
    }

    /// <summary>
    /// Each flagged section's alpha grows by WINDMILL_ALPHA_MINUSE_ACC times deltaTime, so the
    /// fade-in speed does not depend on frame rate. An unflagged section snaps back to 0 at once.
    /// No upper limit is applied to alpha in this method.
    /// </summary>
    public void UpdateWindmillSecs()
    {
        if(_windmillSec1Flag)
            _windmillSec1.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
        else
            _windmillSec1.alpha = 0f;
        
        if(_windmillSec2Flag)
            _windmillSec2.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
        else
            _windmillSec2.alpha = 0f;
        
        if(_windmillSec3Flag)
            _windmillSec3.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
        else
            _windmillSec3.alpha = 0f;
        
        if(_windmillSec4Flag)
            _windmillSec4.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
        else
            _windmillSec4.alpha = 0f;
        
        // Section 5 has two sprites, and both fade in and reset together.
        if(_windmillSec5Flag)
        {
            _windmillSec5_1.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
            _windmillSec5_2.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
        }
        else
        {
            _windmillSec5_1.alpha = 0f;
            _windmillSec5_2.alpha = 0f;
        }
        
        if(_windmillSec6Flag)
            _windmillSec6.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
        else
            _windmillSec6.alpha = 0f;
    }

    public bool PiggyTarget 
    {
        get {
            return _piggyTarget;
        }
        set {
            _piggyTarget = value;
        }
    }

    public bool PumpkinTarget 
    {
        get {
            return _pumpkinTarget;
        }
        set {
            _pumpkinTarget = value;
        }
    }
    
    /// <summary>
    /// The sprite is built only for the third piggy cube type and only once, because the null check
    /// stops repeated calls from stacking sprites. It is made from FruitChainPrefab and then given
    /// the piggy sprite name, depth, scale and position.
    /// </summary>
    private void InitPiggyAnimSprite()
    {
        if(IsPiggyCube3() && _piggySprite == null)
        {
            GameObject go = (GameObject) Object.Instantiate(FruitChainPrefab);
            // The object is parented before its scale and position are set, so those values are
            // relative to this cube and the sprite follows it.
            go.transform.parent = transform;
            
            _piggySprite = go.GetComponent(typeof(UISprite)) as UISprite;
            _piggySprite.spriteName = "CubePiggy_dot";
            _piggySprite.depth = 16;
            _piggySprite.transform.localScale = new Vector3(18f, 20f, 1f);
            _piggySprite.transform.localPosition = new Vector3(10f, 8f, 0f);
        }
    }
    
    /// <summary>
    /// iTween calls this by name when a ball-spot scale tween ends. It flips the direction flag and
    /// starts the next tween with itself as the completion callback, so the spot pulses without
    /// end. Levels 1 and 2 pulse between 10 and 20, and level 3 pulses between 40 and 50. Any other
    /// level starts no tween, and the loop stops. For example, when the flag goes from false to
    /// true, the spot scales to 20 over BALL_SPOT_SCALE_TWEEN_TIME, and the next completion sends
    /// it back to 10.
    /// </summary>
    void ScaleTweenComplete()
    {
        _ballScaleDirectionFlag = !_ballScaleDirectionFlag;
        switch(_ballSpotLevel)
        {
        // The callback is found through the method name string "ScaleTweenComplete" on this
        // gameObject. Renaming the method would silently break the loop.
        case 1:iTween.ScaleTo(_ballSpotSprite.gameObject, 
                 iTween.Hash(
                 "scale", _ballScaleDirectionFlag ? new Vector3(20f, 20f, 1f) : new Vector3(10f, 10f, 1f),
                 "time", BALL_SPOT_SCALE_TWEEN_TIME,
                 "islocal", true,
                 "easetype",iTween.EaseType.linear,
                 "onComplete","ScaleTweenComplete",
                 "onCompleteTarget",gameObject));
                 break;
        case 2:iTween.ScaleTo(_ballSpotSprite.gameObject, 
                 iTween.Hash(
                 "scale", _ballScaleDirectionFlag ? new Vector3(20f, 20f, 1f) : new Vector3(10f, 10f, 1f),
                 "time", BALL_SPOT_SCALE_TWEEN_TIME,
                 "islocal", true,
                 "easetype",iTween.EaseType.linear,
                 "onComplete","ScaleTweenComplete",
                 "onCompleteTarget",gameObject));
                 break;
        case 3:iTween.ScaleTo(_ballSpotSprite.gameObject, 
                 iTween.Hash(
                 "scale", _ballScaleDirectionFlag ? new Vector3(50f, 50f, 1f) : new Vector3(40f, 40f, 1f),
                 "time", BALL_SPOT_SCALE_TWEEN_TIME,
                 "islocal", true,
                 "easetype",iTween.EaseType.linear,
                 "onComplete","ScaleTweenComplete",
                 "onCompleteTarget",gameObject));
                 break;
        }
    }

    public bool Focus
    {
        get { return _focus; }
        set
        {
            _focus  = value;
        }
    }

    public void SetLastXY(int xx,int yy)
    {
        _lastCOX = xx;
        _lastCOY = yy;
    }
    
    /// <summary>
    /// This copies the current grid coordinates into the last-position pair that SetLastXY can also
    /// set directly.
    /// </summary>
    public void UpdateLastXY()
    {
        _lastCOX = _xCo;
        _lastCOY = _yCo;
    }
    
    /// <summary>
    /// A real change of selection in either direction plays SniffSelectJump, but setting the same
    /// value again does not. The new state is then stored and shown. Past stage 2, a power effect
    /// is spawned when the engine's SelectedJewels count, read at this moment, is one of the listed
    /// values. Deselecting, or any selection at stage 2 or lower, removes the effect.
    /// </summary>
    public bool Selected
    {
        get { return _selected; }
        set
        {
            if (value && !_selected)
            {
                SniffSelectJump();
            }

            if (!value && _selected)
            {
                SniffSelectJump();
            }

            _selected = value;

            // This runs after _selected is updated, so the cube's look is rebuilt from the new
            // state.
            SetCubeType(_type, _selected);

            if(_selected && UserManager.GetInstance().Stage > 2)
            {
                // The null check keeps at most one power effect per cube. For example, a count of
                // 12 spawns the effect, while 13 spawns nothing.
                if((GameEngine.GetInstance().SelectedJewels == 6 ||
                    GameEngine.GetInstance().SelectedJewels == 12 ||
                    GameEngine.GetInstance().SelectedJewels == 17 ||
                    GameEngine.GetInstance().SelectedJewels == 21 ||
                    GameEngine.GetInstance().SelectedJewels == 24 ||
                    GameEngine.GetInstance().SelectedJewels == 27 ||
                    GameEngine.GetInstance().SelectedJewels == 30)
                    && _cubePowerObj == null)
                {
                    _cubePowerObj = (GameObject) Object.Instantiate(cubePowerPrefab);
                    _cubePowerObj.transform.parent = transform;
                    _cubePowerObj.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
                    _cubePowerObj.transform.localPosition = new Vector3(0f,0f,0f);
                }
            }
            else 
            {
                if(_cubePowerObj != null)
                {
                    Destroy(_cubePowerObj);
                    // Clearing the field lets a later qualifying selection spawn a new effect.
                    _cubePowerObj = null;
                }
            }
                    
        }
    }

   

    void SetCubeLineColor()
    {
    }

    /// <summary>
    /// The destroy effect is placed at the cube's world position with z lowered by 0.1. The new
    /// type is then applied as unselected.
    /// </summary>
    public void ChangeCubeType(int t)
    {
        GameObject obj = (GameObject) Object.Instantiate(DestroyingEffectPrefab); 
        obj.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f);
        SetCubeType(t, false);
        
        // InitPiggyAnimSprite runs after SetCubeType, so its piggy-type check sees the new type.
        if(t == 749)
        {
            InitPiggyAnimSprite();
        }
    }


    /// <summary>
    /// The line sprite is created once and reused. Its starting local rotation is saved in
    /// cubeLineOrigRotation, and it starts almost transparent until SetSelectedType shows it.
    /// </summary>
    void CreateCubeLine()
    {
        if (_cubeLine == null)
        {
            GameObject go = (GameObject) Object.Instantiate(cubeLinePrefab);
            go.transform.parent      = transform;
            go.transform.localPosition   = new Vector3(0f, 0f, 0f);
            go.name                   = "CubeLine";
            _cubeLine                   = go.GetComponent(typeof (UISprite)) as UISprite;
            cubeLineOrigRotation       = _cubeLine.transform.localRotation;
            _cubeLine.alpha = 0.01f;
        }
    }

    void DestroyCubeLine()
    {
        if (_cubeLine != null)
        {
            Destroy(_cubeLine.gameObject);
        }
    }

    /// <summary>
    /// The direction code is always stored, but the line is drawn only while the cube is selected.
    /// Codes 1 to 4 are straight lines: 2 keeps the current angle, 3 turns 90, 1 turns 180 and 4
    /// turns 270, with a square scale of tileWidth. Codes 5 to 8 are diagonals at 135, 225, 45 and
    /// 315, stretched 1.5 times in x. Any other code removes the line.
    /// </summary>
    public void SetSelectedType(int t)
    {
        _selectedType = t;
        if (!_selected)
            return;
        switch(_selectedType)
        {
            case 1  :
                CreateCubeLine();
                SetCubeLineColor();
                _cubeLine.alpha = 1f;
                // Transform.Rotate adds to the current rotation instead of setting it, so this
                // angle is relative to the rotation the line already has.
                _cubeLine.transform.Rotate(new Vector3(0,0,1), 180);
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
                // MarkAsChanged asks NGUI to rebuild the widget so the new alpha and transform
                // show up.
                _cubeLine.MarkAsChanged();
                break;
            case 2  :
                CreateCubeLine();
                SetCubeLineColor();
            	_cubeLine.alpha = 1f;
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;
            case 4  :
            	CreateCubeLine();
            	SetCubeLineColor();
            	_cubeLine.alpha = 1f;
            	_cubeLine.transform.Rotate(new Vector3(0, 0, 1), 270);
            	_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
            	_cubeLine.MarkAsChanged();
             	break;
            case 3  :
            	CreateCubeLine();
            	SetCubeLineColor();
          		_cubeLine.alpha = 1f;
            	_cubeLine.transform.Rotate(new Vector3(0, 0, 1), 90);
            	_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
            	_cubeLine.MarkAsChanged();
                break;
            case 7  :
            	CreateCubeLine();
            	SetCubeLineColor();
            	_cubeLine.alpha = 1f;
            	_cubeLine.transform.Rotate(new Vector3(0, 0, 1), 45);
            	// Diagonals span a longer distance, so their x scale is 1.5 times the tile width.
            	// For example, a tileWidth of 80 gives a scale of (120, 80, 1).
            	_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*1.5f, GameEngine.GetInstance().tileWidth, 1);
            	_cubeLine.MarkAsChanged();
                break;
            case 5  :
            	CreateCubeLine();
             	SetCubeLineColor();
            	_cubeLine.alpha = 1f;
            	_cubeLine.transform.Rotate(new Vector3(0, 0, 1), 135);
            	_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*1.5f, GameEngine.GetInstance().tileWidth, 1);
            	_cubeLine.MarkAsChanged();
            	break;
            case 6  :
            	CreateCubeLine();
            	SetCubeLineColor();
  				_cubeLine.alpha = 1f;
            	_cubeLine.transform.Rotate(new Vector3(0, 0, 1), 225);
            	_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*1.5f, GameEngine.GetInstance().tileWidth, 1);
            	_cubeLine.MarkAsChanged();
            	break;
            case 8  :
            	CreateCubeLine();
            	SetCubeLineColor();
            	_cubeLine.alpha = 1f;
         	    _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 315);
          		_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*1.5f, GameEngine.GetInstance().tileWidth, 1);
            	_cubeLine.MarkAsChanged();
              	break;
            // Any code not matched above, including 0, removes the direction line.
            default:
                DestroyCubeLine();
                break;
        }
        
    }

    public GameCube LastEggScript 
    {
        get { return _lastEggScript; }
        set { _lastEggScript = value; }
    }

    /// <summary>
    /// Each overlay that exists is destroyed, and its reference is set to null so the later null
    /// checks in the fish update methods skip it.
    /// </summary>
    public void DestroyFishCubeSprites()
    {
        
        if(_cubeBgSprite != null)
        {
            Destroy(_cubeBgSprite.gameObject);
            _cubeBgSprite = null;
        }
        
        if(_cubeFgSprite != null)
        {
            Destroy(_cubeFgSprite.gameObject);
            _cubeFgSprite = null;
        }
        
        if(_cubeTailSprite != null)
        {
            Destroy(_cubeTailSprite.gameObject);
            _cubeTailSprite = null;
        }

    }


    /// <summary>
    /// Only types 6 and below are treated as fish cubes. Each overlay that exists copies the
    /// background sprite's local position and rotation, so the layers move as one.
    /// </summary>
    public void UpdateFishCubeSpritesPos()
    {
        if(_type > 6)
        {
            return;
        }

        if(_cubeTailSprite != null)
        {
            _cubeTailSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition;
            _cubeTailSprite.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;
        }
    
        if(_cubeBgSprite != null)
        {
            _cubeBgSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition;
            _cubeBgSprite.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;
        }
    
        if(_cubeFgSprite != null)
        {
            _cubeFgSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition;
            _cubeFgSprite.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;
        }   
    }

    /// <summary>
    /// This runs each frame. Types above 6 lose their fish overlays, and chained cubes stay frozen.
    /// Otherwise the overlays are lined up with the background, and then the wing flap state
    /// machine runs. While idle, it may start a flap at random with settings chosen by type. While
    /// flapping, it swings an angle between plus and minus a maximum and counts the swings.
    /// </summary>
    public void UpdateFishCubeAnims()
    {
        if(_type > 6)
        {
            if(_cubeBgSprite != null)
            {
                Destroy(_cubeBgSprite.gameObject);
                _cubeBgSprite = null;
            }
        
            if(_cubeFgSprite != null)
            {
                Destroy(_cubeFgSprite.gameObject);
                _cubeFgSprite = null;
            }
        
            if(_cubeTailSprite != null)
            {
                Destroy(_cubeTailSprite.gameObject);
                _cubeTailSprite = null;
            }
            
            return;
        }

        
        // A chained cube returns before any realignment or wing motion, so its overlays keep their
        // last pose.
        if(IsChained())
        {
            return;
        }


       
        
        if(_cubeTailSprite != null)
        {
            _cubeTailSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition;
            _cubeTailSprite.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;
        }
        
        if(_cubeBgSprite != null)
        {
            _cubeBgSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition;
            _cubeBgSprite.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;
        }
        
        if(_cubeFgSprite != null)
        {
            _cubeFgSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition;
            _cubeFgSprite.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;
        }
        
        
        // Wings move only when both the back and front overlays exist.
        if(_cubeBgSprite != null && _cubeFgSprite != null)
        {
            _fishCubeBWingsFrameIndex++;
            
            
            if(_fishCubeBWingsRotatingFlag)
            {
                
                  // The back wing is reset to its saved rotation each frame, so
                  // _fishCubeBWingsRotateAmt works as an absolute angle, not an amount added each
                  // frame.
                  _cubeBgSprite.transform.localRotation = _cubeBgOrigRotation;

                
                if(_fishCubeBWingsRotateLeftFlag)
                {
                    // The angle grows until it passes the maximum and then shrinks. For example,
                    // with type 4 settings (speed 2, max 1.1) at 60 fps, it changes by about 0.033
                    // each frame and takes about 33 frames to go from 0 to 1.1.
                    _fishCubeBWingsRotateAmt += _fishCubeBWingsRotateSpeed * Time.deltaTime;
                    if(_fishCubeBWingsRotateAmt > _fishCubeBWingsRotateMax)
                        _fishCubeBWingsRotateLeftFlag = false;
                    
                    // The flap ends in the frame the angle is back above 0 once enough swings are
                    // counted. The angle keeps its value afterwards, so the next flap starts from
                    // there.
                    if(_fishCubeBWingsRotateAmt > 0f && _fishCubeBWingsRotateTimes >= _fishCubeBWingsRotateMaxTimes)
                    {
                        _fishCubeBWingsRotatingFlag = false;
                        _cubeBgSprite.transform.localRotation = _cubeBgOrigRotation;
                    }
                }
                else 
                {
                    _fishCubeBWingsRotateAmt -= _fishCubeBWingsRotateSpeed * Time.deltaTime;
                    if(_fishCubeBWingsRotateAmt < -_fishCubeBWingsRotateMax)
                    {
                        // A swing is counted each time the angle passes the negative limit.
                        _fishCubeBWingsRotateLeftFlag = true;
                        _fishCubeBWingsRotateTimes++;
                    }

                }
                
                // The back and front wings turn by the same amount around opposite axes, so they
                // open and close as mirror images.
                _cubeBgSprite.transform.Rotate(new Vector3(0, 0, 1), _fishCubeBWingsRotateAmt);
                _cubeFgSprite.transform.Rotate(new Vector3(0, 0, -1), _fishCubeBWingsRotateAmt);
            }
            else 
            {
                switch(_type)
                {
                    case 1:
                        // Random.Range with integers excludes its upper bound. A ratio of 10 makes
                        // a flap start with a chance of 1 in 9 per idle frame, and a ratio of 500
                        // makes it 1 in 499.
                        _fishCubeBWingsRotateRatio = 10;
                        break;
                    case 2:
                        _fishCubeBWingsRotateRatio = 500;
                        break;
                    case 3:
                        _fishCubeBWingsRotateRatio = 500;
                        break;
                    case 4:
                        _fishCubeBWingsRotateRatio = 500;
                        break;
                    case 5:
                        _fishCubeBWingsRotateRatio = 500;
                        break;
                    case 6:
                        _fishCubeBWingsRotateRatio = 500;
                        break;
                }
                
                if(UnityEngine.Random.Range(1, _fishCubeBWingsRotateRatio) == 1)
                {
                    _fishCubeBWingsRotatingFlag = true;
                    _fishCubeBWingsRotateTimes = 0;
                    
                    switch(_type)
                    {
                        case 1:
                            // With the exclusive upper bound, this gives 3 to 7 swings, while type
                            // 2 gets 4 to 10 and type 3 gets 6 to 12.
                            _fishCubeBWingsRotateMaxTimes = UnityEngine.Random.Range(3, 8);
                            break;
                        case 2:
                            _fishCubeBWingsRotateMaxTimes = UnityEngine.Random.Range(4, 11);
                            break;
                        case 3:
                            _fishCubeBWingsRotateMaxTimes = UnityEngine.Random.Range(6, 13);
                            break;
                        case 4:
                            _fishCubeBWingsRotateMaxTimes = UnityEngine.Random.Range(3, 8);
                            break;
                        case 5:
                            _fishCubeBWingsRotateMaxTimes = UnityEngine.Random.Range(3, 8);
                            break;
                        case 6:
                            _fishCubeBWingsRotateMaxTimes = UnityEngine.Random.Range(3, 8);
                            break;
                    }
                    
                    switch(_type)
                    {
                        // Speed sets how fast the angle changes each second, and the maximum sets
                        // how far each swing goes. Types 1 to 6 range from a fast, wide flap down
                        // to a slow, slight one for type 5.
                        case 1:
                            _fishCubeBWingsRotateSpeed = 5f;
                            _fishCubeBWingsRotateMax = FISH_CUBE_1_WINGS_ROTATE_MAX;
                            break;
                        case 2:
                            _fishCubeBWingsRotateSpeed = FISH_CUBE_2_WINGS_ROTATE_SPEED;
                            _fishCubeBWingsRotateMax = 2.5f;
                            break;
                        case 3:
                            _fishCubeBWingsRotateSpeed = FISH_CUBE_3_WINGS_ROTATE_SPEED;
                            _fishCubeBWingsRotateMax = 2.0f;
                            break;
                        case 4:
                            _fishCubeBWingsRotateSpeed = 2.0f;
                            _fishCubeBWingsRotateMax = 1.1f;
                            break;
                        case 5:
                            _fishCubeBWingsRotateSpeed = 1.0f;
                            _fishCubeBWingsRotateMax = 0.5f;
                            break;
                        case 6:
                            _fishCubeBWingsRotateSpeed = FISH_CUBE_6_WINGS_ROTATE_SPEED;
                            _fishCubeBWingsRotateMax = 1.5f;
                            break;
                    }
                    
                }
            }

        }
    }
}
