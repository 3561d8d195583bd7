using UnityEngine;

// A magic piece flying from a sun to a neighbouring fruit (GameEngine.CheckSunOutput sets TargetPos, PowerFlag 6
// and CubeObj). On arrival the sun's power raises the fruit's output by one.
public class KingBoosterPowerPieceScript : MonoBehaviour
{
	private const float TWEEN_TIME = 0.3f;
	//PowerFlag of the sun's output
	private const int POWER_SUN_OUTPUT = 6;

	private Vector3 targetPos;
	public Vector3 TargetPos
	{
		get { return targetPos; }
		set { targetPos = value; }
	}

	private int powerFalg;
	public int PowerFlag
	{
		get { return powerFalg; }
		set { powerFalg = value; }
	}

	private GameObject cubeObj;
	public GameObject CubeObj
	{
		get { return cubeObj; }
		set { cubeObj = value; }
	}

	void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "MoveTweenCompleteHandle", "onCompleteTarget", gameObject));
	}

	private void MoveTweenCompleteHandle()
	{
		if (cubeObj != null && powerFalg == POWER_SUN_OUTPUT)
		{
			GameCube cubeScript = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
			cubeScript.OutputNum++;
			GameEngine.GetInstance().ShowOutputNumIncreaseEffect(cubeScript);
		}
		Destroy(gameObject);
	}
}
