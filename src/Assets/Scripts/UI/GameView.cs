using UnityEngine;

// The game view: it starts the stage chosen on the map and leads to the pass panel or the fail window.
public class GameView : MonoBehaviour
{
	private static GameView _instance;

	public UILabel scoreLabel;

	// The stage's score, shown in the game view; the pass panel saves it as the stage's best score.
	private int _score;

	public static GameView GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public int Score
	{
		get { return _score; }
		set
		{
			_score = value;
			scoreLabel.text = _score.ToString();
		}
	}

	// The stage chosen on the map.
	public int Stage
	{
		get { return UserManager.GetInstance().Stage; }
	}

	public void UpdateScoreTo(int score)
	{
		Score = score;
	}

	// UIManager.ShowView(2): a new board, from the stage description's Play; the description stays up while the
	// board is built row by row.
	public void StartStage()
	{
		Debug.Log("GameView  StartStage  " + Stage);
		GameEngine.GetInstance().GameDestroy();
		ComboManager.GetInstance().ResetCombo();
		GameEngine.GetInstance().GameStart();
		// The props that the stage opens, and the limited offer of its stages (10, 18, ...).
		GamePropsPanel.GetInstance().UpdatePropsStatus();
		LimitTimeProductManager.GetInstance().CheckLimitOffer(Stage);
	}

	public void StageVictory()
	{
		JMBoosterPanel.GetInstance().ResetEnableFlags();
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
		MainView.GetInstance().ShowStagePassView();
		GameEngine.GetInstance().GameDestroy();
	}

	public void StageLose()
	{
		JMBoosterPanel.GetInstance().ResetEnableFlags();
		GameEngine.GetInstance().ShowLoseDialog();
	}
}
