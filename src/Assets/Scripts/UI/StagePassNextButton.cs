using UnityEngine;

// The stage pass panel's next button (StagePassPanel._nextStageButton): the panel closes and, when the stage
// after it is open, that stage is chosen and its description shows on the map (StageManager.GotoNextStage),
// as after a click on it; its play button starts it. After the last stage the button only closes the panel.
public class StagePassNextButton : MonoBehaviour
{
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MainView.GetInstance().HideStagePassView();
		if (StageManager.StageLocked(UserManager.GetInstance().Stage + 1))
		{
			return;
		}
		StageManager.GetInstance().GotoNextStage();
		StageDescPanel.GetInstance().PanelPreload();
		StageTargetObj.GetInstance().UpdateTarget();
		MainView.GetInstance().ShowStageView();
	}
}
