/*
 * One coin-pack entry. It takes its index from its parent's name, sends clicks straight to the
 * coin window on its grandparent as a buy, and tints itself when selected.
 */
using System;
using UnityEngine;

public class JMPurchaseCItemScript : MonoBehaviour {
	
	private int itemIndex=1;
	private JMPurchaseCoinsWindow purchaseWindow;
	private UISprite _sprite;

	// Use this for initialization
	void Start () {
		String parentName=transform.parent.name;
		// The characters from the thirteenth one onward must form an integer.
		itemIndex=int.Parse(parentName.Substring(12));
		purchaseWindow=transform.parent.parent.GetComponent(typeof(JMPurchaseCoinsWindow)) as JMPurchaseCoinsWindow;
		_sprite=GetComponent(typeof(UISprite)) as UISprite;
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		purchaseWindow.NotifyBuyButtonClicked(itemIndex);
	}
	
	public void UnSelect(){
		if(itemIndex<1){
			return;
		}
		_sprite.color=new Color(1f,1f,1f,1f);
	}
	
	public void Select(){
		if(itemIndex<1){
			return;
		}
		_sprite.color=new Color(1f,0.8f,0,1f);
	}
}
