using UnityEngine;

public class JMSettingFacebookConnectButton : MonoBehaviour {
	public UILabel _buttonLabel;
	
	private bool _connected;
	private UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		_sprite=GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		// The label is rewritten every frame from _connected.
		if(_connected){
			_buttonLabel.text="Invite";
		}else{
			_buttonLabel.text="Connect";
		}
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
	}
}
