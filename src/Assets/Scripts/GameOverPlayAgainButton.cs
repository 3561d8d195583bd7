/*
 * On click, closes the message dialog and then asks UIManager to show view 2.
 */
using UnityEngine;

public class GameOverPlayAgainButton : MonoBehaviour {
	
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnClick() {
		MessageWindow.GetInstance().CloseDialog();
		UIManager.GetInstance().ShowView(2);
	
	}
}
