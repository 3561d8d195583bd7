using UnityEngine;

public class JMPurchaseCoinsCloseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Plays the click sound, then closes the coin shop.
	/// </summary>
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseCoinsClose();
	}
}
