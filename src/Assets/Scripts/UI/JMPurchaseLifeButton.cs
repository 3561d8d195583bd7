using UnityEngine;

// The lives on the top bar: a tap opens the life window (refill, more lives), as the shop buttons open theirs.
public class JMPurchaseLifeButton : MonoBehaviour
{
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseLife();
	}
}
