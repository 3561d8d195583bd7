/*
 * Shrinks a green sprite from scale 100 toward zero while fading it in and letting it drift down,
 * then destroys it.
 */
using UnityEngine;

public class VolutionInCircleScript : MonoBehaviour {
	UISprite _sprite;
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.depth = 16;
		_sprite.transform.localScale = new Vector3 (100f, 100f, 1.0f);
		_sprite.color = new Color (0f, 1f, 0.0f, 1.0f);
		_sprite.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
		_sprite.alpha += 0.5f * Time.deltaTime;
		// At 25 units per second from 100, the shrink lasts about 4 seconds. Alpha rises by 0.5
		// per second and the sprite drifts about 12 units down.
		float newScale = _sprite.transform.localScale.x - 25f * Time.deltaTime;
		if (newScale <= 0f)
		{
			newScale = 0f;
			Destroy(gameObject);//Destroy self as boost over
			// Returning skips applying a zero scale to an object already marked for destruction.
			return;
		}
		
		_sprite.transform.localScale = new Vector3 (newScale, newScale, 1.0f);
		_sprite.transform.localPosition = new Vector3 (_sprite.transform.localPosition.x,
		                                             _sprite.transform.localPosition.y - 3 * Time.deltaTime, 
		                                             _sprite.transform.localPosition.z);
	}
}
