using UnityEngine;

// The top banner of the game view: the four gather slots that gathered cubes fly to, the moves left,
// the boss anchor and the stars earned.
public class GameTopBannerView : MonoBehaviour
{
	public const float SHOW_OFFSET_Y = 200f;
	public const float SHOW_TIME = 0.4f;
	public const float EFFECT_SCALE = 1.3f;
	public const float EFFECT_TIME = 0.3f;

	private static GameTopBannerView _instance;

	// Each slot has the children gather1 (UISprite), gatherLabel1 (UILabel) and gatherOk (UISprite).
	public GameObject _gatherFruit1;
	public GameObject _gatherFruit2;
	public GameObject _gatherFruit3;
	public GameObject _gatherFruit4;
	public GameObject bossCubeTargetAnchor;
	// Carries the moves label; the bonus round's bullets start from it.
	public GameObject targetMovesObj;
	public GameObject gatherStarPrefab;

	private Vector3 _origPos;

	public static GameTopBannerView GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		_origPos = transform.localPosition;
	}

	public string GetGatherSprite(int type)
	{
		return "Cube" + type.ToString() + "Gather";
	}

	private GameObject GatherSlot(int i)
	{
		switch (i)
		{
		case 1:
			return _gatherFruit1;
		case 2:
			return _gatherFruit2;
		case 3:
			return _gatherFruit3;
		default:
			return _gatherFruit4;
		}
	}

	public void UpdateTargetObj()
	{
		StageManager stageManager = StageManager.GetInstance();
		for (int i = 1; i <= 4; i++)
		{
			GameObject slot = GatherSlot(i);
			slot.SetActive(stageManager.GatherTargetEnable(i));
			if (!stageManager.GatherTargetEnable(i))
			{
				continue;
			}
			int left = stageManager.GetGatherTarget(i) - stageManager.GetGatherNum(i);
			UILabel label = slot.transform.Find("gatherLabel1").GetComponent(typeof(UILabel)) as UILabel;
			(slot.transform.Find("gather1").GetComponent(typeof(UISprite)) as UISprite).spriteName = GetGatherSprite(stageManager.GetGatherType(i));
			label.text = (left > 0 ? left : 0).ToString();
			label.alpha = left > 0 ? 1f : 0f;
			(slot.transform.Find("gatherOk").GetComponent(typeof(UISprite)) as UISprite).alpha = left > 0 ? 0f : 1f;
		}
	}

	public void UpdateMoves()
	{
		(targetMovesObj.GetComponent(typeof(UILabel)) as UILabel).text = StageManager.GetInstance().StageMoves.ToString();
	}

	// One star for each of StageManager's star thresholds that the stage has filled.
	public int GetStageStars()
	{
		float f1, f2, f3;
		StageManager.GetInstance().GetStarsFillAmount(out f1, out f2, out f3);
		int stars = 0;
		if (f1 >= 1f)
		{
			stars++;
		}
		if (f2 >= 1f)
		{
			stars++;
		}
		if (f3 >= 1f)
		{
			stars++;
		}
		return stars;
	}

	public void ShowGatherEffect(int i)
	{
		PopScale(GatherSlot(i));
	}

	public void ShowBossHitEffect()
	{
		PopScale(bossCubeTargetAnchor);
	}

	private void PopScale(GameObject go)
	{
		go.transform.localScale = new Vector3(EFFECT_SCALE, EFFECT_SCALE, 1f);
		iTween.ScaleTo(go, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", EFFECT_TIME, "easetype", iTween.EaseType.linear));
	}

	// The board is built: the banner drops in with the targets and the moves, and the stage description closes.
	public void ShowWindow()
	{
		UpdateTargetObj();
		UpdateMoves();
		MainView.GetInstance().HideStageView();
		transform.localPosition = new Vector3(_origPos.x, _origPos.y + SHOW_OFFSET_Y, _origPos.z);
		iTween.MoveTo(gameObject, iTween.Hash("position", _origPos, "time", SHOW_TIME, "islocal", true, "oncomplete", "ShowWindowFinished"));
	}

	// The play starts, after the tutorial banner if the stage has one.
	private void ShowWindowFinished()
	{
		if (!MessageWindow.GetInstance().StartTraining())
		{
			GameEngine.GetInstance().CheckStartupViewWindowMove();
		}
	}
}
