using UnityEngine;

// A cleared fruit's credit flying to a trapped fruit of its kind (GameCube.NotifyDestroyed): on arrival the trapped
// fruit's TrappedCredit goes up by one, which frees it once it reaches its target credit.
// While one flies, GameEngine.TrapBulletFlying finds it by its name "cubeTrappedBullet(Clone)".
public class FruitTrappedBulletScript : MonoBehaviour
{
	private GameObject _targetFruit;

	private const int FLY_FRAMES = 20;
	private int _frames;

	public void FlyToFruit(GameObject fruit)
	{
		_targetFruit = fruit;
		_frames = 0;
	}

	void Update()
	{
		_frames++;
		if (_targetFruit == null)
		{
			Destroy(gameObject);
			return;
		}
		if (_frames < FLY_FRAMES)
		{
			Vector3 diff = (_targetFruit.transform.localPosition - transform.localPosition) / (FLY_FRAMES - _frames);
			transform.localPosition = new Vector3(transform.localPosition.x + diff.x, transform.localPosition.y + diff.y, transform.localPosition.z);
			return;
		}

		gameObject.name = "unnamed";
		Destroy(gameObject);
		GameCube cubeScript = _targetFruit.GetComponent(typeof(GameCube)) as GameCube;
		if (cubeScript.Trapped)
		{
			cubeScript.TrappedCredit++;
		}
	}
}
