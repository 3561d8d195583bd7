/*
 * Pops a sprite in by tweening its scale from nearly zero up to ORIG_ALPHA_W by ORIG_ALPHA_H,
 * holds it, then slides it down and fades it before destroying it. ProcessCo switches state after
 * inTime and then after lastTime. Update raises alpha each frame during the first two states. In
 * the out state it lowers the sprite and its alpha each frame.
 */
using UnityEngine;
using System.Collections;

public class SpriteScaleInDownOut : MonoBehaviour {
	public float startAlpha = 0.2f;
	public float alphaStep = 0.1f;
	public const int STATE_IN = 1;
	public const int STATE_LAST = 2;
	public const int STATE_OUT = 3;
	float inTime = 0.333f;
	float lastTime = 0.6f;
	int currentState = STATE_IN;
	UISprite _sprite;
	public float outAlphaStep = 0.06f;
	public float outYStep = 0.4f;
	public int ORIG_ALPHA_W = 100;
	public int ORIG_ALPHA_H = 100;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = startAlpha;
		// The starting scale is tiny but not zero, so the sprite grows out of a point.
		_sprite.transform.localScale = new Vector3 (.05f, .05f, 1.0f);
		iTween.ScaleTo (_sprite.gameObject, 
		                iTween.Hash ("scale", new Vector3 (ORIG_ALPHA_W, ORIG_ALPHA_H, 1.0f), 
		             "time", inTime, "islocal", true,
		             "easetype", iTween.EaseType.easeOutBack
		             ));
		StartCoroutine("ProcessCo");
	}
	
	IEnumerator ProcessCo()
	{
		currentState = STATE_IN;
		yield return new WaitForSeconds(inTime);
		currentState = STATE_LAST;
		yield return new WaitForSeconds(lastTime);
		currentState = STATE_OUT;
	}
	
	// Update is called once per frame
	void Update () {
		switch (currentState )
		{
		case STATE_IN:
		case STATE_LAST:
			if (_sprite.alpha <= 1)
			{
				_sprite.alpha += alphaStep;
			}
			break;
		case STATE_OUT:
			// Each out frame moves the sprite down one unit and takes outAlphaStep from alpha.
			// Both steps are per frame, so the exit speed depends on frame rate. From alpha 1 it
			// lasts about 17 frames.
			_sprite.transform.localPosition = new Vector3 (_sprite.transform.localPosition.x,
			                                             _sprite.transform.localPosition.y - 1.0f,
			                                             _sprite.transform.localPosition.z);
			_sprite.alpha -= outAlphaStep;
			
			if (_sprite.alpha <= 0.0f)
			{
				Destroy(gameObject);
			}
			
			break;
		}
	}
}
