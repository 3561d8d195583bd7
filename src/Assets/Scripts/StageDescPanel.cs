/*
 * Shows how many stars the user's current stage has earned by making each of three star sprites
 * fully visible or hidden, and Start registers this component as the instance GetInstance returns.
 */
using UnityEngine;

public class StageDescPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public UILabel _stageTargetDescLabel;
	static StageDescPanel _instance;
	
	public static StageDescPanel GetInstance(){
		return _instance;
	}
	
	public UISprite _star1;
	public UISprite _star2;
	public UISprite _star3;
	
	/* 
		Update Accroding to level status
	*/
	public void PanelPreload(){
		// Star n shows only when the stored count is at least n, so a count of 2 shows stars 1 and
		// 2 and hides star 3.
		int userStars = StageManager.StageStars(UserManager.GetInstance().Stage);
		if(userStars >= 1){
			_star1.alpha = 1f;
		}else{
			_star1.alpha = 0f;
		}
		if(userStars >= 2){
			_star2.alpha = 1f;
		}else{
			_star2.alpha = 0f;
		}
		if(userStars >= 3){
			_star3.alpha = 1f;
		}else{
			_star3.alpha = 0f;
		}
		int stageMode = StageManager.GetInstance().StageMode;
	}
}
