/*
 * Moves its object up by X_STEP each frame, fades the textLabel child by 10% per frame after 40
 * frames, and destroys the object after 80.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {

	private int totalFrames = 0;
	
	private float X_STEP = 0.4f;
	
	private int _frames = 0;
	private const int TOTAL_LAST_FRAMES = 80;
	private const int TOTAL_DISAPPEAR_FRAMES = 40;
	
	private UILabel _label;

	void Start () {
		totalFrames = TOTAL_LAST_FRAMES;
		_frames = 0;
		_label = transform.Find("textLabel").GetComponent(typeof(UILabel)) as UILabel;
	}
	
	/// <summary>
	/// Sets the per-frame upward step that Update adds to y.
	/// </summary>
	public void SetXStep(float f) {
		X_STEP = f;
	}
	
	void Update () {
		_frames++;
		
		if (_frames > TOTAL_LAST_FRAMES) {
			Destroy(gameObject);
		}
		
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + X_STEP, transform.localPosition.z);
		
		if (_frames > TOTAL_DISAPPEAR_FRAMES) {
			// Over the last 40 frames the alpha drops to 0.9^40, about 1.5% of its starting value.
			_label.alpha *= 0.9f;
		}
	}
}
