/*
 * Buys six more moves for 10 diamonds after the player runs out of moves, then closes the
 * out-of-moves window and resumes play.
 */
using UnityEngine;

public class StageFailPlayOnButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		// With fewer than 10 diamonds, the purchase prompt opens instead and nothing is charged.
		if(UserManager.GetInstance().Diamonds < 10){
			MessageWindow.GetInstance().PurchaseDiamonds();
			return;
		}
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseOutMovesWindow();
		StageManager.GetInstance().StageMoves += 6;
		GameTopBannerView.GetInstance().UpdateMoves();
		UserManager.GetInstance().UseDiamonds(10);
		GameEngine.GetInstance().CheckViewWindowMoving();
		GameEngine.GetInstance().NotifyGamePlayOn();
	}
}
