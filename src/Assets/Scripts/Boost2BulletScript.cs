/*
 * Animates a boost bullet. Start shifts the sprite 120 right and 120 up of where it was placed,
 * then over 0.6 s tweens it to 80 right of that spot while rotating it to -60 degrees. When the
 * move finishes, the handler destroys the bullet, has the target cube destroy itself by super
 * power and resets the engine's background block flags.
 */
using UnityEngine;

public class Boost2BulletScript : MonoBehaviour {

	private UISprite _sprite;
	
	private const float TWEEN_TIME = 0.6f;
	private Vector3 origPos;

	void Start () {
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect();

		origPos = _sprite.transform.localPosition;
		
		_sprite.transform.localPosition = new Vector3(_sprite.transform.localPosition.x + 120 , _sprite.transform.localPosition.y + 120, _sprite.transform.localPosition.z);
		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(origPos.x + 80, origPos.y, origPos.z), "time", TWEEN_TIME, "islocal", true, 
			"onComplete", "TweenCompleteHandle", "onCompleteTarget", gameObject));	
		
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,0, -60), "time", TWEEN_TIME, "islocal", true)); 
	}
	
	private GameCube _targetCube;
	
	public GameCube TargetCube {
		set {
			_targetCube = value;
		}
	}
	
	void TweenCompleteHandle() {
		
		// Destroy takes effect at the end of the frame, so the calls below still run; TargetCube
		// must already be set by then.
		Destroy(gameObject);
		
		_targetCube.DestroyMeBySuperPower(false);
		GameEngine.GetInstance().ResetBackgroundBlockFlags();
		
	}

}
