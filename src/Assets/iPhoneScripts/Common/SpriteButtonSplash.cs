using UnityEngine;

public class SpriteButtonSplash : MonoBehaviour {

	UISprite _sprite;
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// A press dims the sprite to 70% grey and release restores white. Alpha stays at 1 both times.
	/// </summary>
	void OnPress(bool pressed)
	{
		if (pressed) 
		{
			_sprite.color = new Color (0.7f, 0.7f, 0.7f, 1.0f);
		}
		else
		{
			_sprite.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		}
	} 
}
