/*
 * Plays the click sound and closes the daily bonus window through MessageWindow.
 */
using UnityEngine;

public class JMDailyBonusCloseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseDailyBonusWindow();
	}
}
