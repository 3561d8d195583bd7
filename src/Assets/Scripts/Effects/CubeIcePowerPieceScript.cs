using UnityEngine;

// The bear's ice attack: GameEngine.InvokeIceRowPowerAt/InvokeIceColumPowerAt put two pieces on the bear's cells,
// with SetDirection 1 up, 2 down, 3 left or 4 right. Each runs to the edge of the board and freezes every cube it
// passes (GameEngine.ChangeCubeToIceWithLastPox).
public class CubeIcePowerPieceScript : MonoBehaviour
{
	private int _direction;
	private int _xCo;
	private int _yCo;

	//Pixels per frame
	private const float SPEED = 40f;

	public void SetDirection(int d)
	{
		_direction = d;
	}

	void Start()
	{
		GameEngine engine = GameEngine.GetInstance();
		engine.PowerBirth();
		_xCo = (int)(transform.localPosition.y / engine.tileHeight);
		_yCo = (int)(transform.localPosition.x / engine.tileWidth);
	}

	void Update()
	{
		GameEngine engine = GameEngine.GetInstance();
		switch (_direction)
		{
			case 1: transform.localPosition += new Vector3(0, SPEED, 0); break;
			case 2: transform.localPosition -= new Vector3(0, SPEED, 0); break;
			case 3: transform.localPosition -= new Vector3(SPEED, 0, 0); break;
			default: transform.localPosition += new Vector3(SPEED, 0, 0); break;
		}
		int x = (int)(transform.localPosition.y / engine.tileHeight);
		int y = (int)(transform.localPosition.x / engine.tileWidth);
		if (x == _xCo && y == _yCo)
		{
			return;
		}
		_xCo = x;
		_yCo = y;

		if (x < 0 || x >= engine.row || y < 0 || y >= engine.colum)
		{
			engine.PowerDestroy();
			Destroy(gameObject);
			return;
		}
		engine.ChangeCubeToIceWithLastPox(x, y);
	}
}
