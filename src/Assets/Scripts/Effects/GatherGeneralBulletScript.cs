using UnityEngine;

// A star flying from the board to a gather slot for a target that is not a cube (a rescued fruit 22/23,
// a 5-power 663). GameEngine.GatherWithType sets TargetPos (the slot's world position) and GatherType.
public class GatherGeneralBulletScript : MonoBehaviour
{
	private Vector3 targetPos;
	public Vector3 TargetPos
	{
		get { return targetPos; }
		set { targetPos = value; _haveTarget = true; }
	}

	private int gatherType;
	public int GatherType
	{
		get { return gatherType; }
		set { gatherType = value; }
	}

	private const int FLY_FRAMES = 20;
	private int _frames;
	private bool _haveTarget;

	void Start()
	{
		GameEngine.GetInstance().FlyingGatherBulletNum++;
	}

	void Update()
	{
		_frames++;
		if (_frames < FLY_FRAMES && _haveTarget)
		{
			float stepX = (targetPos.x - transform.position.x) / (FLY_FRAMES - _frames);
			float stepY = (targetPos.y - transform.position.y) / (FLY_FRAMES - _frames);
			transform.position = new Vector3(transform.position.x + stepX, transform.position.y + stepY, transform.position.z);
			return;
		}

		Destroy(gameObject);
		GameEngine.GetInstance().FlyingGatherBulletNum--;
		if (_haveTarget)
		{
			StageManager.GetInstance().AddGatherType(gatherType);
		}
	}
}
