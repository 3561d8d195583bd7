/*
 * Plays a boost bullet that starts 400 left of and 400 below its placed spot at twice its scale,
 * and a linear 0.4 s tween brings it back to that spot while it shrinks. Start also plays a sound
 * and raises GameEngine's FlyingPropsNum. When the tween ends, shaking begins: for 10 frames
 * Update gives it a random tilt, then it destroys the object, destroys the target cube if one is
 * set, resets the background block flags and lowers FlyingPropsNum to match the increase in Start.
 */
using UnityEngine;

public class Boost3BulletScript : MonoBehaviour {

	private UISprite _sprite;
	
	private const float TWEEN_TIME = 0.4f;
	private const int INIT_OFFSET_X = -400;
	private const int INIT_OFFSET_Y = -400;
	private const float INIT_SCALE = 2f;
	
	private Vector3 origPos;
	private Vector3 origScale;
	private Quaternion origRotation;
	
	private float _currentScale;
	private float _scaleStep;

	private bool shakingFlag;
	private int shakingFameIndex;
	private const int SHAKING_FRAME_COUNT = 10;
	private const float SHAKING_OFFSET_MAX = 7.8f;

	void Start () {
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		_sprite.MakePixelPerfect();

		origPos = _sprite.transform.localPosition;
		origScale = _sprite.transform.localScale;
		origRotation = _sprite.transform.localRotation;

		_currentScale = INIT_SCALE;
		// At 10 per second the scale falls from 2 to the 0.6 floor in 0.14 s, well before the 0.4
		// s tween ends.
		_scaleStep = 10;
		
		_sprite.transform.localScale = origScale * _currentScale;
		_sprite.transform.localPosition = new Vector3(_sprite.transform.localPosition.x + INIT_OFFSET_X , _sprite.transform.localPosition.y + INIT_OFFSET_Y, _sprite.transform.localPosition.z);
		
		MusicManager.GetInstance().PlaySE(50, 100, 4);
		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(origPos.x, origPos.y, origPos.z), "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear,
			"onComplete", "TweenCompleteHandle1", "onCompleteTarget", gameObject));	
		
		GameEngine.GetInstance().FlyingPropsNum++;
	}
	
	private GameCube _targetCube;
	
	public GameCube TargetCube {
		set {
			_targetCube = value;
		}
	}
	
	void TweenCompleteHandle1() {
		
		shakingFlag = true;
		shakingFameIndex = 0;
		
		// Shaking is flagged before this check, so with no target the star effect and second sound
		// are skipped but the bullet still shakes and is destroyed.
		if (_targetCube == null) {
			return;
		}
		GameEngine.GetInstance().PlayStarEffect(_targetCube.transform.position);
		
		MusicManager.GetInstance().PlaySE(51, 100, 4);
	}
	
	void Update() {
		_currentScale -= (_scaleStep * Time.deltaTime);
		if (_currentScale < 0.6f) {
			_currentScale = 0.6f;
		}
		transform.localScale = origScale * _currentScale;
		
		if (shakingFlag) {
			shakingFameIndex++;
			
			if (shakingFameIndex > SHAKING_FRAME_COUNT) {

				Destroy(gameObject);
				
				if (_targetCube != null) {
					_targetCube.DestroyMeBySuperPower(false);
				}
				GameEngine.GetInstance().ResetBackgroundBlockFlags();
				
				GameEngine.GetInstance().FlyingPropsNum--;
			} else {
				// The rotation is reset before each random tilt, so tilts do not add up from frame
				// to frame.
				transform.localRotation = origRotation;
				transform.Rotate(new Vector3(0, 0, 1), Random.Range(-7.8f, SHAKING_OFFSET_MAX));
			}
				
		}

	}

}
