using UnityEngine;

// A magic piece homing in on a cube (GameEngine: the super bomb's pieces, and the magic booster 4).
// On arrival, as Props4PowerScript: PowerFlag -2 raises the cube's output; 1, 2, 3 and 6 turn it into that power
// cube first; then the cube is destroyed, as a match (walls around it are hit) when CheckDestroyTypeWallFlag is set.
public class Props3PowerScript1 : MonoBehaviour
{
	public Transform targetTransform;
	public GameCube cubeScript;
	public bool CheckDestroyTypeWallFlag;

	private int powerFalg;
	public int PowerFlag
	{
		get { return powerFalg; }
		set { powerFalg = value; }
	}

	private const int FLY_FRAMES = 20;
	private int _frames;

	void Start()
	{
		GameEngine.GetInstance().FlyingPropsNum++;
	}

	void Update()
	{
		_frames++;
		if (_frames < FLY_FRAMES && targetTransform != null)
		{
			Vector3 diff = (targetTransform.position - transform.position) / (FLY_FRAMES - _frames);
			transform.position = new Vector3(transform.position.x + diff.x, transform.position.y + diff.y, transform.position.z);
			return;
		}

		gameObject.name = "unnamed";
		Destroy(gameObject);
		GameEngine.GetInstance().FlyingPropsNum--;
		if (cubeScript == null)
		{
			return;
		}
		cubeScript.DisplaySuperPowerLightAnim();
		switch (powerFalg)
		{
			case -2: cubeScript.OutputNum++; return;
			case 1:
			case 2:
			case 3:
			case 6: cubeScript.ChangeToPowerCube(powerFalg); break;
		}
		cubeScript.PowerFruitsLiveOneStepFlag = true;
		if (CheckDestroyTypeWallFlag)
		{
			cubeScript.DestroyMe(0, true);
		}
		else
		{
			cubeScript.DestroyMeBySuperPower(false);
		}
	}
}
