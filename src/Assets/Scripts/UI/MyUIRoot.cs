using UnityEngine;

// The NGUI root: the UI is 640 units wide whatever the screen's width.
public class MyUIRoot : MonoBehaviour
{
	public const float UI_WIDTH = 640f;

	private static MyUIRoot _instance;

	private Vector3 _gameEngineOrigPos;

	public static MyUIRoot GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		_gameEngineOrigPos = GameEngine.GetInstance().transform.localPosition;
	}

	// UI units per screen pixel.
	public float UICameraSize()
	{
		return UI_WIDTH / Screen.width;
	}

	// An ad banner takes the bottom of the screen: the board moves up to the middle of the space left.
	public void ResetGameEnginePos()
	{
		float offset = AdBannerManager.WillDisplayAD() ? AdBannerManager.DEFINE_BANNER_HEIGHT / 2f : 0f;
		GameEngine.GetInstance().transform.localPosition = new Vector3(_gameEngineOrigPos.x, _gameEngineOrigPos.y + offset, _gameEngineOrigPos.z);
	}
}
