using UnityEngine;

// The buy button of the buy-booster window.
public class JMBuyBoosterBuyButton : MonoBehaviour
{
	public JMBuyBoosterWindow buyBoosterWindow;

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		buyBoosterWindow.NotifyBuyButtonClicked();
	}
}
