/*
 * Per-frame animation helpers and overlay state for a GameCube board piece. Each Update*Anim
 * method returns at once unless _type matches its piece kind, then drives the shared
 * _cubeBackgroundSprite by scale jitter, rotation or a decaying shake. Musk movement is a small
 * state machine: StartDMuskMove sets _muskMoveType to 2 and increments the engine-wide
 * MoveMuskNum, then UpdateMuskMove advances it each call until it snaps the sprite home, calls
 * SniffFallJump and decrements the counter. Chain overlays are children named "Chain" and
 * "Chain2", created on demand from FruitChainPrefab; chainType records which kind is active for
 * the predicate methods, and DisableChain clears both. Bomb counters use a "bombCounter" label
 * child the same way.
 */
using UnityEngine;
public partial class GameCube : MonoBehaviour
{
	public void StartDMuskMove()
	{
		// Without a "MuskSprite" child nothing is started and MoveMuskNum is left untouched, so
		// the engine count only includes moves that UpdateMuskMove will later finish and
		// decrement.
		if(transform.Find("MuskSprite") == null)
		{
			return;
		}
		GameObject muskObj = transform.Find("MuskSprite").gameObject;
		_muskSprite = muskObj.GetComponent(typeof(UISprite)) as UISprite;
		// Type 2 selects the 50-frame rising move in UpdateMuskMove. Resetting the frame index
		// restarts it from the sprite's current offset.
		_muskMoveType = 2;
		_muskMoveFrameIndex = 0;
		GameEngine.GetInstance().MoveMuskNum ++;
	}
	
	public void StartFlowerRotate()
	{
		_flowerRotateFrameIndex = 0;
		_flowerRotating = true;
		// Clears any leftover rotation so a new rotation starts from the stored original
		// orientation.
		_cubeBackgroundSprite.transform.localRotation = origRotation;
	}
	
	public void UpdateFlowerRotate()
	{
	}
	
	public void UpdateWasherAnim()
	{
		if(_type != 714)
		{
			return;
		}
		// Level 1 resets the washer to rest at scale 80. Levels 2 and 3 spin it about -z at 1000
		// and 2000 degrees per second. They also jitter the background scale with integer
		// Random.Range, whose upper bound is exclusive: level 2 gives 78 to 81 on each axis and
		// level 3 gives 76 to 83. Any other level leaves everything as it was.
		switch(_washerLevel)
		{
			case 1:
				_washerSprite.transform.localRotation = _washerOrigRotation;
				_cubeBackgroundSprite.transform.localScale = new Vector3(80, 80, 1);
				break;
			case 2:
				_washerSprite.transform.Rotate(new Vector3(0,0,-1), 1000 * Time.deltaTime);
				_cubeBackgroundSprite.transform.localScale = new Vector3(80 + Random.Range(-2, 2), 80 + Random.Range(-2, 2), 1);
				break;
			case 3:
				_washerSprite.transform.Rotate(new Vector3(0,0,-1), 2000 * Time.deltaTime);
				_cubeBackgroundSprite.transform.localScale = new Vector3(80 + Random.Range(-4, 4), 80 + Random.Range(-4, 4), 1);
				break;
		}
	}
	
	public void UpdateBearAnim()
	{
		if(_type != 773)
		{
			return;
		}
		
		// The shake moves the background only on even frames, around _bearOrigPosition. The random
		// offset range _bearShakeGap shrinks by one unit per second of those frames, so the shake
		// dies down before the frame cap restores the exact position.
		if(_bearShakeFlag)
		{
			_bearFrameIndex ++;
			if(_bearFrameIndex % 2 == 0)
			{
				_cubeBackgroundSprite.transform.localPosition = new Vector3(_bearOrigPosition.x + Random.Range(-_bearShakeGap, _bearShakeGap),
																				_bearOrigPosition.y + Random.Range(-_bearShakeGap, _bearShakeGap),
																				_bearOrigPosition.z);
				_bearShakeGap -= 1.0f * Time.deltaTime;
			}
			if(_bearFrameIndex > BEAR_SHAKE_FRAME_COUNT)
			{
				_cubeBackgroundSprite.transform.localPosition = _bearOrigPosition;
				_bearShakeFlag = false;
			}
		}
	
		// The life bar has four segments of ten levels each. A background segment shows only when
		// BearMaxLevel reaches its threshold (10, 20, 30, 40). Foreground segments 2 to 4 are also
		// forced hidden below their thresholds, while segment 1's foreground is always left
		// visible.
		_bearLifeBarBg_4.alpha = (BearMaxLevel < 40) ? 0 : 1;
		_bearLifeBarBg_3.alpha = (BearMaxLevel < 30) ? 0 : 1;
		_bearLifeBarBg_2.alpha = (BearMaxLevel < 20) ? 0 : 1;
		_bearLifeBarBg_1.alpha = (BearMaxLevel < 10) ? 0 : 1;
		if(BearMaxLevel < 40)
		{
			_bearLifeBarFg_4.alpha = 0;
		}
		if(BearMaxLevel < 30)
		{
			_bearLifeBarFg_3.alpha = 0;
		}
		if(BearMaxLevel < 20)
		{
			_bearLifeBarFg_2.alpha = 0;
		}
	
		// Each segment's target fill is the bear level shifted by that segment's start, in tenths.
		// For _bearLevel 25 the targets are 2.5, 1.5, 0.5 and -0.5. Segment 3 drains toward half
		// and segment 4 drains while its fill is above -0.5. Segments never refill here: fills
		// only drop, at 0.1 per second while above target.
		float target = _bearLevel * 1.0f / 10;
		float target2 = (_bearLevel - 10) * 1.0f / 10;
		float target3 = (_bearLevel - 20) * 1.0f / 10;
		float target4 = (_bearLevel - 30) * 1.0f / 10;
		
		if(_bearLifeBarFg_1.fillAmount > target)
		{
			_bearLifeBarFg_1.fillAmount -= 0.1f * Time.deltaTime;
		}
		if(_bearLifeBarFg_2.fillAmount > target2)
		{
			_bearLifeBarFg_2.fillAmount -= 0.1f * Time.deltaTime;
		}
		if(_bearLifeBarFg_3.fillAmount > target3)
		{
			_bearLifeBarFg_3.fillAmount -= 0.1f * Time.deltaTime;
		}
		if(_bearLifeBarFg_4.fillAmount > target4)
		{
			_bearLifeBarFg_4.fillAmount -= 0.1f * Time.deltaTime;
		}
	}
	
	public void UpdatePanAnim()
	{
		if(_type != 769)
		{
			return;
		}
		
		if(_panShakeFlag)
		{
			_panFrameIndex ++;
			// Same decaying shake as the bear, but every third frame. The six pan sprites jiggle
			// only horizontally, by half the background's range, around their own stored
			// positions.
			if(_panFrameIndex % 3 == 0)
			{
				_cubeBackgroundSprite.transform.localPosition = new Vector3(_panOrigPosition.x + Random.Range(-_panShakeGap, _panShakeGap),
																				_panOrigPosition.y + Random.Range(-_panShakeGap, _panShakeGap),
																				_panOrigPosition.z);
				for(int i = 0; i < 6; i ++)
				{
					_panSprites[i].transform.localPosition = new Vector3(_panBallOrigPosition[i].x + Random.Range(-_panShakeGap / 2, _panShakeGap / 2),
																				_panBallOrigPosition[i].y,
																				_panBallOrigPosition[i].z);
				}
				_panShakeGap -= 1.0f * Time.deltaTime;
			}
			// After 90 frames only the background is put back at _panOrigPosition; the shake flag
			// stops further jitter.
			if(_panFrameIndex > 90)
			{
				_cubeBackgroundSprite.transform.localPosition = _panOrigPosition;
				_panShakeFlag = false;
			}
		}
		
		// Visibility is rebuilt from scratch each call: all six sprites are shown, then indices
		// from 7 - _panLevel up to 5 are hidden. For _panLevel 3 sprites 4 and 5 are hidden. For
		// _panLevel 1 or lower the loop starts at 6 or more and hides none.
		for(int i = 0; i < 6; i ++)
		{
			_panSprites[i].alpha = 1.0f;
		}
		for(int i = 7 - _panLevel; i < 6; i ++)
		{
			_panSprites[i].alpha = 0.0f;
		}
	}
	
	public void UpdateBowlingAnim()
	{
		if(_type != 765)
		{
			return;
		}
		
		if(_bowlingShakeFlag)
		{
			_bowlingFrameIndex ++;
			if(_bowlingFrameIndex % 3 == 0)
			{
				_cubeBackgroundSprite.transform.localPosition = new Vector3(_bowlingOrigPosition.x + Random.Range(-_bowlingShakeGap, _bowlingShakeGap),
																				_bowlingOrigPosition.y + Random.Range(-_bowlingShakeGap, _bowlingShakeGap),
																				_bowlingOrigPosition.z);
				// Each of the ten balls gets a jittered position and a fresh tilt of under two
				// degrees. The tilt is reapplied from _bowlingBallOrigRotation, so it never
				// accumulates across shake frames.
				for(int i = 0; i < 10; i ++)
				{
					_bowlingBallSprites[i].transform.localPosition = new Vector3(_bowlingBallOrigPosition[i].x + Random.Range(-_bowlingShakeGap / 2, _bowlingShakeGap / 2),
																				_bowlingBallOrigPosition[i].y + Random.Range(-_bowlingShakeGap / 2, _bowlingShakeGap / 2),
																				_bowlingBallOrigPosition[i].z);
					_bowlingBallSprites[i].transform.localRotation = _bowlingBallOrigRotation;
					_bowlingBallSprites[i].transform.Rotate(new Vector3(0,0,1), Random.Range(-2f, 2f));
				}
				_bowlingShakeGap -= 1.0f * Time.deltaTime;
			}
			if(_bowlingFrameIndex > BOWLING_SHAKE_FRAME_COUNT)
			{
				_cubeBackgroundSprite.transform.localPosition = _bowlingOrigPosition;
				_bowlingShakeFlag = false;
			}
		}
		
		// Every ball is shown, then the first _bowlingLevel - 1 are hidden. Level 4 hides balls 0,
		// 1 and 2, and level 1 hides none.
		for(int i = 0; i < 10; i ++)
		{
			_bowlingBallSprites[i].alpha = 1.0f;
		}
		for(int i = 1; i < _bowlingLevel; i ++)
		{
			_bowlingBallSprites[i - 1].alpha = 0.0f;
		}
		switch(_bowlingLevel)
		{
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
		}
	}
	
	public void UpdateWindmillAnim()
	{
		if(_type != 759 && _type != 790)
		{
			return;
		}
		// Speed decays linearly by WINDMILL_ROTATE_MINUSE_ACC per second and is clamped at
		// WINDMILL_ROTATE_MIN_SPEED, so the windmill never stops. Setting _windmillRotateSpeed
		// higher elsewhere makes it spin up and then coast back down.
		_windmillRotateSpeed -= WINDMILL_ROTATE_MINUSE_ACC * Time.deltaTime;
		if(_windmillRotateSpeed < WINDMILL_ROTATE_MIN_SPEED)
		{
			_windmillRotateSpeed = WINDMILL_ROTATE_MIN_SPEED;
		}
		_cubeBackgroundSprite.transform.Rotate(new Vector3(0,0,1), _windmillRotateSpeed * Time.deltaTime);
		// The wrapper copies the background's rotation so whatever it holds turns in step with the
		// blades.
		_windmillWrapperObj.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;
	}
	
	public void UpdateUFO2Anim()
	{
		if(_type != 751)
		{
			return;
		}
		// The background sprite is looked up lazily from the "Background" child if it has not been
		// cached yet.
		if(_cubeBackgroundSprite == null)
		{
			_cubeBackgroundSprite = (transform.Find("Background")).GetComponent(typeof(UISprite)) as UISprite;
		}
		// The rotation is reset to origRotation before the random tilt of up to six degrees is
		// applied. This gives a jitter that does not drift over time.
		_cubeBackgroundSprite.transform.localRotation = origRotation;
		_cubeBackgroundSprite.transform.Rotate(new Vector3(0,0,1), Random.Range(-6f, 6f));
	}
	
	public void UpdateBallSpotAnim()
	{
		if(_type != 746)
		{
			return;
		}
		// Same scale jitter as the washer. At level 1 the spot sprite is hidden; levels 2 and 3
		// show it.
		switch(_ballSpotLevel)
		{
			case 1:
				_cubeBackgroundSprite.transform.localScale = new Vector3(80, 80, 1);
				_ballSpotSprite.alpha = 0;
				break;
			case 2:
				_cubeBackgroundSprite.transform.localScale = new Vector3(80 + Random.Range(-2, 2), 80 + Random.Range(-2, 2), 1);
				_ballSpotSprite.alpha = 1;
				break;
			case 3:
				_cubeBackgroundSprite.transform.localScale = new Vector3(80 + Random.Range(-4, 4), 80 + Random.Range(-4, 4), 1);
				_ballSpotSprite.alpha = 1;
				break;
		}
		// Spin speed scales with level: 360 degrees per second at level 3 and 240 at level 2.
		_ballSpotSprite.transform.Rotate(new Vector3(0,0,-1), 360 * Time.deltaTime * _ballSpotLevel / 3);
	}
	
	public void UpdatePiggyAnim()
	{
		// Type 749 spins the piggy sprite at 90 degrees per second. Types 747 and 748 keep it
		// hidden, guarded because the sprite may be absent for them.
		if(_type == 749)
		{
			_piggySprite.transform.Rotate(new Vector3(0,0,-1), 90 * Time.deltaTime);
		}
		else if(_type == 747 || _type == 748)
		{
			if(_piggySprite != null)
			{
				_piggySprite.alpha = 0;
			}
		}
	}
	
	public void UpdateMuskMove()
	{
		// Type 1 moves the sprite back to the cell centre over MUSK_MOVE_FRAME_NORMAL frames. It
		// then snaps to zero, restores the rotation, calls SniffFallJump and releases its share of
		// MoveMuskNum.
		if(_muskMoveType == 1)
		{
			_muskMoveFrameIndex ++;
			if(_muskMoveFrameIndex >= MUSK_MOVE_FRAME_NORMAL)
			{
				_muskSprite.transform.localPosition = new Vector3(0, 0, 0);
				SniffFallJump();
				_muskMoveType = 0;
				_muskSprite.transform.localRotation = _muskOrigRotation;
				GameEngine.GetInstance().MoveMuskNum --;
				return;
			}
			
			_muskSprite.transform.localRotation = _muskOrigRotation;
			// Subtracting position / remaining frames each step moves the sprite in equal steps.
			// With 10 frames and a 90-unit offset, frame 1 removes 90/9 = 10, leaving 80, then
			// 80/8 = 10, and so on down to zero at the last frame.
			_muskSprite.transform.localPosition -= _muskSprite.transform.localPosition / (MUSK_MOVE_FRAME_NORMAL - _muskMoveFrameIndex);
			// The flip angle is applied from the original rotation each frame and grows to nearly
			// 180 degrees. Direction 1 turns about Y; any other direction turns about X.
			if(_muskMoveDirection == 1)
			{
				_muskSprite.transform.Rotate(new Vector3(0,1,0), 180 * _muskMoveFrameIndex / (float)MUSK_MOVE_FRAME_NORMAL);
			}
			else
			{
				_muskSprite.transform.Rotate(new Vector3(1,0,0), 180 * _muskMoveFrameIndex / (float)MUSK_MOVE_FRAME_NORMAL);
			}
		}
		else if(_muskMoveType == 2)
		{
			_muskMoveFrameIndex ++;
			
			// Type 2 has a fixed 50-frame length. On completion it skips the rotation reset
			// because this move never rotates.
			if(_muskMoveFrameIndex >= 50)
			{
				_muskSprite.transform.localPosition = new Vector3(0, 0, 0);
				SniffFallJump();
				_muskMoveType = 0;
				GameEngine.GetInstance().MoveMuskNum --;
				return;
			}
			
			// After the same even approach toward zero, an upward push of 50 - frame units is
			// added, 49 on frame 1 and shrinking to 1. The sprite therefore rises and settles back
			// along an arc.
			_muskSprite.transform.localPosition -= _muskSprite.transform.localPosition / (50 - _muskMoveFrameIndex);
			float offset = 1.0f * (50 - _muskMoveFrameIndex);
			// maxy is the board-space y of the top row. The sprite's y plus its parent cube's
			// local y is clamped so the arc never rises above the board.
			float maxy = (GameEngine.GetInstance().tileHeight) * (GameEngine.GetInstance().row - 1);
			if(_muskSprite.transform.localPosition.y + offset + _muskSprite.transform.parent.localPosition.y > maxy)
			{
				_muskSprite.transform.localPosition = new Vector3(_muskSprite.transform.localPosition.x, maxy - _muskSprite.transform.parent.localPosition.y, _muskSprite.transform.localPosition.z);
			}
			else
			{
				_muskSprite.transform.localPosition = new Vector3(_muskSprite.transform.localPosition.x, _muskSprite.transform.localPosition.y + offset, _muskSprite.transform.localPosition.z);
			}
		}
	}
	
	public bool IsMuskSpreadIce()
	{
		if(muskType == 5)
			return true;
		return false;
	}
	
	public bool IsMusk1()
	{
		if(muskType == 1)
			return true;
		return false;
	}
	
	public bool IsMusk2()
	{
		if(muskType == 2)
			return true;
		return false;
	}
	
	public bool IsMusk3()
	{
		if(muskType == 3)
			return true;
		return false;
	}
	
	public bool IsDMusk()
	{
		if(muskType == 4)
			return true;
		return false;
	}
	
	public bool IsMusked()
	{
		// True for any musk kind 1 to 5; 0 or any other value counts as unmusked.
		if(muskType == 1 || muskType == 2 || muskType == 3 || muskType == 4 || muskType == 5)
			return true;
		return false;
	}
	
	public void EnableChain1()
	{
		UISprite chainSprite;
	
		// The overlay child is found by the name "Chain" and created only if missing. Repeated
		// calls reuse one object and just swap its sprite name. A new child is centred on the cube
		// and scaled to one tile.
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		// A negative _cubeRandomIndex is filled with an integer from 1 to 5; integer Random.Range
		// excludes the upper bound 6. An index set earlier is kept.
		if(_cubeRandomIndex < 0)
		{
			_cubeRandomIndex = UnityEngine.Random.Range(1, 6);
		}
		chainSprite.spriteName = "Chain1";
		chainType = 1;
	}
	
	public void EnableChain2()
	{
		UISprite chainSprite;
	
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		if(_cubeRandomIndex < 0)
		{
			_cubeRandomIndex = UnityEngine.Random.Range(1, 6);
		}
		chainSprite.spriteName = "Chain2";
		chainType = 2;
	}
	
	public void EnableChain3()
	{
		UISprite chainSprite;
	
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		if(_cubeRandomIndex < 0)
		{
			_cubeRandomIndex = UnityEngine.Random.Range(1, 6);
		}
		chainSprite.spriteName = "Chain3";
		chainType = 3;
	}
	
	public void EnableChain4()
	{
		UISprite chainSprite;
	
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		if(_cubeRandomIndex < 0)
		{
			_cubeRandomIndex = UnityEngine.Random.Range(1, 6);
		}
		chainSprite.spriteName = "Chain4";
		chainType = 4;
	}
	
	public void EnableChain5()
	{
		UISprite chainSprite;
	
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		if(_cubeRandomIndex < 0)
		{
			_cubeRandomIndex = UnityEngine.Random.Range(1, 6);
		}
		chainSprite.spriteName = "Chain5";
		chainType = 5;
	}
	
	public void EnableChainHoney()
	{
		UISprite chainSprite;
	
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		// Honey uses the same "Chain" child but leaves _cubeRandomIndex untouched.
		chainSprite.spriteName = "CubeHoney";
		
		chainType = 6;
	}
	
	public void EnableChainCloud1()
	{
		UISprite chainSprite;
	
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChain1";
		// Cloud chains add a second child, "Chain2", holding the bottom part. The variable is
		// reused for it, so only this second sprite gets depth 14.
		if(transform.Find("Chain2") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain2";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain2")).GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChainBottom";
		chainSprite.depth = 14;
		
		chainType = 7;
	}
	
	public void EnableChainCloud2()
	{
		UISprite chainSprite;
	
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChain2";
		if(transform.Find("Chain2") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain2";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain2")).GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChainBottom";
		chainSprite.depth = 14;
		
		chainType = 8;
	}
	
	public void EnableChainCloud3()
	{
		UISprite chainSprite;
	
		if(transform.Find("Chain") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain")).GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChain3";
		if(transform.Find("Chain2") == null)
		{
			GameObject chainObj = (GameObject)GameObject.Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0, 0, 0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain2";
			chainSprite = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			chainSprite = (transform.Find("Chain2")).GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChainBottom";
		chainSprite.depth = 14;
		
		chainType = 9;
	}
	
	public void DisableChain()
	{
		// Both possible overlay children are removed. Object.Destroy takes effect at the end of
		// the frame, so Find still returns them by name until then.
		if(transform.Find("Chain") != null)
		{
			GameObject.Destroy(transform.Find("Chain").gameObject);
		}
		if(transform.Find("Chain2") != null)
		{
			GameObject.Destroy(transform.Find("Chain2").gameObject);
		}
		chainType = 0;
		// The top banner is told to refresh its targets after every chain removal.
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}
	
	public bool IsChain1()
	{
		if(chainType == 1)
			return true;
		return false;
	}

	public bool IsChain2()
	{
		if(chainType == 2)
			return true;
		return false;
	}
	
	public bool IsChain3()
	{
		if(chainType == 3)
			return true;
		return false;
	}
	
	public bool IsChain4()
	{
		if(chainType == 4)
			return true;
		return false;
	}
	
	public bool IsChain5()
	{
		if(chainType == 5)
			return true;
		return false;
	}
	
	public bool IsChainHoney()
	{
		if(chainType == 6)
			return true;
		return false;
	}
	
	public bool IsCloudChained()
	{
		// Kinds 7 to 9 are the cloud chains set by EnableChainCloud1 to 3.
		if(chainType == 7 || chainType == 8 || chainType == 9)
			return true;
		return false;
	}
	
	public bool IsChainCloud1()
	{
		if(chainType == 7)
			return true;
		return false;
	}
	
	public bool IsChainCloud2()
	{
		if(chainType == 8)
			return true;
		return false;
	}
	
	public bool IsChainCloud3()
	{
		if(chainType == 9)
			return true;
		return false;
	}
	
	public bool IsChainedSingle()
	{
		// Kinds 1 to 5 are the plain chains. Honey (6) and clouds (7 to 9) are excluded here but
		// included in IsChained.
		if(chainType == 1 || chainType == 2 || chainType == 3 || chainType == 4 || chainType == 5)
			return true;
		return false;
	}
	
	public bool IsChained()
	{
		if(chainType == 1 || chainType == 2 || chainType == 3 || chainType == 4 || chainType == 5 || chainType == 6 || chainType == 7 || chainType == 8 || chainType == 9)
			return true;
		return false;
	}
	
	// Bomb
	public int GetBombCounter()
	{
		return _bombCounter;
	}

	public void SetBombCounter(int c)
	{
		// An existing "bombCounter" child is reused as is, keeping its colour. A new one is placed
		// six units below centre at depth 150 and tinted by bomb type: 111 magenta, 136 green, 161
		// yellow, 186 cyan. Other types keep the prefab's colour.
		if(transform.Find("bombCounter") != null)
		{
			_bombCounterLabel = (transform.Find("bombCounter").GetComponent(typeof(UILabel))) as UILabel;
		}
		else
		{
			GameObject counterObj = (GameObject)GameObject.Instantiate(bombCounterLabelPrefab);
			counterObj.transform.parent = transform;
			counterObj.transform.localPosition = new Vector3(0, -6, 0);
			counterObj.transform.localScale = new Vector3(32, 32, 1);
			counterObj.name = "bombCounter";
			
			_bombCounterLabel = counterObj.GetComponent(typeof(UILabel)) as UILabel;
            _bombCounterLabel.depth = 150;
			switch(_type)
			{
				case 111:
					_bombCounterLabel.color = new Color(1,0,1,1);
					break;
				case 136:
					_bombCounterLabel.color = new Color(0,1,0,1);
					break;
				case 161:
					_bombCounterLabel.color = new Color(1,1,0,1);
					break;
				case 186:
					_bombCounterLabel.color = new Color(0,1,1,1);
					break;
			}
		}
		// The stored count and the label text are set together only here.
		_bombCounter = c;
		_bombCounterLabel.text = c.ToString();
	}
	
	public void DisableBomb()
	{
		if(transform.Find("bombCounter") != null)
		{
			GameObject.Destroy(transform.Find("bombCounter").gameObject);
		}
		// Clearing the reference makes later UpdateBombCounter calls do nothing.
		_bombCounterLabel = null;
	}
	
	public void UpdateBombCounter()
	{
		// Without a label there is no bomb, so the count is left alone.
		if(_bombCounterLabel == null)
			return;
		// Only the number and the two flags change here; the label text stays as it was.
		_bombCounter --;
		_bombLabelDownFlag = true;
		_bombLabelUpFlag = false;
	}
	
	public void DestroyMeIm()
	{
		if(gameObject != null)
		{
			GameObject.Destroy(gameObject);
		}
	}
	
	public void TrappedRefill()
	{
		// Only clears the flag; nothing else is refilled in this method.
		_trappedFill = false;
	}
	
	public bool HaveDestroyed
	{
		get
		{
			return haveDestroyed;
		}
		set
		{
			haveDestroyed = value;
		}
	}
	
	public int DestroyedTimesThisRound
	{
		get
		{
			return destroyedTimesThisRound;
		}
		set
		{
			destroyedTimesThisRound = value;
		}
	}
	
	public bool HaveDestroyedByPower
	{
		get
		{
			return haveDestroyedByPower;
		}
		set
		{
			haveDestroyedByPower = value;
			// Clearing this flag also resets DestroyedTimesThisRound to 0, which starts a new
			// round's count. Setting it true leaves the count unchanged.
			if(!haveDestroyedByPower)
				DestroyedTimesThisRound = 0;
		}
	}
	
	public bool PowerFruitsLiveOneStepFlag
	{
		get
		{
			return powerFruitsLiveOneStepFlag;
		}
		set
		{
			powerFruitsLiveOneStepFlag = value;
		}
	}
}
