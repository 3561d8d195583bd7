using UnityEngine;
using System.Collections;

// Switches between the two views of the scene: 1 the main view with the stage map, 2 the game view.
public class UIManager : MonoBehaviour
{
	public const int VIEW_MAIN = 1;
	public const int VIEW_GAME = 2;

	private static UIManager _instance;

	// Set while the map should move on to the next stage; the booster unlock window's close button clears it.
	public bool TweenToNextStageFlag = false;

	private int _currentView = VIEW_MAIN;

	public static UIManager GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	// Both views are active at load so that their scripts run Start; the game view closes after the first frame's Start calls.
	IEnumerator Start()
	{
		yield return null;
		ShowView(VIEW_MAIN);
	}

	public int CurrentView()
	{
		return _currentView;
	}

	// The game view from the map: a stage clicked shows its popup over the map; the popup's Play starts the board.
	public void ShowView(int view)
	{
		if (view == VIEW_GAME && !MainView.GetInstance().IsStageViewShow())
		{
			MainView.GetInstance().ShowStageView();
			return;
		}
		Debug.Log("UIManager  ShowView  " + view);
		_currentView = view;
		// The diamond store was a view of its own (StoreBackButton leaves it with ShowView(1)): a view shown closes it.
		MessageWindow.GetInstance().PurchaseDiamondsClose();
		MainView.GetInstance().gameObject.SetActive(view == VIEW_MAIN);
		GameView.GetInstance().gameObject.SetActive(view == VIEW_GAME);
		if (view == VIEW_GAME)
		{
			GameView.GetInstance().StartStage();
		}
	}
}
