/*
 * Plays a configurable stretched flash. The sprite starts at a set width, height and rotation. It
 * resizes linearly toward one width while opaque, then toward a second width while fading, and is
 * destroyed after both phases. Height follows width at the start aspect ratio. The setters must
 * run before Start, which turns them into per-frame steps.
 */
using UnityEngine;

public class FishPower_4_5 : MonoBehaviour 
{
    private int startSizeX = 320;
	private int startSizeY = 26;

	private int endSizePhase1 = 250;
	private int endSizePhase2 = 300;

	private float scaleStep1 = 1.05f;
	private float scaleStep2 = 1.02f;

	private float alphaStep = 0.02f;

	private int PHASE_1_FRAME = 15;
	private int PHASE_2_FRAME = 15;

	private int _frameIndex;

	private float growStep1X;
	private float growStep1Y;

	private float growStep2X;
	private float growStep2Y;

    private int startRotation;

    private UISprite _sprite;

    private Vector3 targetPos;

	public void SetStartSize(int w, int h)
	{
		startSizeX = w;
		startSizeY = h;

	}

	public void SetAlphaStep(float a1)
	{
		alphaStep = a1;

	}

	public void SetEndSize(int ps1, int ps2)
	{
		endSizePhase1 = ps1;
		endSizePhase2 = ps2;

	}

	public void SetPhaseFrame(int f1, int f2)
	{
		PHASE_1_FRAME = f1;
		PHASE_2_FRAME = f2;

	}

	public void SetStartRotation(int sr)
	{
		startRotation = sr;

	}





    // Use this for initialization
    void Start () 
	{
        _sprite = GetComponent(typeof(UISprite)) as UISprite;

		_sprite.transform.localScale = new Vector3(startSizeX, startSizeY, 1);
		transform.Rotate (new Vector3(0, 0, 1), startRotation);

		// Integer division truncates toward zero: the defaults give (250 - 320) / 15 = -4, so
		// phase 1 ends at width 260. A zero frame count throws here.
		growStep1X = (endSizePhase1 - startSizeX) / PHASE_1_FRAME;

		// This is the height that keeps the start ratio at the phase-1 width: 250 × 26 / 320 =
		// 20.3125, so the height step is about -0.379 per frame.
		float endSizeY1 = 1.0f * endSizePhase1 * startSizeY / startSizeX;
		growStep1Y = (endSizeY1 - startSizeY) / PHASE_1_FRAME;

		// This is also integer division: (300 - 250) / 15 = 3.
		growStep2X = (endSizePhase2 - endSizePhase1) / PHASE_2_FRAME;

		float endSizeY2 = 1.0f * endSizePhase2 * startSizeY / startSizeX;
		growStep2Y = (endSizeY2 - endSizeY1) / PHASE_2_FRAME;

    }

	// Update is called once per frame
	void Update () 
	{

		_frameIndex++;

		if (_frameIndex <= PHASE_1_FRAME) 
		{
            _sprite.alpha = 1;
            _sprite.transform.localScale = new Vector3 (_sprite.transform.localScale.x + growStep1X, _sprite.transform.localScale.y+ growStep1Y, 1);
		} 
		else if (_frameIndex <= PHASE_1_FRAME + PHASE_2_FRAME) 
		{
            _sprite.alpha -= alphaStep;
            _sprite.transform.localScale = new Vector3 (_sprite.transform.localScale.x + growStep2X, _sprite.transform.localScale.y+ growStep2Y, 1);
		}
		else
		{
            Destroy(gameObject);
        }
	}

   
}
