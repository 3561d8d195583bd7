/*
 * Stretches the sprite once to cover the screen. It multiplies the screen's pixel size by
 * MyUIRoot's UICameraSize and adds 2 on each axis.
 */
using UnityEngine;

public class UISPriteSizeAutoFill : MonoBehaviour {
	// Use this for initialization
	UISprite _sprite;
	/// <summary>
	/// This flag makes the resize run only on the first Update. Later screen size changes are not
	/// followed.
	/// </summary>
	bool _initFlag = false;
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		if (!_initFlag)
		{
			_sprite.transform.localScale =  new Vector3(Screen.width * MyUIRoot.GetInstance().UICameraSize() + 2.0f,
		                                           Screen.height * MyUIRoot.GetInstance().UICameraSize() + 2.0f, 
		                                          _sprite.transform.localScale.z);
			_initFlag = true;
		}
	}
}
