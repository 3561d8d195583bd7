using UnityEngine;

// The twin of VolutionInCircleScript: a circle of a vortex that blows out. CubeVolutionObj adds it to a copy of
// GameEngine.volutionCirclePrefab; the circle grows from nothing and fades, then is gone.
public class VolutionOutCircleScript : MonoBehaviour
{
	UISprite _sprite;

	void Start()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.depth = CubeVolutionObj.SPRITE_DEPTH;
		_sprite.transform.localScale = new Vector3(0f, 0f, 1.0f);
		_sprite.color = new Color(0f, 0f, 1f, 1.0f);
		_sprite.alpha = 1;
	}

	void Update()
	{
		_sprite.alpha -= CubeVolutionObj.ALPHA_SPEED * Time.deltaTime;
		float newScale = _sprite.transform.localScale.x + CubeVolutionObj.VOLUTION_OUT_SCALE_SPEED * Time.deltaTime;
		if (newScale >= CubeVolutionObj.VOLUTION_IN_START_SIZE || _sprite.alpha <= 0f)
		{
			Destroy(gameObject);
			return;
		}

		_sprite.transform.localScale = new Vector3(newScale, newScale, 1.0f);
		_sprite.transform.localPosition = new Vector3(_sprite.transform.localPosition.x,
		                                              _sprite.transform.localPosition.y + CubeVolutionObj.Y_SPEED * Time.deltaTime,
		                                              _sprite.transform.localPosition.z);
	}
}
