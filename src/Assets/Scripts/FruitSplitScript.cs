/*
 * Turns a split-fruit sprite to a random whole angle from 1 to 359 degrees. Over 24 frames it
 * fades as 1.5 minus frame/24 and grows relative to GameEngine's tile size, then destroys itself.
 */
using UnityEngine;

public class FruitSplitScript : MonoBehaviour {
	
	private UISprite _sprite;

	private const int LAST_FRAME = 24;
	private const float SCALE_STEP_FLIP = 0.002f;
	
	private int frameIndex;
	
	private float scaleStep = 0.04f;
	private float scaleAmt = 0.8f;
	
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		_sprite.transform.Rotate(new Vector3(0,0,1), UnityEngine.Random.Range(1, 360));
	}
	
	void Update () {
		frameIndex++;

		
		_sprite.alpha = 1.5f - (frameIndex * 1f/LAST_FRAME);

		// The step shrinks by 0.002 each frame until it reaches that floor; on the first frame a
		// step of 0.038 takes the scale to 0.838 tiles.
		if (scaleStep > SCALE_STEP_FLIP) {
			scaleStep-=SCALE_STEP_FLIP;
		}
		
		scaleAmt = scaleAmt + scaleStep;
		
		_sprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*scaleAmt, GameEngine.GetInstance().tileHeight*scaleAmt, 1);

		if (frameIndex > LAST_FRAME) {
			Destroy(gameObject);
		}
	}
}
