/*
 * Plays a configurable one-shot burst. The setters take effect only when called before Start. The
 * sprite grows linearly from the start size to the end size while opaque, then fades while growing
 * geometrically, then is destroyed.
 */
using UnityEngine;

public class FishPower_4_4 : MonoBehaviour
{
    private int STARTUP_SIZE = 20;
    private int END_SIZE = 300;

    private float scaleStep;
    private float alphaStep = 0.02f;

    private int PHASE_1_FRAME = 12;
    private int PHASE_2_FRAME = 20;

    private int startUpRotate;
    private float phase2SacleStep = 1.02f;

    private const int ROTATE_SPEED = 30;

    private string spriteName;

    private UISprite _sprite;
    private int _frameIndex;

    void Start()
    {
        _frameIndex = 0;
        _sprite = GetComponent(typeof(UISprite)) as UISprite;

        // Expects SetSpriteName to have run before Start; an empty string keeps the sprite already
        // on the component.
        if (!spriteName.Equals(""))
        {
            _sprite.spriteName = spriteName;
        }

        _sprite.transform.localScale = new Vector3(STARTUP_SIZE, STARTUP_SIZE, 1);
        _sprite.alpha = 0;

        // With the defaults, (300 - 20) / 12 ≈ 23.33 per frame, reaching 300 at frame 12. A
        // phase-1 count of 0 yields an infinite step.
        scaleStep = 1.0f*(END_SIZE - STARTUP_SIZE) / PHASE_1_FRAME;



        transform.Rotate(new Vector3(0, 0, 1), startUpRotate);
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
            // With the defaults, 20 frames at ×1.02 end near 1.49 times the phase-1 size, and
            // alpha only drops to 0.6 before destruction.
            _sprite.transform.localScale *= phase2SacleStep;

        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SetSize(int s, int e)
    {
        STARTUP_SIZE = s;
        END_SIZE = e;
    }

    public void SetRotate(int r)
    {
        startUpRotate = r;
    }

    public void SetSpriteName(string s)
    {
        spriteName = s;
    }

    public void SetFrameCount(int p1, int p2)
    {
        PHASE_1_FRAME = p1;
        PHASE_2_FRAME = p2;
    }

    public void SetPhase2ScaleFactor(float f)
    {
        phase2SacleStep = f;
    }

    public void SetAlphaStep(float f)
    {
        alphaStep = f;
    }

}
