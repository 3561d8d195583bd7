using UnityEngine;
using System.Collections;

// The main view with the stage map; it owns the dark background behind the settings menu, the stage
// description popup (StageDescPanel, the stage targets and the pre-game boosters) and the stage pass panel.
public class MainView : MonoBehaviour
{
	private static MainView _instance;

	public UISprite blackBg;
	// The popup is not a child of the main view: it also shows over the game view while the board is built.
	public GameObject stageView;
	public StagePassPanel stagePassPanel;

	private Vector3 _origPos;

	public static MainView GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		_origPos = transform.localPosition;
	}

	// The popup and the pass panel are active at load so that their scripts run Start; they close after the first frame.
	IEnumerator Start()
	{
		yield return null;
		HideStageView();
		HideStagePassView();
	}

	public void ShowBlackBg(float alpha)
	{
		blackBg.gameObject.SetActive(true);
		blackBg.alpha = alpha;
	}

	public void HideBlackBg()
	{
		blackBg.gameObject.SetActive(false);
	}

	public void ShowStageView()
	{
		stageView.SetActive(true);
		JMBoosterPanel.GetInstance().UpdateAllBoosterStatus();
		// The popup is also the game over panel (Replay shows it): its leaderboard and cross-promotion rows, play again.
		GameOverLeaderPanel.GetInstance().ConstructLeaderBoard();
	}

	public void HideStageView()
	{
		stageView.SetActive(false);
	}

	public bool IsStageViewShow()
	{
		return stageView.active;
	}

	// The stage is won: the pass panel saves the score, then the stars, and updates the map.
	public void ShowStagePassView()
	{
		stagePassPanel.gameObject.SetActive(true);
		stagePassPanel.PanelPreload();
		stagePassPanel.PanelLoaded();
	}

	public void HideStagePassView()
	{
		stagePassPanel.gameObject.SetActive(false);
	}

	public bool IsStagePassViewShow()
	{
		return stagePassPanel.gameObject.active;
	}

	// An ad banner takes the bottom of the screen: the view moves up to the middle of the space left.
	public void ResetPos()
	{
		float offset = AdBannerManager.WillDisplayAD() ? AdBannerManager.DEFINE_BANNER_HEIGHT / 2f : 0f;
		transform.localPosition = new Vector3(_origPos.x, _origPos.y + offset, _origPos.z);
	}
}
