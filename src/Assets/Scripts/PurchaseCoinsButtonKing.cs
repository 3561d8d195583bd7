/*
 * A purchase button that greys itself out when it is the remove-ad type and ads are already
 * disabled. For that type it also swaps its sprite on press and release.
 */
using UnityEngine;

public class PurchaseCoinsButtonKing : MonoBehaviour {	
	/// <summary>
	/// Values are numbered from 0 in declared order.
	/// </summary>
	public enum PurchaseType{
		PURCHASE_COINS_300 = 0,
		PURCHASE_COINS_2000,
		PURCHASE_COINS_5000,
		PURCHASE_COINS_12000,
		PURCHASE_UNLIMITED_LIFE,
		REMOVE_AD
	}
	public PurchaseType _purchaseType;
    private UISprite _sprite;
	
	// Use this for initialization
	void Start () {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
		if(this._purchaseType == PurchaseType.REMOVE_AD && UserManager.GetInstance().AdDisabled){
            _sprite.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick(){
	}
	
	void OnPress(bool pressed){
		// Only REMOVE_AD swaps sprites on press and release; every other purchase type ignores
		// OnPress.
		switch(_purchaseType){
			case PurchaseType.REMOVE_AD:
                if (pressed) {
                    _sprite.spriteName = "SettingUIShop1";
                } else {
                    _sprite.spriteName = "SettingUIShop2";
                }
				break;
		}
	}
}
