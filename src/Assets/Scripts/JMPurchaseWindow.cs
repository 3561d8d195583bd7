/*
 * Lists six diamond packs, highlights the chosen one and starts the matching in-app purchase
 * through IAPConnection, unless a purchase is already in progress.
 */
using UnityEngine;

public class JMPurchaseWindow : MonoBehaviour {

	/// <summary>
	/// Needs at least six entries.
	/// </summary>
	public JMPurchaseCoinsItemScript[] itemScripts;
	private int selectedIndex=0;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Item numbers run from 2 to 7 and map to itemScripts[0] to [5].
	/// </summary>
	public void NotifyItemClicked(int i){
		switch(i){
		case 2:
			UnselectAllItems();
			itemScripts[0].Select();
			selectedIndex=2;
			break;
		case 3:
			UnselectAllItems();
			itemScripts[1].Select();
			selectedIndex=3;
			break;
		case 4:
			UnselectAllItems();
			itemScripts[2].Select();
			selectedIndex=4;
			break;
		case 5:
			UnselectAllItems();
			itemScripts[3].Select();
			selectedIndex=5;
			break;
		case 6:
			UnselectAllItems();
			itemScripts[4].Select();
			selectedIndex=6;
			break;
		case 7:
			UnselectAllItems();
			itemScripts[5].Select();
			selectedIndex=7;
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
	/// The order is reversed: item 2 buys package 6 and item 7 buys package 1. While IAPConnection
	/// reports Purchasing, a waiting message is shown and nothing is bought.
	/// </summary>
	public void NotifyBuyButtonClicked(int clickIndex){
		if(IAPConnection.GetInstance().Purchasing){
			MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候。");
		}else{
			switch(clickIndex){
			case 2:
				IAPConnection.GetInstance().BuyDiamondPackage6();
				break;
				
			case 3:
				IAPConnection.GetInstance().BuyDiamondPackage5();
				break;
				
			case 4:
				IAPConnection.GetInstance().BuyDiamondPackage4();
				break;
				
			case 5:
				IAPConnection.GetInstance().BuyDiamondPackage3();
				break;
				
			case 6:
				IAPConnection.GetInstance().BuyDiamondPackage2();
				break;

			case 7:
				IAPConnection.GetInstance().BuyDiamondPackage1();
				break;
			default:
				break;
			}
		}
	}
}
