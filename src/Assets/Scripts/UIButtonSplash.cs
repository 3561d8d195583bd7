/*
 * Darkens the Background child sprite to 70% while pressed and sets it to white on release; each
 * press also raises the splash flag and resets its frame index, which Update only checks.
 */
using UnityEngine;

public class UIButtonSplash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		_splash = false;
		_sprite = transform.Find("Background").GetComponent(typeof(UISprite)) as UISprite;
		_orignalColor = _sprite.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(_splash == false)	return;
	}
	
	bool _splash;
	const int SPLASH_FRAME = 60;
	int _splashIndex;
	
	UISprite _sprite;
	Color _orignalColor;
	
	void OnPress(bool pressed){
		if(pressed == true){
			_splash = true;
			_splashIndex = 0;
		}
		if(pressed){
			_sprite.color = new Color(0.7f,0.7f,0.7f,1f);
		}else{
			_sprite.color = new Color(1f,1f,1f,1f);
		}
	}
}
