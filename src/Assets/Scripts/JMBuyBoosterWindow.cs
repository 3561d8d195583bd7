/*
 * Offers one booster for sale. Start fills the description, icon, amount and price from bIndex.
 * The buy button charges the player and enables the booster on the panel. If funds fall short, the
 * diamond or coin store opens instead.
 */
using UnityEngine;

public class JMBuyBoosterWindow : MonoBehaviour {

	/// <summary>
	/// Must be set through SetBoosterIndex before Start runs, because the labels are filled only
	/// once, there.
	/// </summary>
	private int bIndex=1;

	public UILabel _descLabel;
	public UISprite _boosterIconSprite;
	public UILabel _amountLabel;
	public UILabel _priceLabel;
	public UISprite _priceIcon;

	// Use this for initialization
	void Start () {
		// The price texts here must match the amounts checked and charged in
		// NotifyBuyButtonClicked: 8 diamonds, 500 coins and 15 diamonds.
		switch(bIndex){
			case 1:
				_descLabel.text="当前关卡步数额外增加6步";
				_boosterIconSprite.spriteName="propsBoost1";
				_amountLabel.alpha=0f;
				_priceLabel.text="8";
				_priceIcon.spriteName="PopWindowDiamond";
				break;
			case 2:
				_descLabel.text="500金币购买3个渔网";
				_boosterIconSprite.spriteName="propsBoost2";
				_amountLabel.alpha=1f;
				_amountLabel.text="+3";
				_priceLabel.text="500";
				_priceIcon.spriteName="PopWindowCoins";
				break;
			case 3:
				_descLabel.text="鱼的产出增倍";
				_boosterIconSprite.spriteName="propsBoost3";
				_amountLabel.alpha=0f;
				_priceLabel.text="15";
				_priceIcon.spriteName="PopWindowDiamond";
				break;
			case 4:
				_descLabel.text="鱼的产出增倍";
				_boosterIconSprite.spriteName="propsBoost2";
				_amountLabel.alpha=0f;
				_priceLabel.text="15";
				_priceIcon.spriteName="PopWindowCoins";
				break;
			default:
				break;
		}
	}
	
	public void SetBoosterIndex(int b){
		bIndex=b;
	}

	public void NotifyBuyButtonClicked(){
		switch(bIndex){
			case 1:
				if(UserManager.GetInstance().Diamonds<8){
					MessageWindow.GetInstance().PurchaseDiamonds();
					return;
				}
				MessageWindow.GetInstance().CloseBuyBoosterWindow();
				UserManager.GetInstance().UseDiamonds(8);
				JMBoosterPanel.GetInstance().SetBoostEnable(1);
				break;
			case 2:
				if(UserManager.GetInstance().Corns<500){
					MessageWindow.GetInstance().PurchaseCoins();
					return;
				}
				MessageWindow.GetInstance().CloseBuyBoosterWindow();
				// The three are added before SetBoostEnable, whose refresh re-reads Boost1Num to
				// set booster 2's flag.
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(1,3);
				UserManager.GetInstance().UseCorns(500);
				JMBoosterPanel.GetInstance().SetBoostEnable(2);
				break;
			case 3:
				if(UserManager.GetInstance().Diamonds<15){
					MessageWindow.GetInstance().PurchaseDiamonds();
					return;
				}
				MessageWindow.GetInstance().CloseBuyBoosterWindow();
				UserManager.GetInstance().UseDiamonds(15);
				JMBoosterPanel.GetInstance().SetBoostEnable(3);
				break;
			case 4:
				break;
			default:
				break;
		}
	}
}
