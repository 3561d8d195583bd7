/*
 * Refills lives when they are below the maximum, charging 10 diamonds, or 1000 coins when useCash
 * is off. A shortfall closes the life window and opens the matching store, and full lives only
 * show a warning.
 */
using UnityEngine;

public class JMPurchaseLifeRefillButton : MonoBehaviour {
	public bool useCash=true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		if(LifeManager.GetInstance().CurrentLives<LifeManager.GetInstance().MaxLives){
			if(useCash){
				/*接受现金*/
				if(UserManager.GetInstance().Diamonds<10){
					MessageWindow.GetInstance().PurchaseLifeClose();
					MessageWindow.GetInstance().PurchaseDiamonds();
					return;
				}else{
					UserManager.GetInstance().UseDiamonds(10);
				}
			}else{
				/*接受金币*/
				if(UserManager.GetInstance().Corns<1000){
					MessageWindow.GetInstance().PurchaseLifeClose();
					MessageWindow.GetInstance().PurchaseCoins();
					return;
				}else{
					UserManager.GetInstance().UseCorns(1000);
				}
			}
			// Reached only after payment has succeeded, because both shortfall paths return.
			LifeManager.GetInstance().RefillLives();
			MessageWindow.GetInstance().PurchaseLifeClose();
			MessageWindow.GetInstance().ShowWarning("生命已经充满，祝游戏愉快！");
		}else{
			MessageWindow.GetInstance().ShowWarning("你的生命值已经是满的了！");
		}
	}
}
