/*
 * For 50 diamonds, raises the maximum lives by five through LifeManager and shows a message; with
 * fewer diamonds it closes the life window and opens the diamond store.
 */
using UnityEngine;

public class JMIncreaseMaxLive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		if(UserManager.GetInstance().Diamonds<50){
			MessageWindow.GetInstance().PurchaseLifeClose();
			MessageWindow.GetInstance().PurchaseDiamonds();
			return;
		}
		UserManager.GetInstance().UseDiamonds(50);
		LifeManager.GetInstance().ExpandMaxLivesTo(LifeManager.GetInstance().MaxLives+5);
		MessageWindow.GetInstance().ShowWarning("生命已经扩充并且充满了，祝游戏愉快！");
	}
}
