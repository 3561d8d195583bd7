/*
 * Plays a flip-book effect. Every third Update advances to the next numbered sprite frame and sets
 * a fixed scale, which shrinks by 10 per frame from 420 to 300 and then holds at 300. After frame
 * 20 has shown for three updates, the object is destroyed. The frame number comes purely from an
 * update counter, so playback speed follows the frame rate rather than elapsed time.
 */
using UnityEngine;

public class FishPower_5_1 : MonoBehaviour
{
    private int frameIndex;
    private int spriteFrameIndex;
    /// <summary>
    /// These are the updates per sprite frame. Raising the value slows playback and delays
    /// destruction, which happens once frameIndex / FRAME_GAP first exceeds 20.
    /// </summary>
    private const int FRAME_GAP = 3;

    private UISprite _sprite;

	// Use this for initialization
	void Start () 
	{
        // Needs a UISprite on the same GameObject; every later line uses it.
        _sprite = GetComponent(typeof(UISprite)) as UISprite;

        // Starting at 2 makes the first Update compute 3 / 3 = 1, so playback begins at frame 1
        // with no frame-0 update.
        frameIndex = 2;

        _sprite.spriteName = "FishPower_5_01";
        // The native pixel size is shown only until the first Update, which replaces it with scale
        // 420.
        _sprite.MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () 
	{
        frameIndex++;
        // Integer division holds each sprite frame for three updates: frameIndex 3-5 gives 1, 6-8
        // gives 2, and 60-62 gives 20.
        spriteFrameIndex = frameIndex / FRAME_GAP;

        // The first update past frame 20 is at frameIndex 63. Destroy only removes the object
        // after the current Update, so the switch below still runs once on this update.
        if (spriteFrameIndex > 20)
        {
            Destroy(gameObject);
        }


        // Each case pairs a sprite name with an absolute scale. Scale therefore never accumulates,
        // and the three updates within one sprite frame write identical values.
        switch (spriteFrameIndex)
        {
            case 1:
                _sprite.spriteName = "FishPower_5_01";
                // Frames 1 to 13 step the scale down by 10 per frame: 420, 410, and so on down to
                // 300.
                _sprite.transform.localScale = new Vector3(420, 420, 1);
                break;
            case 2:
                _sprite.spriteName = "FishPower_5_02";
                _sprite.transform.localScale = new Vector3(410, 410, 1);
                break;
            case 3:
                _sprite.spriteName = "FishPower_5_03";
                _sprite.transform.localScale = new Vector3(400, 400, 1);
                break;
            case 4:
                _sprite.spriteName = "FishPower_5_04";
                _sprite.transform.localScale = new Vector3(390, 390, 1);
                break;
            case 5:
                _sprite.spriteName = "FishPower_5_05";
                _sprite.transform.localScale = new Vector3(380, 380, 1);
                break;
            case 6:
                _sprite.spriteName = "FishPower_5_06";
                _sprite.transform.localScale = new Vector3(370, 370, 1);
                break;
            case 7:
                _sprite.spriteName = "FishPower_5_07";
                _sprite.transform.localScale = new Vector3(360, 360, 1);
                break;
            case 8:
                _sprite.spriteName = "FishPower_5_08";
                _sprite.transform.localScale = new Vector3(350, 350, 1);
                break;
            case 9:
                _sprite.spriteName = "FishPower_5_09";
                _sprite.transform.localScale = new Vector3(340, 340, 1);
                break;
            case 10:
                _sprite.spriteName = "FishPower_5_10";
                _sprite.transform.localScale = new Vector3(330, 330, 1);
                break;
            case 11:
                _sprite.spriteName = "FishPower_5_11";
                _sprite.transform.localScale = new Vector3(320, 320, 1);
                break;


            case 12:
                _sprite.spriteName = "FishPower_5_12";
                _sprite.transform.localScale = new Vector3(310, 310, 1);
                break;
            case 13:
                _sprite.spriteName = "FishPower_5_13";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            // From frame 13 on, the scale stays at 300; only the sprite name keeps changing.
            case 14:
                _sprite.spriteName = "FishPower_5_14";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 15:
                _sprite.spriteName = "FishPower_5_15";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 16:
                _sprite.spriteName = "FishPower_5_16";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 17:
                _sprite.spriteName = "FishPower_5_17";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 18:
                _sprite.spriteName = "FishPower_5_18";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 19:
                _sprite.spriteName = "FishPower_5_19";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 20:
                _sprite.spriteName = "FishPower_5_20";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;



            // This case is selected only at frameIndex 63, the same update that requested
            // destruction.
            case 21:
                _sprite.spriteName = "FishPower_5_21";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 22:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 23:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 24:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 25:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 26:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 27:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 28:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 29:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;
            case 30:
                _sprite.spriteName = "FishPower_5_22";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;


            default:
                _sprite.spriteName = "FishPower_5_20";
                _sprite.transform.localScale = new Vector3(300, 300, 1);
                break;

        }


    }
}
