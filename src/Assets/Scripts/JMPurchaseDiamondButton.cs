/*
 * Plays the click sound and opens the diamond store through MessageWindow.
 */
using UnityEngine;

public class JMPurchaseDiamondButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseDiamonds();
	}
}
