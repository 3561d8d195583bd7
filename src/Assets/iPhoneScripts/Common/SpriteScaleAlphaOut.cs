/*
 * Grows a sprite from a starting size while fading it, using time-scaled rates, and destroys it
 * once alpha reaches zero.
 */
using UnityEngine;

public class SpriteScaleAlphaOut : MonoBehaviour {
	UISprite _sprite;
	public int startUpSizeW = 30;
	public int startUpSizeH = 30;
	public float scaleFactorX = 40.0f;
	public float scaleFactorY = 40.0f;
	public float alphaStep = 2.0f;
	// Use this for initialization
	void Start () {
		_sprite = (UISprite)GetComponent (typeof(UISprite));
		_sprite.transform.localScale = new Vector3 (startUpSizeW, startUpSizeH, 1);
	}
	
	// Update is called once per frame
	void Update () {
		_sprite.transform.localScale += new Vector3 (scaleFactorX * Time.deltaTime, scaleFactorY * Time.deltaTime, 0);
		
		// From full alpha with alphaStep 2, the fade takes about half a second. In that time each
		// axis grows by about 20 units.
		_sprite.alpha -= alphaStep * Time.deltaTime;
		if (_sprite.alpha <= 0)
		{
			Destroy(gameObject);
		}

	}
}
