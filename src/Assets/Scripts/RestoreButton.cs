using UnityEngine;

public class RestoreButton : MonoBehaviour {
    private UISprite _targetSprite;
	// Use this for initialization
	void Start () {
        _targetSprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		// While a purchase is pending, show a warning and stop.
		if(IAPConnection.GetInstance().Purchasing){
			MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候。");
			return;
		}
	}
}
