/*
 * Plays a four-frame flip-book that swaps sprites every 8 updates while growing 3% per update. It
 * starts fading on its third frame and destroys itself once past frame 4.
 */
using UnityEngine;

public class FishPower_5_2 : MonoBehaviour
{

    private int frameIndex;
    private int spriteFrameIndex;
    private const int FRAME_GAP = 8;
    private const float SCALE_STEP = 1.03f;
    private const float ALPHA_STEP = 0.03f;

    private UISprite _sprite;

    // Use this for initialization
    void Start()
    {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;

        // Starting at 7 makes the first Update compute 8 / 8 = 1.
        frameIndex = 7;

        _sprite.spriteName = "FishPower_5_40";
        _sprite.MakePixelPerfect();
    }

    // Update is called once per frame
    void Update()
    {
        frameIndex++;
        spriteFrameIndex = frameIndex / FRAME_GAP;

        // Fading runs from frameIndex 24 through 40, 17 updates, removing 0.51 of alpha in total.
        if (spriteFrameIndex > 2)
        {
            _sprite.alpha -= ALPHA_STEP;
        }
        if (spriteFrameIndex > 4)
        {
            Destroy(gameObject);
        }


        switch (spriteFrameIndex)
        {
            case 1:
                _sprite.spriteName = "FishPower_5_40";
                // Scale compounds from the pixel-perfect size: 24 updates over frames 1-3 give
                // 1.03^24 ≈ 2.03 times.
                _sprite.transform.localScale *= SCALE_STEP;
                break;
            case 2:
                _sprite.spriteName = "FishPower_5_41";
                _sprite.transform.localScale *= SCALE_STEP;
                break;
            case 3:
                _sprite.spriteName = "FishPower_5_42";
                _sprite.transform.localScale *= SCALE_STEP;
                break;
            case 4:
                _sprite.spriteName = "FishPower_5_43";
                // Frame 4 discards the compounded size and resets to 600 on every update, so the
                // scale holds at 618 for its 8 updates.
                _sprite.transform.localScale = new Vector3(600, 600, 1);
                _sprite.transform.localScale *= SCALE_STEP;
                break;
            default:
                _sprite.spriteName = "FishPower_5_43";
                _sprite.transform.localScale *= SCALE_STEP;
                break;

        }

    }
}
