using UnityEngine;

// The king power's piece: GameEngine.InvokeKingPowerPieceAt puts it on the cell next to the king cube, with
// SetDirection 1 up, 2 down, 3 left or 4 right. It destroys that cell and every cell on to the edge of the board.
public class KingCubePowerPieceScript : MonoBehaviour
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
		engine.DestroyCubeWithLastPox(_xCo, _yCo);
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
		engine.DestroyCubeWithLastPox(x, y);
	}
}
