/*
 * Builds the list of promoted apps on the game over panel. Start registers the static instance and
 * finds the UIGrid child named grid. ConstructLeaderBoard clears the grid and then instantiates
 * adsItemPrefab seven times. The first item shows a loading message with its price, icon and
 * bookmark hidden. The other six get a name, price, icon sprite and bookmark sprite, and each
 * gives its AdsAppClick an app ID. A final Reposition lays the items out.
 */
using UnityEngine;

public class GameOverLeaderPanel : MonoBehaviour {
	
	private static GameOverLeaderPanel _instance;
	
	public GameObject itemPrefab;
	public GameObject adsItemPrefab;
	
	private UIGrid grid;
	
	void Start () {
		_instance = this;
		grid = transform.Find("grid").GetComponent(typeof(UIGrid)) as UIGrid;
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Returns null until Start has run.
	/// </summary>
	public static GameOverLeaderPanel GetInstance() {
		return _instance;
	}
	
	/// <summary>
	/// Must run after Start, because grid is found there; an earlier call fails on a null grid.
	/// </summary>
	public void ConstructLeaderBoard() {
		// The child count is read once, before anything is destroyed.
		int l = grid.transform.childCount;
		// Destroy is deferred to the end of the frame, so children keep their indexes while this
		// loop runs.
		for (int i = 0; i < l; i++) {
			Destroy(grid.transform.GetChild(i).gameObject);
		}
		// Destroyed children stay attached until the end of the frame, so detaching them now keeps
		// them out of Reposition and away from the new items.
		grid.transform.DetachChildren();
		grid.Reposition();
		
		GameObject item = Instantiate(adsItemPrefab) as GameObject;
		
		// Each item needs children named Name-Label, Price-Label, App-Icon and App-bookmark; if
		// one is missing, Find returns null and the GetComponent call throws.
		UILabel nameLabel = item.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel;
		UILabel priceLabel = item.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		UISprite appIcon = item.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite;
		UISprite bookmarkIcon = item.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;	

		// After the item is parented, its scale and position are reset to identity so it takes the
		// grid's transform, and Reposition can then place it.
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "LOADING... LEADBOARD...";
		// Allowing two lines lets the loading text wrap.
		nameLabel.maxLineCount = 2;
		// Alpha zero hides the parts of the ad layout that the loading row does not use.
		priceLabel.alpha = 0;
		appIcon.alpha = 0;
		bookmarkIcon.alpha = 0;

		// Each app row repeats the same lookup and setup, and the reused label and sprite
		// variables now point into the new item.
		GameObject item1 = Instantiate(adsItemPrefab) as GameObject;
		
		nameLabel = item1.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel;
		priceLabel = item1.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item1.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite;
		bookmarkIcon = item1.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;	

		item1.transform.parent = grid.transform;
		item1.transform.localScale = new Vector3(1, 1, 1);
		item1.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Hex Maze";
		priceLabel.text = "[FREE]";
		appIcon.spriteName = "hex maze";
		bookmarkIcon.spriteName = "new arrival";

		(item1.GetComponent(typeof(AdsAppClick)) as AdsAppClick).SetAppID(6);
		

		GameObject item2 = Instantiate(adsItemPrefab) as GameObject;
		
		nameLabel = item2.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel;
		priceLabel = item2.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item2.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite;
		bookmarkIcon = item2.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;	

		item2.transform.parent = grid.transform;
		item2.transform.localScale = new Vector3(1, 1, 1);
		item2.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Pop Stone";
		priceLabel.text = "[FREE]";
		appIcon.spriteName = "pop stone";
		bookmarkIcon.spriteName = "free";

		(item2.GetComponent(typeof(AdsAppClick)) as AdsAppClick).SetAppID(1);

		// In creation order, the rows get app IDs 6, 1, 2, 3, 4 and 5.
		GameObject item3 = Instantiate(adsItemPrefab) as GameObject;
		
		nameLabel = item3.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel;
		priceLabel = item3.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item3.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite;
		bookmarkIcon = item3.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;	

		item3.transform.parent = grid.transform;
		item3.transform.localScale = new Vector3(1, 1, 1);
		item3.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Pop Star HD FULL";
		priceLabel.text = "[$0.99]";
		appIcon.spriteName = "pop star";
		bookmarkIcon.spriteName = "hot";

		(item3.GetComponent(typeof(AdsAppClick)) as AdsAppClick).SetAppID(2);

		
		GameObject item4 = Instantiate(adsItemPrefab) as GameObject;
		
		nameLabel = item4.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel;
		priceLabel = item4.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item4.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite;
		bookmarkIcon = item4.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;	

		item4.transform.parent = grid.transform;
		item4.transform.localScale = new Vector3(1, 1, 1);
		item4.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Galactic Gem";
		priceLabel.text = "[FREE]";
		appIcon.spriteName = "galactic gem";
		bookmarkIcon.spriteName = "new arrival";

		(item4.GetComponent(typeof(AdsAppClick)) as AdsAppClick).SetAppID(3);
		

		GameObject item5 = Instantiate(adsItemPrefab) as GameObject;
		
		nameLabel = item5.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel;
		priceLabel = item5.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item5.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite;
		bookmarkIcon = item5.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;	

		item5.transform.parent = grid.transform;
		item5.transform.localScale = new Vector3(1, 1, 1);
		item5.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Super Jewels Quest";
		priceLabel.text = "[FREE]";
		appIcon.spriteName = "super jewels quest";
		bookmarkIcon.spriteName = "free";

		(item5.GetComponent(typeof(AdsAppClick)) as AdsAppClick).SetAppID(4);

		GameObject item6 = Instantiate(adsItemPrefab) as GameObject;
		
		nameLabel = item6.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel;
		priceLabel = item6.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item6.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite;
		bookmarkIcon = item6.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;	

		item6.transform.parent = grid.transform;
		item6.transform.localScale = new Vector3(1, 1, 1);
		item6.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "JewelsQuest!";
		priceLabel.text = "[$0.99]";
		appIcon.spriteName = "jewelsquest";
		bookmarkIcon.spriteName = "hot";
		

		(item6.GetComponent(typeof(AdsAppClick)) as AdsAppClick).SetAppID(5);
		
		
		// This second Reposition arranges the seven new children; the first one ran on the emptied
		// grid.
		grid.Reposition();
	}
}
