/*
 * Plays the click sound and closes the diamond store through MessageWindow.
 */
using UnityEngine;

public class JMPurchaseDiamondCloseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseDiamondsClose();
	}
}
