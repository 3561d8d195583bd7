using UnityEngine;

public class StageFailHomeButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		// The game is torn down before the fail window closes and view 1 shows.
		GameEngine.GetInstance().GameDestroy();
		MessageWindow.GetInstance().StageFailedClose();
		UIManager.GetInstance().ShowView(1);
	}
}
