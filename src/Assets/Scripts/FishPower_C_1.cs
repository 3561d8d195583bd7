/*
 * Plays a one-shot flipbook effect. A counter advances on every Update, and every second frame
 * selects the next of 22 sprites, FishPower_C_01 to FishPower_C_22, each set to a 1200 by 1200
 * local scale. Once the index passes 22, the object destroys itself.
 */
using UnityEngine;

public class FishPower_C_1 : MonoBehaviour {

	/// <summary>
	/// frameIndex counts Updates, and spriteFrameIndex is that count divided by FRAME_GAP.
	/// </summary>
	private int frameIndex;
	private int spriteFrameIndex;
	private const int FRAME_GAP = 2;
	private const float SCALE_STEP = 1.01f;

	private const int SPRITE_SIZE = 1200;

	private UISprite _sprite;

	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;

		// Starting at 1 means the first Update makes it 2, giving sprite index 1.
		frameIndex = 1;
		_sprite.spriteName = "FishPower_C_01";
		// MakePixelPerfect sizes the sprite to its image, but the first Update replaces that scale
		// with SPRITE_SIZE.
		_sprite.MakePixelPerfect();
	}
	
	void Update () {
		frameIndex++;
		// Integer division maps two counts to one index: 44 and 45 give 22, and 46 gives 23.
		spriteFrameIndex = frameIndex / FRAME_GAP;
		// Destroy only takes effect at the end of the frame, so the switch below still runs once
		// with index 23.
		if (spriteFrameIndex > 22) {
			Destroy(gameObject);
		}
	
		switch (spriteFrameIndex) {
		case 1:
			_sprite.spriteName = "FishPower_C_01";
			// Every case sets the same 1200 scale; only the sprite name changes.
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 2:
			_sprite.spriteName = "FishPower_C_02";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 3:
			_sprite.spriteName = "FishPower_C_03";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 4:
			_sprite.spriteName = "FishPower_C_04";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 5:
			_sprite.spriteName = "FishPower_C_05";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;
			
		case 6:
			_sprite.spriteName = "FishPower_C_06";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 7:
			_sprite.spriteName = "FishPower_C_07";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 8:
			_sprite.spriteName = "FishPower_C_08";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 9:
			_sprite.spriteName = "FishPower_C_09";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 10:
			_sprite.spriteName = "FishPower_C_10";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 11:
			_sprite.spriteName = "FishPower_C_11";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 12:
			_sprite.spriteName = "FishPower_C_12";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 13:
			_sprite.spriteName = "FishPower_C_13";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 14:
			_sprite.spriteName = "FishPower_C_14";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 15:
			_sprite.spriteName = "FishPower_C_15";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 16:
			_sprite.spriteName = "FishPower_C_16";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 17:
			_sprite.spriteName = "FishPower_C_17";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 18:
			_sprite.spriteName = "FishPower_C_18";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 19:
			_sprite.spriteName = "FishPower_C_19";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 20:
			_sprite.spriteName = "FishPower_C_20";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 21:
			_sprite.spriteName = "FishPower_C_21";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		case 22:
			_sprite.spriteName = "FishPower_C_22";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;

		// Reached only when the index passes 22, on the frame the object is destroyed, and shows
		// the last sprite again.
		default:
			_sprite.spriteName = "FishPower_C_22";
			_sprite.transform.localScale = new Vector3(SPRITE_SIZE, SPRITE_SIZE, 1);
			break;
		}
	}
}
