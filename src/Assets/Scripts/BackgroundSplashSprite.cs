/*
 * Drives a full-screen UISprite used as a victory splash. Start registers the static instance,
 * hides the sprite and scales it to the screen. StartVictorySplash sets the alpha and a starting
 * tint. Then, while in the victory state, each Update moves the red, green and blue channels by a
 * fixed step and turns each one around at its own bounds, so the tint pulses until HideSplash
 * returns to the none state.
 */
using UnityEngine;

public class BackgroundSplashSprite : MonoBehaviour {
	
	private static BackgroundSplashSprite _instance;

	private UISprite _sprite;
	
	public const int STATE_NONE = 0;
	public const int STATE_VICTORY_SPLASH = 1;



	private int _state;

	public const float COLOR_FACTOR_STEP = 0.005f;
	
	private bool rDirection;
	private bool gDirection;
	private bool bDirection;
	
	public static BackgroundSplashSprite GetInstance() {
		return _instance;
	}
	
	void Start () {
		_instance = this;
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;	
		
		HideSplash();
		
		// The scale is screen pixels times the UI camera size; for example, 640 by 960 with a size
		// of 1 gives 640 by 960.
		transform.localScale = new Vector3(Screen.width * MyUIRoot.GetInstance().UICameraSize(), Screen.height* MyUIRoot.GetInstance().UICameraSize(), 1);
		
	}
	
	void Update () {
		switch (_state) {
			case STATE_VICTORY_SPLASH:
				float mr = _sprite.color.r;
				float mg = _sprite.color.g;
				float mb = _sprite.color.b;
				
				
				if (rDirection) {
					mr+=COLOR_FACTOR_STEP;
					if (mr >= 0.01f) {
						rDirection = false;
					}
				} else {
					mr-=COLOR_FACTOR_STEP;	
					if (mr <= 0) {
						rDirection = true;
					}
				}
				
				// Green starts at 0.6 from StartVictorySplash, climbs to 0.9, then falls to 0.4
				// and back up, about 100 frames per leg at 0.005 a frame.
				if (gDirection) {
					mg+=COLOR_FACTOR_STEP;	
					if (mg >= 0.9f) {
						gDirection = false;
					}
				} else {
					mg-=COLOR_FACTOR_STEP;	
					if (mg <= 0.4) {
						gDirection = true;
					}
				}	

				// Blue starts at 0.9 and only wavers between 0.89 and 0.91.
				if (bDirection) {
					mb+=COLOR_FACTOR_STEP;
					if (mb >= 0.91f) {
						bDirection = false;
					}
				} else {
					mb-=COLOR_FACTOR_STEP;
					if (mb <= 0.89) {
						bDirection = true;
					}
				}

				// Alpha is read from _sprite.alpha, so the value passed to StartVictorySplash
				// holds while the colors cycle.
				_sprite.color = new Color(mr, mg, mb, _sprite.alpha);			
				break;
		}	
	}
	
	public void HideSplash() {
		_state = STATE_NONE;
		_sprite.alpha = 0;
	}
	
	public void StartVictorySplash(float al) {
		_state = STATE_VICTORY_SPLASH;
		_sprite.alpha = al;
		
		_sprite.color = new Color(0f,0.6f,0.9f,al);
		rDirection = gDirection = bDirection = true;
	}
}
