using UnityEngine;

// A cleared mud (18) or pao (789) block flying to its gather slot. GameEngine.GatherWithTypeSprite sets
// targetTransform and cubeType and counts it in FlyingGatherBulletSpriteNum.
public class GatherGeneralSpriteBulletScript : MonoBehaviour
{
	public Transform targetTransform;
	public int cubeType;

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
		GameEngine.GetInstance().FlyingGatherBulletSpriteNum--;
		if (targetTransform != null)
		{
			StageManager.GetInstance().AddGatherType(cubeType);
		}
	}
}
