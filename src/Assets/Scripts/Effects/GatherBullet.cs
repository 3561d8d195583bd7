using UnityEngine;

// A gathered cube (or a boss-hitting cube) flying from the board to its slot in the top banner.
// GameCube sets targetTransform (GameTopBannerView._gatherFruit1..4 or bossCubeTargetAnchor), cubeType and Output,
// and counts it in GameEngine.FlyingGatherBulletNum. On arrival the slot's count goes up by Output.
public class GatherBullet : MonoBehaviour
{
	public Transform targetTransform;
	public int cubeType;

	private int _output = 1;
	public int Output
	{
		get { return _output; }
		set { _output = value; }
	}

	//Bullet flies for 30 frames
	private const int FLY_FRAMES = 30;
	private int _frames;

	void Update()
	{
		_frames++;
		if (_frames < FLY_FRAMES && targetTransform != null)
		{
			Vector3 diff = (targetTransform.position - transform.position) / (FLY_FRAMES - _frames);
			transform.position = new Vector3(transform.position.x + diff.x, transform.position.y + diff.y, transform.position.z);
			return;
		}

		Destroy(gameObject);
		GameEngine.GetInstance().FlyingGatherBulletNum--;
		if (targetTransform != null)
		{
			StageManager.GetInstance().AddGatherTypeN(cubeType, _output);
		}
	}
}
