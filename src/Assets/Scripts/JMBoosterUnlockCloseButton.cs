/*
 * Plays the click sound, closes the booster unlock window, clears UIManager's TweenToNextStageFlag
 * and shows the stage view.
 */
using UnityEngine;

public class JMBoosterUnlockCloseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseBoostUnlockWindow();
		UIManager.GetInstance().TweenToNextStageFlag=false;
		MainView.GetInstance().ShowStageView();
	}
}
