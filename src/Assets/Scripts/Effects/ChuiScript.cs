using UnityEngine;

// The hammer ("chui") of the hammer mode: one object of the game panel that GameCubeBackground moves onto the
// pressed cell.
public class ChuiScript : MonoBehaviour
{
	private static ChuiScript _instance;

	void Awake()
	{
		_instance = this;
	}

	public static ChuiScript GetInstance()
	{
		return _instance;
	}
}
