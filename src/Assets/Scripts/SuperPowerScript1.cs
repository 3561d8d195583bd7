/*
 * Runs the same effect as SuperPowerScript: a 0.15-second linear move to TargetPos with a stretch
 * to scale 100 by 40, then a 0.075-second squeeze to 8 by 2. After that the target cube is updated
 * and this object destroyed. It also exposes a trailPrefab field for the inspector. Set TargetPos,
 * PowerFlag and CubeObj before Start. The handlers are reached only through iTween onComplete
 * names, so they must keep their names.
 */
using UnityEngine;

public class SuperPowerScript1 : MonoBehaviour
{
    private const float TWEEN_TIME = 0.15f;

    public GameObject trailPrefab;

    private int targetX;
    private int targetY;

    private Vector3 targetPos;
    private int powerFalg;

    private GameObject cubeObj;     //目标
    private GameCube cubeBaseScript;   //目标BASE 脚本

    public Vector3 TargetPos
    {
        get
        {
            return targetPos;
        }
        set
        {
            targetPos = value;
        }
    }

    public int PowerFlag
    {
        get
        {
            return powerFalg;
        }
        set
        {
            powerFalg = value;
        }
    }


    public GameObject CubeObj
    {
        get
        {
            return cubeObj;
        }
        set
        {
            cubeObj = value;
        }
    }

    public GameCube CubeBaseScript
    {
        get
        {
            return cubeBaseScript;
        }
        set
        {
            cubeBaseScript = value;
        }
    }


    // Use this for initialization
    void Start()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", targetPos, "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "MoveTweenCompleteHandle", "onCompleteTarget", this.gameObject));
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(100.0f, 40.0f, 1.0f), "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Runs when the move ends; its own onComplete leads on to ScaleTweenCompleteHandle.
    /// </summary>
    private void MoveTweenCompleteHandle()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(8.0f, 2.0f, 1.0f), "time", 0.075f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle", "onCompleteTarget", this.gameObject));
    }

    private void ScaleTweenCompleteHandle()
    {
        // A null CubeObj skips all cube work, but the effect object is still destroyed.
        if (cubeObj != null)
        {
            GameCube cubeScript = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            cubeScript.DisplaySuperPowerLightAnim();

			// Only the cross, hexagon and square prize flags change the cube's power type; the
			// vertical and horizontal clear-line flags fall through with no change.
			switch(powerFalg)
			{
			case ConstDefines.NORMAL_CUBE_TYPE_CROSS_PRIZE:
				cubeScript.ChangeToPowerCube(ConstDefines.NORMAL_CUBE_TYPE_CROSS_PRIZE);
				break;

			case ConstDefines.NORMAL_CUBE_TYPE_HEXAGON_PRIZE:
                cubeScript.ChangeToPowerCube(ConstDefines.NORMAL_CUBE_TYPE_HEXAGON_PRIZE);
				break;

			case ConstDefines.NORMAL_CUBE_TYPE_SQUARE_PRIZE:
                cubeScript.ChangeToPowerCube(ConstDefines.NORMAL_CUBE_TYPE_SQUARE_PRIZE);
				break;

			case ConstDefines.NORMAL_CUBE_TYPE_NEW_CLEAR_LINE_VERTICAL:
				break;

			case ConstDefines.NORMAL_CUBE_TYPE_NEW_CLEAR_LINE_HORIZONTAL:
				break;
			}
			// The cube is marked and then destroyed by the super power whatever the flag was.
			cubeScript.PowerFruitsLiveOneStepFlag = true;
            cubeScript.DestroyMeBySuperPower(false);

        }
        GameObject.Destroy(this.gameObject);
    }

    void Update()
    {
    }
}
