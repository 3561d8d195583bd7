/*
 * Keeps lock and enable flags for four boosters and pushes them to four slot scripts.
 * UpdateAllBoosterStatus recomputes the lock flags by comparing the player's stage with fixed
 * unlock levels. SetBoostEnable sets an enable flag after a purchase, and ResetEnableFlags clears
 * them. Slot clicks arrive through NotifyBoosterItemClicked, which opens the buy window only for
 * boosters that are unlocked and not yet enabled. Other scripts reach the panel through a static
 * instance set in Start.
 */
using UnityEngine;

public class JMBoosterPanel : MonoBehaviour {

	public JMBoosterItemScript booster1Script;
	public JMBoosterItemScript booster2Script;
	public JMBoosterItemScript booster3Script;
	public JMBoosterItemScript booster4Script;

	/// <summary>
	/// Minimum stage for each booster, and a stage equal to the value already unlocks it; e.g.
	/// stage 4 unlocks boosters 1 and 2 but not 3.
	/// </summary>
	public const int BOOSTER_1_UNLOCK_LEVEL=3;
	public const int BOOSTER_2_UNLOCK_LEVEL=4;
	public const int BOOSTER_3_UNLOCK_LEVEL=16;
	public const int BOOSTER_4_UNLOCK_LEVEL=500;

	private bool boost1LockFlag=true;
	private bool boost2LockFlag=true;
	private bool boost3LockFlag=true;
	private bool boost4LockFlag=true;

	private bool boost1EnableFlag=false;
	private bool boost2EnableFlag=false;
	private bool boost3EnableFlag=false;
	private bool boost4EnableFlag=false;

	private static JMBoosterPanel _instance=null;

	/// <summary>
	/// Returns null until this panel's Start has run.
	/// </summary>
	public static JMBoosterPanel GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance=this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/* 更新所有道具的解锁状态 */
	public void UpdateAllBoosterStatus(){
		if(UserManager.GetInstance().Stage>=BOOSTER_1_UNLOCK_LEVEL){
			boost1LockFlag=false;
		}else{
			boost1LockFlag=true;
		}

		if(UserManager.GetInstance().Stage>=BOOSTER_2_UNLOCK_LEVEL){
			boost2LockFlag=false;
		}else{
			boost2LockFlag=true;
		}

		if(UserManager.GetInstance().Stage>=BOOSTER_3_UNLOCK_LEVEL){
			boost3LockFlag=false;
		}else{
			boost3LockFlag=true;
		}

		if(UserManager.GetInstance().Stage>=BOOSTER_4_UNLOCK_LEVEL){
			boost4LockFlag=false;
		}else{
			boost4LockFlag=true;
		}

		// Booster 2's enable flag is rebuilt here from the banner's Boost1Num, so every refresh
		// overwrites what SetBoostEnable(2) stored.
		if(GameBottomBannerView.GetInstance().Boost1Num>0){
			boost2EnableFlag=true;
		}else{
			boost2EnableFlag=false;
		}

		booster1Script.SetLocked(boost1LockFlag,boost1EnableFlag);
		booster2Script.SetLocked(boost2LockFlag,boost2EnableFlag);
		booster3Script.SetLocked(boost3LockFlag,boost3EnableFlag);
		booster4Script.SetLocked(boost4LockFlag,boost4EnableFlag);
	}

	/// <summary>
	/// Clears every enable flag, except that booster 2 stays on while Boost1Num is above zero, then
	/// refreshes all slots.
	/// </summary>
	public void ResetEnableFlags(){
		boost1EnableFlag=false;
		boost2EnableFlag=false;
		boost3EnableFlag=false;
		boost4EnableFlag=false;
		if(GameBottomBannerView.GetInstance().Boost1Num>0){
			boost2EnableFlag=true;
		}else{
			boost2EnableFlag=false;
		}
		UpdateAllBoosterStatus();
	}

	/// <summary>
	/// Any index outside 1 to 4 gives false.
	/// </summary>
	public bool IsBoostEnable(int bIndex){
		bool _ret=false;
		switch(bIndex){
			case 1:
				_ret=boost1EnableFlag;
				break;
			case 2:
				_ret=boost2EnableFlag;
				break;
			case 3:
				_ret=boost3EnableFlag;
				break;
			case 4:
				_ret=boost4EnableFlag;
				break;
			default:
				break;
		}
		return _ret;
	}

	/// <summary>
	/// Redraws the chosen slot at once, then runs a full refresh, which also recomputes the locks
	/// from the current stage.
	/// </summary>
	public void SetBoostEnable(int bIndex){
		Debug.Log("SetBoostEnable  enter  bIndex="+bIndex);
		switch(bIndex){
			case 1:
				boost1EnableFlag=true;
				booster1Script.SetLocked(boost1LockFlag,boost1EnableFlag);
				break;
			case 2:
				boost2EnableFlag=true;
				booster2Script.SetLocked(boost2LockFlag,boost2EnableFlag);
				break;
			case 3:
				boost3EnableFlag=true;
				booster3Script.SetLocked(boost3LockFlag,boost3EnableFlag);
				break;
			case 4:
				boost4EnableFlag=true;
				booster4Script.SetLocked(boost4LockFlag,boost4EnableFlag);
				break;
			default:
				break;
		}
		UpdateAllBoosterStatus();
	}

	/// <summary>
	/// A click on a locked or already enabled booster does nothing; otherwise, for boosters 1 to 3,
	/// the buy window opens with that index.
	/// </summary>
	public void NotifyBoosterItemClicked(int bIndex){
		switch(bIndex){
			case 1:
				if(boost1LockFlag){
					return;
				}
				if(boost1EnableFlag){
					return;
				}
				MessageWindow.GetInstance().ShowBuyBoosterWindow(1);
				break;
			case 2:
				if(boost2LockFlag){
					return;
				}
				if(boost2EnableFlag){
					return;
				}
				MessageWindow.GetInstance().ShowBuyBoosterWindow(2);
				break;
			case 3:
				if(boost3LockFlag){
					return;
				}
				if(boost3EnableFlag){
					return;
				}
				MessageWindow.GetInstance().ShowBuyBoosterWindow(3);
				break;
			case 4:
				if(boost4LockFlag){
					return;
				}
				if(boost4EnableFlag){
					return;
				}
				break;
			default:
				break;
		}
	}
}
