/*
 * Cycles its sprite through CubeLine1 to CubeLine8, changing the image on every fourth frame and
 * wrapping back to 1.
 */
using UnityEngine;

public class CubeLineAnimScript : MonoBehaviour {

	private const int MAX_AMIN_CLIPS = 8;
	
	private UISprite _sprite;
	
	private int frameIndex;
	private const int ANIM_FRAME_PER_CLIP = 4;
	
	private int clipIndex = 1;

	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	void Update () {
		frameIndex++;
		// The first change happens on frame 4, which shows CubeLine1.
		if (frameIndex % ANIM_FRAME_PER_CLIP != 0) {
			return;
		}
		
		_sprite.spriteName = "CubeLine" + clipIndex;
		clipIndex++;
		if (clipIndex > MAX_AMIN_CLIPS) clipIndex = 1;
	}
}
