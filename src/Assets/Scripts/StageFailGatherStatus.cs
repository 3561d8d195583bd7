/*
 * On start, fills up to four gather-goal slots on the failed-stage view with each enabled goal's
 * item sprite and the number still needed, or a done mark once the goal is met. It then shifts the
 * whole row left by 50 units for each extra slot shown.
 */
using UnityEngine;

public class StageFailGatherStatus : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UISprite gatherSprite;
		UILabel gatherLabel;
		UISprite gatherOk;
		GameObject itemContainer;

		int startCount = 0;
		for(int i=1;i<=4;i++){
			itemContainer = transform.Find("gatherItem"+i).gameObject;
			gatherSprite = itemContainer.transform.Find("gather1").GetComponent (typeof(UISprite)) as UISprite;
			gatherLabel = itemContainer.transform.Find("gatherLabel1").GetComponent(typeof(UILabel)) as UILabel;
			gatherOk = itemContainer.transform.Find("gatherOk").GetComponent(typeof(UISprite)) as UISprite;
			if(StageManager.GetInstance().GatherTargetEnable(i)){
				itemContainer.SetActive(true);
				gatherSprite.spriteName = GameTopBannerView.GetInstance().GetGatherSprite(StageManager.GetInstance().GetGatherType(i));
				// The remaining count is target minus gathered, so 20 - 14 shows 6; a met goal can
				// give zero or a negative number, but its label is then hidden below.
				gatherLabel.text = (StageManager.GetInstance().GetGatherTarget(i) - StageManager.GetInstance().GetGatherNum(i)).ToString();
				startCount ++;
				if(StageManager.GetInstance().GetGatherNum(i) >= StageManager.GetInstance().GetGatherTarget(i)){
					gatherOk.alpha = 1.0f;
					gatherLabel.alpha = 0f;
				}else{
					gatherOk.alpha = 0f;
					gatherLabel.alpha = 1.0f;
				}
			}else{
				itemContainer.active = false;
			}
		}

		// One slot puts x at -15 and each extra slot moves the row 50 units further left, reaching
		// -165 for four; with no slots, x keeps its prefab value.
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
	
	// Update is called once per frame
	void Update () {
	
	}
}
