/*
 * Sets its label's alpha to 1.5 minus frame/16, so it stays at or above full alpha for the first 8
 * frames and is still at about 0.44 when it is destroyed after 16 frames.
 */
using UnityEngine;

public class FruitScoreScript : MonoBehaviour {
	
	private UILabel _label;

	private const int LAST_FRAME = 16;

	private int frameIndex;

	
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		frameIndex++;
		_label.alpha = 1.5f - (frameIndex * 1f/LAST_FRAME);
		
		if (frameIndex > LAST_FRAME) {
			Destroy(gameObject);
		}
	}
}
