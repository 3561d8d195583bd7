using UnityEngine;

public class UISpriteWidthAutoFill : MonoBehaviour {
	// Use this for initialization
	UISprite _sprite;
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		// Width is set once from the screen width in pixels times UICameraSize(). Height and Z
		// scale are kept, and later screen size changes are not followed.
		_sprite.transform.localScale =  new Vector3(Screen.width * MyUIRoot.GetInstance().UICameraSize(), 
		                                          _sprite.transform.localScale.y , _sprite.transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
