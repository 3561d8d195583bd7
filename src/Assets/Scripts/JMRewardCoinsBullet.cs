/*
 * Flies a coin sprite along an arc to a target object after a delay, then removes itself and
 * credits 10 coins to both the player and the stage-pass panel.
 */
using UnityEngine;

public class JMRewardCoinsBullet : MonoBehaviour {

	private UISprite _sprite;

	public const int TOTAL_FRAMES=30;
	public const int DELAY_FACTOR=2;
	public const float OFFSET_FACTOR=0.5f;



	private int delayFrames=1;
	private int frameIndex;
	private int dFrameIndex;
	private GameObject targetObject;
	private Vector3 moveAmt;

	// Use this for initialization
	void Start () {
		_sprite=GetComponent(typeof(UISprite)) as UISprite;
		frameIndex=0;
		dFrameIndex=0;
		_sprite.depth=200;
		_sprite.transform.localScale=new Vector3(40f,40f,1f);
		_sprite.alpha=0f;
	}
	
	// Update is called once per frame
	void Update () {
		frameIndex++;
		// With delayFrames 1, the sprite waits until frame 2, moves on frames 2 to 31 (30 frames)
		// and pays out at frame 32. Each step covers the remaining distance over the remaining
		// frames, so frame 31 divides by 1 and lands on the target. Each step then lifts y by the
		// remaining frames times 0.5.
		if(frameIndex>=(delayFrames*DELAY_FACTOR)){
			if(frameIndex<((delayFrames*DELAY_FACTOR)+TOTAL_FRAMES)){
				_sprite.alpha=1f;
				moveAmt=(targetObject.transform.localPosition-transform.localPosition)/((delayFrames*DELAY_FACTOR)+TOTAL_FRAMES-frameIndex);
				transform.localPosition+=moveAmt;
				transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y+((delayFrames*DELAY_FACTOR)+TOTAL_FRAMES-frameIndex)*OFFSET_FACTOR,transform.localPosition.z);
			}else{
				/*金币奖励*/
				name="tobedestroyed";
				Destroy(this.gameObject);
				UserManager.GetInstance().AddCorns(10);
				StagePassPanel.GetInstance().AddRewardCoins(10);
			}
		}
	}

	public void SetDelayFrames(int d){
		delayFrames=d;
	}

	/// <summary>
	/// Must be set before the delay ends, because Update reads targetObject on every moving frame.
	/// </summary>
	public void SetTargetObj(GameObject target){
		targetObject=target;
		moveAmt=(target.transform.localPosition-transform.localPosition)/TOTAL_FRAMES;
	}
}
