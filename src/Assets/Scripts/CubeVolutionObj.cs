/*
 * Spawns a circle child from GameEngine's volutionCirclePrefab at its own centre every 60 frames,
 * and gives it an inward or outward animation script depending on volutionInFlag.
 */
using UnityEngine;

public class CubeVolutionObj : MonoBehaviour {

    // Circle 创生速度
    public const int CIRCLE_BIRTH_FRAME_GAP = 60;
    public const float Y_SPEED = 3.0f;
    public const float ALPHA_SPEED = 0.5f;
    public const int SPRITE_DEPTH = 16;
    public const int VOLUTION_IN_START_SIZE = 100;
    public const int VOLUTION_IN_SCALE_SPEED = 25;
    public const int VOLUTION_OUT_SCALE_SPEED = 25;
    public bool volutionInFlag = true;
    public Color inColor = new Color(0.0f, 0.0f, 1.0f, 1.0f);
    public Color outColor = new Color(0.0f, 1.0f, 0.0f, 1.0f);

    int _frameIndex;

    // Use this for initialization
    void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	    // The frame index starts at 0 and is checked before it is incremented, so circles appear
	    // on the first Update and then on frames 60, 120 and so on.
	    if(_frameIndex % CIRCLE_BIRTH_FRAME_GAP == 0)
        {
            GameObject _tempObj = GameObject.Instantiate(GameEngine.GetInstance().volutionCirclePrefab) as GameObject;
            _tempObj.transform.parent = this.transform;
            _tempObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            if(volutionInFlag)
            {
                _tempObj.AddComponent<VolutionInCircleScript>();
            }
            else
            {
                _tempObj.AddComponent<VolutionOutCircleScript>();
            }
        }
        _frameIndex++;
	}
}
