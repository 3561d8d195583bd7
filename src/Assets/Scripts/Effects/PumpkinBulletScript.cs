using UnityEngine;

// A pumpkin seed thrown by a ripe pumpkin (GameEngine.GrowPumpkingRandom/GrowOnePumpkingRandom, which count it in
// FlyingBeansNum). It flies in an arc to its target fruit, as EggyBulletScript, and turns it into a young pumpkin.
public class PumpkinBulletScript : MonoBehaviour
{
	private UISprite _sprite;

	private int _type;

	private GameCube targetScript;

	//Bullet will fly for 60 frames
	public const int FLAY_FRAMES = 60;

	//The first stage of a pumpkin (cubePumpkin1)
	private const int PUMPKIN_CUBE_TYPE = 60;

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
			if (!targetScript.IsPowerCube())
			{
				targetScript.ChangeCubeType(PUMPKIN_CUBE_TYPE);
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), PUMPKIN_CUBE_TYPE, targetScript);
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
