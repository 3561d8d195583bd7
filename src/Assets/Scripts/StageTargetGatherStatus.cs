/*
 * On start, shows the stage's gather goals in up to four slots: each enabled slot gets its item
 * sprite and full target count, and the rest are hidden. It then moves the row left 50 units for
 * each extra slot shown.
 */
using UnityEngine;

public class StageTargetGatherStatus : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UISprite gatherSprite;
		UILabel gatherLabel;
		GameObject itemContainer;
		
		int startCount = 0;
		for(int i=1;i<=4;i++){
			itemContainer = transform.Find("gatherItem"+i).gameObject;
			gatherSprite = itemContainer.transform.Find("gather1").GetComponent (typeof(UISprite)) as UISprite;
			gatherLabel = itemContainer.transform.Find("gatherLabel1").GetComponent(typeof(UILabel)) as UILabel;
			if(StageManager.GetInstance().GatherTargetEnable(i)){
				itemContainer.SetActive(true);
				gatherSprite.spriteName = GameTopBannerView.GetInstance().GetGatherSprite(StageManager.GetInstance().GetGatherType(i));
				// Shows the full target, for example 20, not target minus gathered.
				gatherLabel.text = StageManager.GetInstance().GetGatherTarget(i).ToString();
				startCount ++;
			}else{
				itemContainer.SetActive(false);
			}
		}
		
		// One slot puts x at -15 and four put it at -165; zero slots leave x unchanged.
		switch(startCount){
		case 1:
			transform.localPosition = new Vector3(-15f,transform.localPosition.y,transform.localPosition.z);
			break;
		case 2:
			transform.localPosition = new Vector3(-65f,transform.localPosition.y,transform.localPosition.z);
			break;
		case 3:
			transform.localPosition = new Vector3(-115f,transform.localPosition.y,transform.localPosition.z);
			break;
		case 4:
			transform.localPosition = new Vector3(-165f,transform.localPosition.y,transform.localPosition.z);
			break;
		}
	}
}
