/*
 * Loops a pulsing ring. Each frame the sprite fades and grows by 1.5%. Once alpha is 0.05 or less,
 * it snaps back to full opacity and its pixel-perfect size and pulses again.
 */
using UnityEngine;

public class FacebookPlayerRingEffect : MonoBehaviour 
{
    private const int MIN_SIZE = 80;
    private const int MAX_SIZE = 120;
    private UISprite _sprite;

    private float alphaStep;
    private const float ALPHA_INIT_STEP = 0.15f;
    private const float ALPHA_MIN_STEP = 0.02f;
    private const float ALPHA_MAGIC = 0.4f;

    private const float SCALE_STEP = 1.015f;

    void Start () 
	{
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.alpha = 1;
        alphaStep = ALPHA_INIT_STEP;

        _sprite.MakePixelPerfect();
    }

	void Update () 
	{

        _sprite.alpha -= alphaStep;
        // Trace: the step goes 0.15, 0.06, 0.024, then is clamped to 0.02. Once alpha is 0.2 or
        // less, the branch below overrides the clamp with 0.01.
        alphaStep *= ALPHA_MAGIC;

        if (alphaStep < ALPHA_MIN_STEP)
        {
            alphaStep = ALPHA_MIN_STEP;
        }

        _sprite.transform.localScale *= SCALE_STEP;


        if (_sprite.alpha <= 0.05f)
        {
            _sprite.alpha = 1;
            alphaStep = ALPHA_INIT_STEP;
            _sprite.MakePixelPerfect();
        }
        else if (_sprite.alpha <= 0.2f)
        {
            alphaStep = 0.01f;
        }
       

    }

   
}
