/*
 * Draws one daily bonus tile from the status the bonus manager reports for its index, and forwards
 * clicks, together with itself, to that manager. The index comes from the object's name, and
 * UpdateStatus can be called again to redraw the tile.
 */
using UnityEngine;

public class JMDailyBonusItemScript : MonoBehaviour {

	private UILabel _amountLabel;
	private UISprite _bgSprite;
	private UILabel _dayLabel;
	private UISprite _buttonSprite;
	private UISprite _iconSprite;
	private UILabel _buttonTextLabel;
	private UISprite _handSprite;
	private UISprite _claimSprite;

	private int itemIndex=1;
	
	// Use this for initialization
	void Start () {
		_amountLabel = transform.Find("Amount-Label").GetComponent(typeof(UILabel)) as UILabel;
		_bgSprite = transform.Find("background").GetComponent(typeof(UISprite)) as UISprite;
		_dayLabel = transform.Find("day-Label").GetComponent(typeof(UILabel)) as UILabel;
		_buttonSprite = transform.Find("buttonBg").GetComponent(typeof(UISprite)) as UISprite;
		_iconSprite = transform.Find("icon").GetComponent(typeof(UISprite)) as UISprite;
		_buttonTextLabel = transform.Find("buttonText").GetComponent(typeof(UILabel)) as UILabel;
		_handSprite = transform.Find("hand").GetComponent(typeof(UISprite)) as UISprite;
		_claimSprite = transform.Find("claimed").GetComponent(typeof(UISprite)) as UISprite;

		// Everything after the first four characters of the name must be an integer, or int.Parse
		// throws; e.g. a four-character prefix followed by "3" gives 3.
		itemIndex=int.Parse(name.Substring(4));

		// Runs last because it uses the child references found above.
		UpdateStatus();
	}

	void OnClick () {
		DailyBonusManager.GetInstance().NotifyBonusItemClicked(itemIndex,this);
	}

	public void UpdateStatus(){
		// Status 0 shows the plain tile, 1 dims the background to 0.8 alpha and shows the claimed
		// mark, and 2 shows the button, its text and the hand; any other value leaves the tile as
		// it was.
		switch(DailyBonusManager.GetInstance().GetBonusItemStatus(itemIndex)){
			case 0:
				_buttonSprite.gameObject.SetActive(false);
				_bgSprite.color=new Color(1f,1f,1f,1f);
				_buttonTextLabel.alpha=0f;
				_handSprite.alpha=0f;
				_claimSprite.alpha=0f;
				break;
			case 1:
				_buttonSprite.gameObject.SetActive(false);
				_bgSprite.color=new Color(1f,1f,1f,0.8f);
				_buttonTextLabel.alpha=0f;
				_handSprite.alpha=0f;
				_claimSprite.alpha=1f;
				break;
			case 2:
				_buttonSprite.gameObject.SetActive(true);
				_bgSprite.color=new Color(1f,1f,1f,1f);
				_buttonTextLabel.alpha=1f;
				_handSprite.alpha=1f;
				_claimSprite.alpha=0f;
				break;
			default:
				break;
		}
	}
}
