/*
 * Closes the training banner and starts the startup view window move through GameEngine.
 */
using UnityEngine;

public class JMTrainingWindowBlankClick : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MessageWindow.GetInstance().CloseTrainingBanner();
		GameEngine.GetInstance().StartupViewWindowMove();
	}
}
