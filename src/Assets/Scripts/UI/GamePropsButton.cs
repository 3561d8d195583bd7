using UnityEngine;

// A prop button of the props panel (propIndex 1..5).
public class GamePropsButton : MonoBehaviour
{
	public int propIndex = 1;

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		GamePropsPanel.GetInstance().NotifyPropsButtonClicked(propIndex);
	}
}
