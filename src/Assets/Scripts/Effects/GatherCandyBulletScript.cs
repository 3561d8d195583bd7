using UnityEngine;

// A gather piece born on the board (bowling, pan, bear, windmill, piggy, ball ...) flying in an arc to its slot
// in the top banner. GameEngine sets targetTransform, cubeType, LeftFlag (the side of the arc) and Output.
public class GatherCandyBulletScript : MonoBehaviour
{
	public Transform targetTransform;
	public int cubeType;
	public bool LeftFlag;

	private int _output = 1;
	public int Output
	{
		get { return _output; }
		set { _output = value; }
	}

	private const int FLY_FRAMES = 40;
	//sideways push of the arc, in pixels per remaining frame
	private const float ARC_FACTOR = 0.6f;
	private int _frames;

	void Start()
	{
		GameEngine.GetInstance().FlyingGatherBulletNum++;
	}

	void Update()
	{
		_frames++;
		if (_frames < FLY_FRAMES && targetTransform != null)
		{
			Vector3 diff = (targetTransform.position - transform.position) / (FLY_FRAMES - _frames);
			transform.position = new Vector3(transform.position.x + diff.x, transform.position.y + diff.y, transform.position.z);
			float arc = (FLY_FRAMES - _frames) * ARC_FACTOR;
			transform.localPosition = new Vector3(transform.localPosition.x + (LeftFlag ? -arc : arc), transform.localPosition.y, transform.localPosition.z);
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
