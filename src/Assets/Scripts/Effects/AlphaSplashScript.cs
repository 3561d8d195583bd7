using UnityEngine;

// Makes a sprite (the conveyor arrows of the board frame) pulse: its alpha goes down to minAlpha and back up to
// maxAlpha, alphaStep per second.
public class AlphaSplashScript : MonoBehaviour
{
	public float minAlpha;
	public float maxAlpha = 1f;
	public float alphaStep;

	private UISprite _sprite;
	private bool _fadeOut = true;

	void Start()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}

	void Update()
	{
		float alpha = _sprite.alpha + (_fadeOut ? -alphaStep : alphaStep) * Time.deltaTime;
		if (alpha <= minAlpha)
		{
			alpha = minAlpha;
			_fadeOut = false;
		}
		else if (alpha >= maxAlpha)
		{
			alpha = maxAlpha;
			_fadeOut = true;
		}
		_sprite.alpha = alpha;
	}
}
