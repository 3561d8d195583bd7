/*
 * Animates one background frame tile on the board. Once it has grid coordinates and is started, it
 * slides each frame toward its cell's corner while showing a random moving sprite. On arrival it
 * calls SetType, which restores the resting sprite and records the frame kind with StageManager at
 * the new coordinates. SetType can also be called directly to set a tile's kind without moving it.
 */
using UnityEngine;

public class GameCubeBackgroundFrame : MonoBehaviour
{
    private int _xCo;

    private int _yCo;

    private bool _moving = false;

    public const int MOVE_SPEED = 160;

    /// <summary>
    /// Holds the last kind passed to SetType, which is reapplied when a move ends.
    /// </summary>
    private int _type;

    private UISprite _sprite;

	// Use this for initialization
	void Start () {
        _sprite = (UISprite)(this.GetComponent(typeof(UISprite)));
	}
	
	// Update is called once per frame
	void Update () {
        // Random.Range with ints excludes its upper bound, so the moving sprite is one of
        // SandMove1 to SandMove6, picked anew each frame.
        if (_moving)
        {
            _sprite.spriteName = "SandMove" + UnityEngine.Random.Range(1, 7);

            Vector3 position = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
            // The target is the position from GetCubePosition shifted back by half a tile in x and
            // y. For example, (200, 120) with 80-unit tiles gives (160, 80).
            position = new Vector3(position.x - GameEngine.GetInstance().tileWidth / 2f, position.y - GameEngine.GetInstance().tileHeight / 2f, position.z);

            // Arrival is tested before moving and uses exact float equality. This works because
            // the steps below assign the target value directly once it is within one step. As a
            // result, the tile is finalised the frame after it lands.
            if (transform.localPosition.x == position.x && transform.localPosition.y == position.y)
            {
                _moving = false;
                SetType(_type);
                return;
            }

            //y坐标
            if (transform.localPosition.y != position.y)
            {

                // Both axes move in the same frame, so the path is diagonal until one axis reaches
                // its target. Every step also forces z to 0.
                if (transform.localPosition.y > position.y)
                {
                    if (transform.localPosition.y - position.y < MoveSpeed)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, position.y, 0);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - MoveSpeed, 0);
                    }
                }
                else
                {
                    if (position.y - transform.localPosition.y < MoveSpeed)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, position.y, 0);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + MoveSpeed, 0);
                    }
                }
            }

            //x坐标
            if (transform.localPosition.x != position.x)
            {
                if (transform.localPosition.x > position.x)
                {
                    if (transform.localPosition.x - position.x < MoveSpeed)
                    {
                        transform.localPosition = new Vector3(position.x, transform.localPosition.y, 0);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x - MoveSpeed, transform.localPosition.y , 0);
                    }
                }
                else
                {
                    if (position.x - transform.localPosition.x < MoveSpeed)
                    {
                        transform.localPosition = new Vector3(position.x, transform.localPosition.y, 0);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x + MoveSpeed, transform.localPosition.y, 0);
                    }
                }
            }

        }

	}

    public void SetCordinate(int x, int y)
    {
        _xCo = x;
        _yCo = y;
    }

    public int GetCOX()
    {
        return _xCo;
    }

    public int GetCOY()
    {
        return _yCo;
    }

    /// <summary>
    /// Movement starts only here. Set the coordinates first with SetCordinate, because Update
    /// steers toward them.
    /// </summary>
    public void StartMove()
    {
        _moving = true;
    }

    /// <summary>
    /// Returns 160 units per second scaled by frame time, which is about 2.67 units per frame at 60
    /// fps.
    /// </summary>
    public float MoveSpeed
    {
        get { return MOVE_SPEED * Time.deltaTime; } 
    }
    /// <summary>
    /// The sprite is fetched here too when missing, because this can run before Start. An unknown t
    /// still becomes _type but changes neither the sprite nor StageManager.
    /// </summary>
    public void SetType(int t)
    {
        _type = t;

        if (_sprite == null)
        {
            _sprite = (UISprite)(this.GetComponent(typeof(UISprite)));
        }

        switch ((BackgroundFrameType)t)
        {
            case BackgroundFrameType.SAND_1:
                _sprite.spriteName = "CubeSand1";
                StageManager.GetInstance().SetBackgroundFrameSand1(_xCo, _yCo);
                break;

            case BackgroundFrameType.SAND_2:
                _sprite.spriteName = "CubeSand2";
                StageManager.GetInstance().SetBackgroundFrameSand2(_xCo, _yCo);
                break;

            case BackgroundFrameType.PAO_1:
                _sprite.spriteName = "CubePao1";
                StageManager.GetInstance().SetBackgroundFramePao1(_xCo, _yCo);
                break;

            case BackgroundFrameType.PAO_2:
                _sprite.spriteName = "CubePao2";
                StageManager.GetInstance().SetBackgroundFramePao2(_xCo, _yCo);
                break;

            case BackgroundFrameType.PAO_3:
                _sprite.spriteName = "CubePao3";
                StageManager.GetInstance().SetBackgroundFramePao3(_xCo, _yCo);
                break;

            case BackgroundFrameType.PAO_4:
                _sprite.spriteName = "CubePao4";
                StageManager.GetInstance().SetBackgroundFramePao4(_xCo, _yCo);
                break;

        }
    }
}
