using UnityEngine;

public class JMPurchaseLimitOfferButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	      
	}
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		// While a purchase is in progress, a warning is shown instead of starting another.
		if(IAPConnection.GetInstance().Purchasing){
			MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候。");
		}else{
			IAPConnection.GetInstance().BuyLimitPackage();
		}
	}
}
