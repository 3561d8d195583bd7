/*
 * Holds a coin purchase window reference and only plays the click sound when clicked.
 */
using UnityEngine;

public class JMPurchaseCBuyButton : MonoBehaviour {
	
	public JMPurchaseCoinsWindow purchaseWindow;

	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
	}
}
