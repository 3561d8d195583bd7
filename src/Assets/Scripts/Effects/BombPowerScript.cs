using UnityEngine;

// The blast of a bomb cube (GameCube.InvokePower): a flash that grows over the TargetMatrix x TargetMatrix cells
// that the bomb clears (3 or 5), fades and is gone.
public class BombPowerScript : MonoBehaviour
{
	private int targetMatrix = 3;
	public int TargetMatrix
	{
		get { return targetMatrix; }
		set { targetMatrix = value; }
	}

	private const int BLAST_FRAMES = 10;
	private UISprite _sprite;
	private int _frames;

	void Start()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
	}

	void Update()
	{
		_frames++;
		float size = GameEngine.GetInstance().tileWidth * (1 + (targetMatrix - 1) * _frames / (float)BLAST_FRAMES);
		transform.localScale = new Vector3(size, size, 1);
		_sprite.alpha = 1f - _frames / (float)BLAST_FRAMES;
		if (_frames >= BLAST_FRAMES)
		{
			Destroy(gameObject);
		}
	}
}
