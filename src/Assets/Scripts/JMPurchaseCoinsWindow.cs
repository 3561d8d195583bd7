/*
 * Sells coins for diamonds in six fixed tiers and tracks which of six item scripts is highlighted.
 * NotifyItemClicked clears every highlight, then maps items 1 to 6 onto itemScripts[0] to [5].
 * NotifyBuyButtonClicked, called by the items themselves, checks the diamond balance for the
 * chosen tier. A successful buy adds coins, takes diamonds, closes the window and shows a message;
 * a shortfall closes the window and opens the diamond store.
 */
using UnityEngine;

public class JMPurchaseCoinsWindow : MonoBehaviour {

	/// <summary>
	/// Must hold at least six entries in item order, because indexes 0 to 5 are used directly.
	/// </summary>
	public JMPurchaseCItemScript[] itemScripts;
	private int selectedIndex=0;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Values outside 1 to 6 change nothing, including the current highlight.
	/// </summary>
	public void NotifyItemClicked(int i){
		switch(i){
		case 1:
			UnselectAllItems();
			itemScripts[0].Select();
			selectedIndex=1;
			break;
		case 2:
			UnselectAllItems();
			itemScripts[1].Select();
			selectedIndex=2;
			break;
		case 3:
			UnselectAllItems();
			itemScripts[2].Select();
			selectedIndex=3;
			break;
		case 4:
			UnselectAllItems();
			itemScripts[3].Select();
			selectedIndex=4;
			break;
		case 5:
			UnselectAllItems();
			itemScripts[4].Select();
			selectedIndex=5;
			break;
		case 6:
			UnselectAllItems();
			itemScripts[5].Select();
			selectedIndex=6;
			break;
		default:
			break;
		}
	}
	
	private void UnselectAllItems(){
		itemScripts[0].UnSelect();
		itemScripts[1].UnSelect();
		itemScripts[2].UnSelect();
		itemScripts[3].UnSelect();
		itemScripts[4].UnSelect();
		itemScripts[5].UnSelect();
		selectedIndex=0;
	}
	
	/// <summary>
	/// Tier 1 trades 500 diamonds for 37500 coins, then 300 for 21600, 100 for 6900, 50 for 3300,
	/// 25 for 1590 and 10 for 600. Coins per diamond therefore fall from 75 at tier 1 to 60 at tier
	/// 6. A balance equal to the price is enough, because the check is strict less-than.
	/// </summary>
	public void NotifyBuyButtonClicked(int clickIndex){
		switch(clickIndex){
		case 1:
			if(UserManager.GetInstance().Diamonds<500){
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
			}else{
				UserManager.GetInstance().AddCorns(37500);
				UserManager.GetInstance().UseDiamonds(500);
				
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			}
			break;
		case 2:
			if(UserManager.GetInstance().Diamonds<300){
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
			}else{
				UserManager.GetInstance().AddCorns(21600);
				UserManager.GetInstance().UseDiamonds(300);
				
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			}
			break;
		case 3:
			if(UserManager.GetInstance().Diamonds<100){
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
			}else{
				UserManager.GetInstance().AddCorns(6900);
				UserManager.GetInstance().UseDiamonds(100);
				
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			}
			break;
		case 4:
			if(UserManager.GetInstance().Diamonds<50){
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
			}else{
				UserManager.GetInstance().AddCorns(3300);
				UserManager.GetInstance().UseDiamonds(50);
				
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			}
			break;
		case 5:
			if(UserManager.GetInstance().Diamonds<25){
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
			}else{
				UserManager.GetInstance().AddCorns(1590);
				UserManager.GetInstance().UseDiamonds(25);
				
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			}
			break;
		case 6:
			if(UserManager.GetInstance().Diamonds<10){
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
			}else{
				UserManager.GetInstance().AddCorns(600);
				UserManager.GetInstance().UseDiamonds(10);
				
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			}
			break;
		// Unknown tiers do nothing and leave the window open.
		default:
			break;
		}
	}
}
