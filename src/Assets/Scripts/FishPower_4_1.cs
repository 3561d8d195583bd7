/*
 * Plays a one-shot flash driven by a frame counter. The sprite starts at scale 20 and stays fully
 * opaque while its scale changes by scaleStep for 24 frames. It then fades out over the next 14
 * frames and destroys its GameObject.
 */
using UnityEngine;

public class FishPower_4_1 : MonoBehaviour
{
    private const int STARTUP_SIZE = 20;
    private const int END_SIZE = 200;

    private float scaleStep;
    private float alphaStep;

    private const int PHASE_1_FRAME = 24;
    private const int PHASE_2_FRAME = 14;

    private UISprite _sprite;
    private int _frameIndex;

    void Start()
    {
        _frameIndex = 0;
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.transform.localScale = new Vector3(STARTUP_SIZE, STARTUP_SIZE, 1);
        _sprite.alpha = 0;

        scaleStep = -7.5f;

        // At 1/14 per frame, alpha reaches zero exactly at frame 38, and frame 39 destroys the
        // object.
        alphaStep = 1.0f / PHASE_2_FRAME;
    }

    void Update()
    {
        _frameIndex++;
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
