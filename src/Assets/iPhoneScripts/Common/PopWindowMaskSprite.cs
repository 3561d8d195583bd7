/*
 * Prepares a UISprite as a dark mask. It starts fully transparent, takes a randomly chosen
 * PopWindowMask sprite, and is tinted black at ALPHA_MAX.
 */
using UnityEngine;

public class PopWindowMaskSprite : MonoBehaviour {
	private bool _showFlag = true;
	private bool _hideFlag = true;
	public const float ALPHA_SPEED = 3.33f;
	public const float ALPHA_MAX = 0.7f;

	UISprite _sprite;
	public bool ShowFlag
	{
		get{return _showFlag;}
		set {_showFlag = value;}
	}
	
	public bool HideFlag
	{
		get{return _hideFlag;}
		set {_hideFlag = value;}
	}
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = 0;
		// Random.Range with int arguments excludes the upper bound, so the suffix is 1 to 5.
		_sprite.spriteName = string.Concat("PopWindowMask", Random.Range(1, 6));
		_sprite.color = new Color (0f, 0, 0, ALPHA_MAX);
		ShowFlag = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
