using UnityEngine;

// A booster button of the bottom banner (boostIndex 1..3).
public class GameBoostButton : MonoBehaviour
{
	public int boostIndex = 1;

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		GameBottomBannerView.GetInstance().NotifyBoostButtonClicked(boostIndex);
	}
}
