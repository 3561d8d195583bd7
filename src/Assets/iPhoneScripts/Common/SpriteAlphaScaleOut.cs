using UnityEngine;

public class SpriteAlphaScaleOut : MonoBehaviour {
	UISprite _sprite;
	const float ALPHA_STEP = 0.8f;
	const float SCALE_STEP = 1.02f;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// At 0.8 per second, a sprite at full alpha is gone in 1.25 s.
		_sprite.alpha -= ALPHA_STEP * Time.deltaTime;
		if (_sprite.alpha <= 0)
		{
			Destroy(gameObject);
		}
		else//scale out
		{
			// Grows 2% per frame, so the final size depends on frame rate.
			this.transform.localScale *= SCALE_STEP;
		}
	}
}
