using UnityEngine;

public class SettingBlankButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// HideButtons ignores this if the buttons aren't shown or are mid-tween.
	/// </summary>
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		SettingButton.GetInstance().HideButtons();
	}
}
