/*
 * Flies a prop sprite toward targetTransform, then applies its effect to cubeScript. Each Update
 * closes a growing fraction of the remaining gap. After FLY_FRAMES frames the object is destroyed,
 * GameEngine's FlyingPropsNum is decremented and PowerFlag selects the effect.
 */
using UnityEngine;

public class Props4PowerScript : MonoBehaviour {
	private int offsetDirection = 1;
	private int _output = 1;
	public int Output {
		get { return _output; }
		set { _output = value; }
	}
	
	private const float speed = 56.0f;
	public Transform targetTransform;
	public GameCube cubeScript;
	public int cubeType;

    private UISprite _sprite;
	
	private int _frames;
	private float _targetX;
	private float _targetY;
	private const int FLY_FRAMES = 60;
	private float _speedFacter;
	
	private int powerFalg;
	public int PowerFlag{
		get { return powerFalg; }
		set { powerFalg = value; }
	}
	
	
	// Use this for initialization
	void Start () {
		_frames = 0;
		offsetDirection = Random.Range(1, 3);

        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () {
		_frames++;
		if(_frames < FLY_FRAMES){
			// _speedFacter starts at 0 and gains 0.008 per frame, so frame 1 covers 0.8% of the
			// gap and frame 59 covers 47.2%.
			_speedFacter += 0.008f;
            float stepX, stepY;
            stepX = (targetTransform.position.x - transform.position.x) * _speedFacter;
            stepY = (targetTransform.position.y - transform.position.y) * _speedFacter;
			
            transform.position = new Vector3(transform.position.x + stepX, transform.position.y + stepY, transform.position.z);
			return;
		}
		
		gameObject.name = "unnamed";
		// Unity defers Destroy to the end of the frame, so the code below still runs.
		Destroy(gameObject);
		
		GameEngine gameMgr = GameEngine.GetInstance();
		gameMgr.FlyingPropsNum--;
		if(cubeScript != null){
			cubeScript.DisplaySuperPowerLightAnim();
			
			// Flags 1 to 3 set that power level and then fall through to the two calls below. -2
			// only adds one output and returns. 4, 5 and any other value go straight to the calls
			// below.
			switch(powerFalg){
				case 3: cubeScript.ChangeToPowerCube(3); break;
				case 2: cubeScript.ChangeToPowerCube(2); break;
				case 1: cubeScript.ChangeToPowerCube(1); break;
				case -2: cubeScript.OutputNum++; return;
				case 4: break;
				case 5: break;
			}
			
			cubeScript.PowerFruitsLiveOneStepFlag = true;
			cubeScript.DestroyMeBySuperPower(false);
		}
	}
}
