using UnityEngine;

public class JMPurchaseCoinsButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Plays the click sound, then opens the coin shop.
	/// </summary>
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseCoins();
	}
}
