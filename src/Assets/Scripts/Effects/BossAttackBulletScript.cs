using UnityEngine;

// The boss's attack (GameEngine.InvokeBossAttack): a bullet thrown from the boss at a fruit, which turns it into
// the fruit kind SetBulletType gives. While any flies, GameEngine.BossAtttacking holds the player's swaps.
public class BossAttackBulletScript : MonoBehaviour
{
	private int _type;

	private GameCube targetScript;

	//Bullet will fly for 30 frames
	public const int FLAY_FRAMES = 30;

	private int _frameIndex;

	void Start()
	{
		GameEngine.GetInstance().FlyingBossBullet++;
	}

	void Update()
	{
		_frameIndex++;

		if (targetScript == null)
		{
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBossBullet--;
			return;
		}

		if (_frameIndex >= FLAY_FRAMES)
		{
			if (!targetScript.IsPowerCube())
			{
				targetScript.ChangeCubeType(_type);
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), _type, targetScript);
			}
			GameObject.Destroy(gameObject);
			GameEngine.GetInstance().FlyingBossBullet--;
		}
		else
		{
			Vector3 diff = (targetScript.transform.position - transform.position) / (FLAY_FRAMES - _frameIndex);
			transform.position = new Vector3(transform.position.x + diff.x, transform.position.y + diff.y, transform.position.z);
		}
	}

	public void SetBulletType(int t)
	{
		_type = t;
	}

	public void SetTargetCube(GameCube tCube)
	{
		targetScript = tCube;
	}
}
