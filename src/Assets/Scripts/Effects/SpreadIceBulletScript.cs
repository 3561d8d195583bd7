using UnityEngine;

// The spreading ice's flight from its cube to the cube it has just frozen (GameEngine.SpreadIceSpreadToCube sets
// TargetPos, a world position, after EnableMuskSpreadIce on the target).
public class SpreadIceBulletScript : MonoBehaviour
{
	private Vector3 targetPos;
	public Vector3 TargetPos
	{
		get { return targetPos; }
		set { targetPos = value; }
	}

	private const int FLY_FRAMES = 15;
	private int _frames;

	void Update()
	{
		_frames++;
		if (_frames < FLY_FRAMES)
		{
			float stepX = (targetPos.x - transform.position.x) / (FLY_FRAMES - _frames);
			float stepY = (targetPos.y - transform.position.y) / (FLY_FRAMES - _frames);
			transform.position = new Vector3(transform.position.x + stepX, transform.position.y + stepY, transform.position.z);
			return;
		}
		Destroy(gameObject);
	}
}
