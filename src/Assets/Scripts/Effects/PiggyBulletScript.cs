using UnityEngine;

// A piggy jumping to another fruit (GameEngine.BirthPiggyRandom, which marks the target PiggyTarget and counts the
// bullet in FlyingBeansNum). It flies in an arc, as EggyBulletScript, and the target becomes the piggy (749).
public class PiggyBulletScript : MonoBehaviour
{
	private UISprite _sprite;

	private int _type;

	private GameCube targetScript;

	//Bullet will fly for 60 frames
	public const int FLAY_FRAMES = 60;

	private int _frameIndex;

	void Start()
	{
		_sprite = (UISprite)GetComponent(typeof(UISprite));
		_sprite.MakePixelPerfect();
		_frameIndex = 0;
	}

	void Update()
	{
		_frameIndex++;

		//If the target cube disappears this bullet should disappear
		if (targetScript == null)
		{
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum--;
			return;
		}

		if (_frameIndex >= FLAY_FRAMES)
		{
			targetScript.PiggyTarget = false;
			if (!targetScript.IsPowerCube())
			{
				targetScript.ChangeCubeType(_type);
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), _type, targetScript);
			}
			GameObject.Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum--;
		}
		else
		{
			Vector3 diff = (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES - _frameIndex);
			transform.localPosition += diff;

			//Bullets will fly along the y axis more to create a parabola
			transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex) * 0.5f, 0);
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
