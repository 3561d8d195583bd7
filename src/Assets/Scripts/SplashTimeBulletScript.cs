/*
 * Moves to a grid cell in equal local-position steps, then notifies GameEngine of a splash there.
 */
using UnityEngine;

public class SplashTimeBulletScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	private int _targetX;
	private int _targetY;
	public const int FLY_FRAMES = 10;
	private int frameIndex;
	private Vector3 targetPos;
	private Vector3 stepAmt;
	
	// Update is called once per frame
	void Update () {
		transform.localPosition += stepAmt;
		
		// frameIndex starts at 0 and the check follows the move, so the object takes 12 steps, 1.2
		// times the SetTarget gap, before notifying.
		if(frameIndex > FLY_FRAMES){
			GameEngine.GetInstance().NotifySplashAt(_targetX, _targetY);
			Destroy(gameObject);
		}
		
		frameIndex++;
	}
	
	public void SetTarget(int x, int y){
		_targetX = x;
		_targetY = y;
		
		targetPos = GameEngine.GetInstance().GetCubePosition(x, y);
		stepAmt = (targetPos - transform.localPosition) / FLY_FRAMES;
	}
}
