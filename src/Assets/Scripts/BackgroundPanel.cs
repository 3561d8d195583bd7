/*
 * Keeps a static handle to the background panel and, in Start, records the main state and hides
 * its UISprite by setting its alpha to zero.
 */
using UnityEngine;

public class BackgroundPanel : MonoBehaviour {
	
	private static BackgroundPanel _instance;
	
	private int status;
	private float mainBgAlpha = 1;
	private float gameBgAlpha = 1;
	private float mapBgAlpha = 1;
	
	
	private float gameBgAlphaStep = 0.004f;
	
	private const int STATUS_MAIN = 1;
	private const int STATUS_GAME = 2;
	private const int STATUS_MAP = 3;
	
	private UISprite _sprite;

	
	void Start () {
		// The instance is stored here, so GetInstance returns null for any caller that runs before
		// this Start.
		_instance = this;
	
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		ShowMainBg();
	
		status = STATUS_MAIN;
		// The sprite stays invisible until other code raises its alpha.
		_sprite.alpha = 0;
	}
	
	void Update () {
	
	}
	
	public static BackgroundPanel GetInstance() {
		return _instance;
	}

	public void ShowMapBg() {
		
	}
	
	public void ShowMainBg() {
	
	}
	
	public void ShowGameBg() {
		
		
	}

}
