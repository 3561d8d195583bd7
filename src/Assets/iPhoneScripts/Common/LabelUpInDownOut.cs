/*
 * Animates a UILabel through a drop-in, a hold, and a grow-and-fade exit, then destroys its game
 * object. Callers set LabelText, Depth, the timings and an optional fixed size before Start runs,
 * because Start reads them only once. Start places the label inYOffsetStarPos above its resting
 * spot and uses iTween to move it back over inTime. ProcessCo advances currentState on timers.
 * Update raises alpha each frame until the out state, then enlarges and fades the label each frame
 * until alpha reaches zero.
 */
using UnityEngine;
using System.Collections;

public class LabelUpInDownOut : MonoBehaviour {
	public float startAlpha = 0.05f;
	public float alphaStep = 0.05f;
	
	public const int STATE_IN = 1;
	public const int STATE_LAST = 2;
	public const int STATE_OUT = 3;
	float inTime = 0.8f;
	float lastTime = 1.0f;
	int currentState = STATE_IN;
	string labelText;
	int depth;
	const float SCALE_OUT_STEP = 0.05f;
	
	public float InTime
	{
		set {inTime = value;}
	}
	
	public float LastTime
	{
		set {lastTime = value;}
	}
	
	UILabel _label;
	public float outAlphaStep = 0.06f;
	public float outYStep = 0.5f;
	Vector3 origScale, origPos;
	/// <summary>
	/// A value of -1 means no size was given, and Start then uses MakePixelPerfect. Both values
	/// must be positive for the fixed size to be used.
	/// </summary>
	int sWidth = -1;
	int sHeight = -1;
	int inYOffsetStarPos = 400;
	float thisScale = 1.0f;
	
	public int InYOffsetPos
	{
		get{return inYOffsetStarPos;}
		set {inYOffsetStarPos = value;}
	}
	
	public void SetSpriteWidthHeight(int w, int h)
	{
		sWidth = w;
		sHeight = h;
	}
	
	public string LabelText
	{
		get {return labelText;}
		set{labelText = value;}
	}
	
	public int Depth
	{
		get {return depth;}
		set {depth = value;}
	}
	
	// Use this for initialization
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
		_label.text = LabelText;
		_label.depth = Depth;
		if (sWidth > 0 && sHeight > 0)
		{
			_label.transform.localScale = new Vector3(sWidth, sHeight, 1);
		}
		else //original
		{
			_label.MakePixelPerfect();
		}
		
		_label.alpha = startAlpha;
		origPos = _label.transform.localPosition;
		// origScale is taken after the size is chosen, so the exit growth scales from the label's
		// real starting size.
		origScale = _label.transform.localScale;
		// origPos is captured before the offset is applied, so the tween ends on the label's
		// resting position.
		_label.transform.localPosition = new Vector3 (origPos.x, origPos.y + inYOffsetStarPos,  origPos.z);
		
		iTween.MoveTo (_label.gameObject, 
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
			// These steps are per frame, not time-scaled. Starting at 0.05 and adding 0.05 per
			// frame, alpha passes 1 after about 20 frames.
			if (_label.alpha <= 1)
			{
				_label.alpha += alphaStep;
			}
			break;
		case STATE_OUT:
			// Each out frame adds 0.05 to the scale factor and takes 0.06 from alpha. From alpha 1
			// that takes about 17 frames, so the label ends at roughly 1.85 times origScale.
			thisScale += SCALE_OUT_STEP;
			_label.transform.localScale = origScale * thisScale;
			_label.alpha -= outAlphaStep;
			
			if (_label.alpha <= 0.0f)
			{
				Destroy(gameObject);
			}
			
			break;
		}
	}
}
