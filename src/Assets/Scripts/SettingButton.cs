/*
 * Toggles a column of setting buttons that slide between x = HIDE_OFFSET_X and x = 0, dimming the
 * main view while they are shown. Other scripts reach it through the static instance. tweenFlag
 * blocks new commands while a slide coroutine runs, and showFlag changes only once that coroutine
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class SettingButton : MonoBehaviour {
	private static SettingButton _instance;
	// Use this for initialization
	public const int HIDE_OFFSET_X = 200;
	public const float BUTTON_TIME_GAP = 0.1f;

	public const float tweenTime = 0.3f;
	
	void Start () {
		// The instance is set in Start, so GetInstance returns null until this component has
		// started.
		_instance = this;
		showFlag = false;
		tweenFlag = false;
		
		buttonCount = buttons.Length;
		for(int i = 0; i < buttonCount; i++){
			buttons[i].transform.localPosition = new Vector3(HIDE_OFFSET_X, buttons[i].transform.localPosition.y, buttons[i].transform.localPosition.z);
		}
	}
	
	public static SettingButton GetInstance(){
		return _instance;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public UISprite[] buttons;

	private bool showFlag;
	private int buttonCount;
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		
		if(tweenFlag){
			return;
		}
		
		if(showFlag){
			HideButtons();
			return;
		}
		ShowButtons();
	}
	
	public void ShowButtons(){
		if(showFlag){ return; }
		if(tweenFlag){ return; }
		// The coroutine is started by name, so the coroutine methods must keep these names.
		StartCoroutine("ShowButtonsCo");
	}
	
	private bool tweenFlag;
	IEnumerator ShowButtonsCo(){
		tweenFlag = true;
		MainView.GetInstance().ShowBlackBg(0.4f);
		for(int i = 0; i < buttonCount; i++){
			iTween.MoveTo(buttons[i].gameObject, iTween.Hash("position", new Vector3(0.0f, buttons[i].transform.localPosition.y, buttons[i].transform.localPosition.z), "time", tweenTime, "islocal",true, "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(BUTTON_TIME_GAP);
		}
		// With n buttons the slide takes n*0.1 + 0.2 seconds. For 3 buttons, the last tween starts
		// at 0.2 s and ends at 0.5 s, just as the flags change.
		yield return new WaitForSeconds(BUTTON_TIME_GAP * 2);
		tweenFlag = false;
		showFlag = true;
	}
	
	public void HideButtons(){
		if(!showFlag){ return; }
		if(tweenFlag){ return; }
		StartCoroutine("HideButtonsCo");
	}
	
	IEnumerator HideButtonsCo(){
		tweenFlag = true;
		MainView.GetInstance().HideBlackBg();
		for(int i = buttonCount - 1; i >= 0; i--){
			iTween.MoveTo(buttons[i].gameObject, iTween.Hash("position", new Vector3(HIDE_OFFSET_X, buttons[i].transform.localPosition.y, buttons[i].transform.localPosition.z), "time", tweenTime, "islocal",true, "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(BUTTON_TIME_GAP);
		}
		yield return new WaitForSeconds(BUTTON_TIME_GAP * 2);
		tweenFlag = false;
		showFlag = false;
	}
}
