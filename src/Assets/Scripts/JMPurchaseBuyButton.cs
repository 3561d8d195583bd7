/*
 * Plays the shared button click sound when clicked; nothing else happens here.
 */
using UnityEngine;

public class JMPurchaseBuyButton : MonoBehaviour {
	
	public JMPurchaseWindow purchaseWindow;

	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
	}
}
