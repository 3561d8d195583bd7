/*
 * Flies a bullet with a trail to TargetPos over FLY_FRAMES frames, bending sideways on the way,
 * then triggers a power gem at the target cell. GameEngine's SplashBulletNum counts live bullets:
 * Start increments it and arrival decrements it. On arrival the bullet hits the cube if it still
 * exists. Otherwise it uses the cell coordinates cached when CubeScript was assigned.
 */
using UnityEngine;

public class SplashBulletScript : MonoBehaviour {
	private const float speed = 40.0f;
	public GameObject trailPrefab;
	public Transform targetTransform;
	private GameCube cubeScript;
	/// <summary>
	/// The coordinates are cached on assignment because Unity's null check on cubeScript turns true
	/// once that cube is destroyed, and the fallback still needs the cell.
	/// </summary>
	public GameCube CubeScript { get { return cubeScript; } set { cubeScript = value; tX = cubeScript.GetCOX(); tY = cubeScript.GetCOY(); } }
	public int cubeType;
	private Vector3 targetPos;
	public Vector3 TargetPos { get { return targetPos; } set { targetPos = value; } }
	private int tY;
	private int tX;
	private int offsetDirection = 1;
	private int _output = 1;
	public int Output {
		get { return _output; }
		set { _output = value; }
	}
	private int _frames;
	private float _targetX;
	private float _targetY;
	private int FLY_FRAMES = 20;
	private float _speedFacter;

	private int powerFalg;
	public int PowerFlag{
		get { return powerFalg; }
		set { powerFalg = value; }
	}
	
	
	// Use this for initialization
	void Start () {
		_frames = 0;
		offsetDirection = 2;
		
		GameEngine.GetInstance().SplashBulletNum++;
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 10);
		
		GameObject trail = (GameObject)Object.Instantiate(trailPrefab);
		trail.transform.parent = transform;
		trail.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		trail.transform.localPosition = new Vector3(0, 0, 2f);
		TrailRenderer tr = trail.GetComponent(typeof(TrailRenderer)) as TrailRenderer;
		tr.startWidth = 0.035f;
		tr.endWidth = 0.005f;
	}
	
	// Update is called once per frame
	void Update () {
		_frames++;
		if(_frames < FLY_FRAMES){
			_speedFacter += 0.001f;
			
			// The step is the remaining gap divided by the remaining frames: frame 1 covers 1/19
			// of it and frame 19 covers all of it. The divisor never reaches 0 inside this branch.
			float stepX = (TargetPos.x - transform.position.x) / (FLY_FRAMES - _frames);
			float stepY = (TargetPos.y - transform.position.y) / (FLY_FRAMES - _frames);
			
			transform.position = new Vector3(transform.position.x + stepX, transform.position.y + stepY, transform.position.z);
			if(offsetDirection == 1){
				transform.localPosition = new Vector3(transform.localPosition.x + (FLY_FRAMES - _frames) * 4 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			}else{
				// offsetDirection is always 2 after Start, so this branch runs. It pushes left by
				// (20 - frame)*4*deltaTime in local units, which shrinks to 4*deltaTime on frame
				// 19.
				transform.localPosition = new Vector3(transform.localPosition.x - (FLY_FRAMES - _frames) * 4 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			}
			return;
		}
		
		gameObject.name = "unnamed";
		Destroy(gameObject);
		GameEngine.GetInstance().SplashBulletNum--;
		if(cubeScript != null){
			
			MusicManager.GetInstance().PlaySE(13, 100, 3);
			cubeScript.DisplaySuperPowerLightAnim();
			cubeScript.OutputNum += 6;
			// Random.Range(1,3) with ints returns 1 or 2, so gem type 3 or 2 is chosen with equal
			// odds.
			if(Random.Range(1,3)== 1)
				GameEngine.GetInstance().InvokePowerGemEx(cubeScript.GetCOX(), cubeScript.GetCOY(), 3, cubeScript);
			else
				GameEngine.GetInstance().InvokePowerGemEx(cubeScript.GetCOX(), cubeScript.GetCOY(), 2, cubeScript);
			
			
			cubeScript.PowerFruitsLiveOneStepFlag = true;
			cubeScript.DestroyMeBySuperPower(false);
			
		}else{
			MusicManager.GetInstance().PlaySE(13, 100, 3);
			if(Random.Range(1,3)== 1)
				GameEngine.GetInstance().InvokePowerGemEx(tX, tY, 3, null);
			else
				GameEngine.GetInstance().InvokePowerGemEx(tX, tY, 2, null);
			
		}
	}
}
