/*
 * Plays a one-shot ring that grows, swaps sprite frames and fades. For 50 opaque frames it grows
 * 2.4 per frame, from 120 to 240. It then fades by 0.1 over 10 frames and destroys itself on frame
 * 61.
 */
using UnityEngine;

public class FishPower_4_2 : MonoBehaviour
{
    private const int STARTUP_SIZE = 120;
    private const int END_SIZE = 240;

    private float scaleStep;
    private float alphaStep;

    private const int PHASE_1_FRAME = 50;
    private const int PHASE_2_FRAME = 10;

    private const int FRAME_GAP = 15;

    private UISprite _sprite;
    private int _frameIndex;

    void Start()
    {
        _frameIndex = 0;
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.transform.localScale = new Vector3(STARTUP_SIZE, STARTUP_SIZE, 1);
        _sprite.alpha = 0;

        scaleStep = 2.4f;

        alphaStep = 1.0f / PHASE_2_FRAME;
    }

    void Update()
    {
        _frameIndex++;

        // Integer division picks the sprite suffix: frames 1-14 give 1, 15-29 give 2, 30-44 give
        // 3, and frame 45 onward is capped at 4.
        int i = (_frameIndex + FRAME_GAP) / FRAME_GAP;
        if (i > 4)
        {
            i = 4;
        }
        _sprite.spriteName = "fishPower_4_2_2" + i;


        if (_frameIndex <= PHASE_1_FRAME)
        {
            _sprite.alpha = 1;
            _sprite.transform.localScale = new Vector3(_sprite.transform.localScale.x + scaleStep, _sprite.transform.localScale.y + scaleStep, 1);
        }
        else if (_frameIndex <= (PHASE_1_FRAME + PHASE_2_FRAME))
        {
            _sprite.alpha -= alphaStep;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
