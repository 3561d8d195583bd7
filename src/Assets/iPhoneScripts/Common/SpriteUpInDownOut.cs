/*
 * Drops a sprite in from inYOffsetStarPos above its resting spot, holds it, then slides it down
 * and fades it before destroying it. Start sets the size, alpha and starting offset, and begins an
 * iTween move back to the resting spot. ProcessCo moves currentState from in to hold to out on
 * timers. Update then drives the per-frame alpha changes and the exit.
 */
using UnityEngine;
using System.Collections;

public class SpriteUpInDownOut : MonoBehaviour {
	public float startAlpha = 0.1f;
	public float alphaStep = 0.1f;
	public int inYOffsetStarPos = 120;
	public const int STATE_IN = 1;
	public const int STATE_LAST = 2;
	public const int STATE_OUT = 3;
	float inTime = 0.33f;
	float lastTime = 0.7f;
	int currentState = STATE_IN;
	UISprite _sprite;
	public float outAlphaStep = 0.06f;
	public float outYStep = 0.4f;
	Vector3 origPos;
	int sWidth = -1;
	int sHeight = -1;
	
	/// <summary>
	/// This takes effect only if called before Start, which reads the size once.
	/// </summary>
	public void SetSpriteWidthHeight(int w, int h)
	{
		sWidth = w;
		sHeight = h;
	}
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		if (sWidth > 0 && sHeight > 0)
		{
			_sprite.transform.localScale = new Vector3(sWidth, sHeight, 1);
		}
		else //original
		{
			_sprite.MakePixelPerfect();
			// Without a fixed size, the sprite is set to its pixel-perfect size and then doubled.
			_sprite.transform.localScale *= 2;
		}
		
		_sprite.alpha = startAlpha;
		// The resting position is captured before the offset, so the tween ends there.
		origPos = _sprite.transform.localPosition;
		_sprite.transform.localPosition = new Vector3 (origPos.x, origPos.y + inYOffsetStarPos,  origPos.z);
		
		iTween.MoveTo (_sprite.gameObject, 
		               iTween.Hash ("position", origPos, 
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
			// Starting at 0.1 with a step of 0.1, alpha passes 1 after about 10 frames.
			if (_sprite.alpha <= 1)
			{
				_sprite.alpha += alphaStep;
			}
			break;
		case STATE_OUT:
			// Each out frame moves the sprite down one unit and takes 0.06 from alpha. From alpha
			// 1 it lasts about 17 frames.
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
