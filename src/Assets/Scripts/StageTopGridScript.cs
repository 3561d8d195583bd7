/*
 * Eases the stage grid toward the nearest of five pages 640 units apart, but only while it is not
 * pressed; stage buttons and the drag handler set that flag through NotifyStageVectorPressed.
 */
using UnityEngine;

public class StageTopGridScript : MonoBehaviour {

	bool _pressed;
	Vector3 _origPos;
	
	static StageTopGridScript _instance;
	public static StageTopGridScript GetInstance(){
		return _instance;
	}
	
	// Use this for initialization
	void Start () {
		_origPos = transform.localPosition;
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if(_pressed) return;
		// Each frame covers 10% of the remaining gap, so moving from -700 toward -640 lands at
		// -694.
		float targetDist = GetTargetPos() - transform.localPosition.x;
		transform.localPosition = new Vector3(transform.localPosition.x + targetDist*_shiftAmtFactor,
		                                      transform.localPosition.y,
		                                      transform.localPosition.z);
	}
	
	public void NotifyStageVectorPressed(bool p){
		_pressed = p;
	}
	
	public float GetTargetPos(){
		// Pages switch at the halfway point. With origin x at 0 and x at -700, the shift is past
		// -320 but not past -960, so the target is -640; anything beyond -2880 goes to the last
		// page.
		float shift = transform.localPosition.x - _origPos.x;
		if(shift > - 320f){
			return _origPos.x;
		}
		if(shift > - 320f - 640f){
			return _origPos.x - 640f;
		}
		if(shift > - 320f - 640f * 2){
			return _origPos.x - 640f*2;
		}
		if(shift > - 320f - 640f * 3){
			return _origPos.x - 640f*3;
		}
		return _origPos.x - 640f*4;
	}
	
	float _shiftAmtFactor = 0.1f;
	
}
