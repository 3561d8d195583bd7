using UnityEngine;
using System.Collections;

// The game's windows and banners over the views. Each window is a child object that is shown and hidden;
// the windows whose scripts read the stage in Start (buy booster, stage failed, stage target banner) are
// new copies of their prefabs each time.
public class MessageWindow : MonoBehaviour
{
	public const float WARNING_TIME = 2.0f;
	public const float BONUS_FLASH_TIME = 2.0f;
	public const float STAGE_TARGET_BANNER_TIME = 2.5f;
	public const string STAGE_TRAINED_RECORD_PREFIX = "StageTrainedRecord";

	// The tutorial stages and the steps of their training banner.
	private static readonly string[] STAGE1_TRAINING = {
		"把一个水果拖到旁边，连成3个相同的就能消除！",
		"消除顶部显示的水果，收集够数量就能过关！"
	};
	private static readonly string[] STAGE3_TRAINING = {
		"连成4个会生成能量鱼，它会飞向其他水果并消除它们！"
	};
	private static readonly string[] STAGE6_TRAINING = {
		"在被困住的水果旁边连成3个，就能把它们救出来！"
	};
	private static readonly string[] STAGE14_TRAINING = {
		"连成5个会放出大能量鱼，能消除一大片水果！",
		"从这一关起，每种水果要收集8个！"
	};
	private static readonly string[] STAGE21_TRAINING = {
		"泥巴里困着水果，在它旁边连成3个就能把它救出来！",
		"在泥巴上消除水果，泥巴也会被清掉！"
	};
	private static readonly string[] STAGE27_TRAINING = {
		"横竖连成L形或T形，也会放出能量鱼！",
		"从这一关起，每种水果要收集10个！"
	};
	private static readonly string[] STAGE34_TRAINING = {
		"被云朵包住的水果也能连，连上它云朵就会散开！",
		"云朵墙挡住了格子，在它旁边消除水果就能打散它！"
	};

	private static MessageWindow _instance;

	public GameObject diamondShopWindow;
	public GameObject coinShopWindow;
	public GameObject lifeWindow;
	public GameObject purchaseBoosterWindow;
	public GameObject boostTrainingWindow;
	public GameObject boostUnlockWindow;
	public GameObject dailyBonusWindow;
	public GameObject bonusFlashWindow;
	public GameObject facebookMessageWindow;
	public GameObject miikWindow;
	public GameObject pauseWindow;
	public GameObject dialogWindow;
	public GameObject warningWindow;
	public GameObject touchToUseWindow;
	public GameObject trainingBanner;
	public GameObject buyBoosterWindowPrefab;
	public GameObject stageFailedWindowPrefab;
	public GameObject stageTargetBannerPrefab;

	// The windows that the back key closes (GameEngine.OnGUI).
	private GameObject[] _messageWindows;
	private GameObject _buyBoosterWindow;
	private GameObject _stageFailedWindow;
	private GameObject _stageTargetBanner;
	private bool _outMovesFlag;

	private float _warningHideTime;
	private float _bonusFlashHideTime;
	private float _stageTargetBannerHideTime;

	private int _trainingStep;

	public static MessageWindow GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		_messageWindows = new GameObject[] { diamondShopWindow, coinShopWindow, lifeWindow, purchaseBoosterWindow,
			boostUnlockWindow, dailyBonusWindow, bonusFlashWindow, facebookMessageWindow, miikWindow, pauseWindow,
			dialogWindow, warningWindow };
	}

	// After the first frame's Start calls (DailyBonusManager reads its records in Start): the daily bonus opens
	// when a day can be claimed.
	IEnumerator Start()
	{
		yield return null;
		if (DailyBonusManager.GetInstance().HaveBonusItemCanCheck())
		{
			dailyBonusWindow.SetActive(true);
		}
	}

	void Update()
	{
		_warningHideTime = HideWhenDue(warningWindow, _warningHideTime);
		_bonusFlashHideTime = HideWhenDue(bonusFlashWindow, _bonusFlashHideTime);
		if (_stageTargetBannerHideTime > 0f && Time.time >= _stageTargetBannerHideTime)
		{
			CloseStageTargetBannerIm();
		}
	}

	private float HideWhenDue(GameObject window, float hideTime)
	{
		if (hideTime > 0f && Time.time >= hideTime)
		{
			window.SetActive(false);
			return 0f;
		}
		return hideTime;
	}

	private void SetLabel(GameObject window, string text)
	{
		(window.transform.Find("label").GetComponent(typeof(UILabel)) as UILabel).text = text;
	}

	private GameObject ShowCopy(GameObject prefab)
	{
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = transform;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		go.transform.localPosition = new Vector3(0f, 0f, 0f);
		return go;
	}

	public bool IsMessageWindowOn()
	{
		for (int i = 0; i < _messageWindows.Length; i++)
		{
			if (_messageWindows[i].active)
			{
				return true;
			}
		}
		return _buyBoosterWindow != null;
	}

	public void Hide()
	{
		for (int i = 0; i < _messageWindows.Length; i++)
		{
			_messageWindows[i].SetActive(false);
		}
		CloseBuyBoosterWindow();
	}

	// Shops.
	public void PurchaseDiamonds()
	{
		diamondShopWindow.SetActive(true);
	}

	public void PurchaseDiamondsClose()
	{
		diamondShopWindow.SetActive(false);
	}

	public void PurchaseCoins()
	{
		coinShopWindow.SetActive(true);
	}

	public void PurchaseCoinsClose()
	{
		coinShopWindow.SetActive(false);
	}

	public void PurchaseLife()
	{
		lifeWindow.SetActive(true);
	}

	public void PurchaseLifeClose()
	{
		lifeWindow.SetActive(false);
	}

	// Boosters: the pre-game booster offers (JMBuyBoosterWindow reads its offer in Start), the props.
	public void ShowBuyBoosterWindow(int boosterIndex)
	{
		CloseBuyBoosterWindow();
		_buyBoosterWindow = ShowCopy(buyBoosterWindowPrefab);
		(_buyBoosterWindow.GetComponent(typeof(JMBuyBoosterWindow)) as JMBuyBoosterWindow).SetBoosterIndex(boosterIndex);
	}

	public void CloseBuyBoosterWindow()
	{
		if (_buyBoosterWindow != null)
		{
			Destroy(_buyBoosterWindow);
			_buyBoosterWindow = null;
		}
	}

	// A prop of the props panel is used up: its window shows the prop's price.
	public void ShowPurchaseBooster(int propIndex)
	{
		int[] prices = { GamePropsPanel.PROP1_CONST, GamePropsPanel.PROP2_CONST, GamePropsPanel.PROP3_CONST,
			GamePropsPanel.PROP4_CONST, GamePropsPanel.PROP5_CONST };
		(purchaseBoosterWindow.transform.Find("priceLabel").GetComponent(typeof(UILabel)) as UILabel).text = prices[propIndex - 1].ToString();
		purchaseBoosterWindow.SetActive(true);
	}

	public void ClosePurchaseBooster()
	{
		purchaseBoosterWindow.SetActive(false);
	}

	public void CloseTrainingBooster()
	{
		CloseBoostTrainingWindow();
	}

	public void CloseBoostTrainingWindow()
	{
		boostTrainingWindow.SetActive(false);
	}

	public bool IsBoostTrainingWindowShow()
	{
		return boostTrainingWindow.active;
	}

	public void CloseBoostUnlockWindow()
	{
		boostUnlockWindow.SetActive(false);
	}

	// An in-game booster is armed: touch a cube to use it (closed by GameEngine.HideVictoryParticle).
	public void ShowTouchToUseWindow()
	{
		touchToUseWindow.SetActive(true);
	}

	public void CloseTouchToUseWindow()
	{
		touchToUseWindow.SetActive(false);
	}

	// Daily bonus, its reward flash (kind 1 coins, 2 diamonds, 3..5 boosters 1..3), Facebook, the spin wheel.
	public void CloseDailyBonusWindow()
	{
		dailyBonusWindow.SetActive(false);
	}

	public void ShowBonusFlashWindow(int kind, int amount, bool autoClose)
	{
		string[] icons = { "PopWindowCoins", "PopWindowDiamond", "propsBoost1", "propsBoost2", "propsBoost3" };
		(bonusFlashWindow.transform.Find("icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = icons[kind - 1];
		SetLabel(bonusFlashWindow, "+" + amount.ToString());
		bonusFlashWindow.SetActive(true);
		_bonusFlashHideTime = autoClose ? Time.time + BONUS_FLASH_TIME : 0f;
	}

	public void CloseFacebookMessageWindow()
	{
		facebookMessageWindow.SetActive(false);
	}

	public void ShowMiikWindow()
	{
		miikWindow.SetActive(true);
	}

	public void CloseMiikWindow()
	{
		miikWindow.SetActive(false);
	}

	// Messages.
	public void ShowWarning(string text)
	{
		SetLabel(warningWindow, text);
		warningWindow.SetActive(true);
		_warningHideTime = Time.time + WARNING_TIME;
	}

	// A question with its English and Chinese text; type 8 is the quit question of the back key on the map.
	public void ShowMessage(string text, string textCn, int type)
	{
		Debug.Log("MessageWindow  ShowMessage  " + text + " type=" + type);
		SetLabel(dialogWindow, textCn);
		dialogWindow.SetActive(true);
	}

	public void CloseDialog()
	{
		dialogWindow.SetActive(false);
	}

	public void ShowPauseWindow()
	{
		pauseWindow.SetActive(true);
	}

	// The stage is lost; with the out-of-moves offer, the window also offers Play on (StageFailPlayOnButton).
	public void StageFailed(bool outMoves)
	{
		StageFailedClose();
		_stageFailedWindow = ShowCopy(stageFailedWindowPrefab);
		_stageFailedWindow.transform.Find("playOnButton").gameObject.SetActive(outMoves);
		_outMovesFlag = outMoves;
	}

	public void StageFailedClose()
	{
		if (_stageFailedWindow != null)
		{
			Destroy(_stageFailedWindow);
			_stageFailedWindow = null;
		}
		_outMovesFlag = false;
	}

	public void CloseOutMovesWindow()
	{
		StageFailedClose();
	}

	public bool IsShowOutMovesWindow()
	{
		return _outMovesFlag;
	}

	// The stage target banner shows a while at the start of a stage.
	public void ShowStageTargetBanner()
	{
		CloseStageTargetBannerIm();
		_stageTargetBanner = ShowCopy(stageTargetBannerPrefab);
		_stageTargetBannerHideTime = Time.time + STAGE_TARGET_BANNER_TIME;
	}

	public void CloseStageTargetBannerIm()
	{
		if (_stageTargetBanner != null)
		{
			Destroy(_stageTargetBanner);
			_stageTargetBanner = null;
		}
		_stageTargetBannerHideTime = 0f;
	}

	public bool IsShowStargetTargetBanner()
	{
		return _stageTargetBanner != null;
	}

	// Training: the tutorial stages show their steps one by one in the training banner; once all are done the
	// stage is trained (saved) and plays its normal layout.
	public bool IsStageTrained(int stage)
	{
		return PlayerPrefs.GetInt(STAGE_TRAINED_RECORD_PREFIX + stage.ToString(), 0) == 1;
	}

	private string[] TrainingSteps(int stage)
	{
		switch (stage)
		{
		case 1:
			return STAGE1_TRAINING;
		case 3:
			return STAGE3_TRAINING;
		case 6:
			return STAGE6_TRAINING;
		case 14:
			return STAGE14_TRAINING;
		case 21:
			return STAGE21_TRAINING;
		case 27:
			return STAGE27_TRAINING;
		case 34:
			return STAGE34_TRAINING;
		default:
			return null;
		}
	}

	// The board is shown (GameTopBannerView): the first step, if the stage has a training at its start.
	// Stage 3's waits for its first power fish (CheckNextTrainingStepForStage3).
	public bool StartTraining()
	{
		_trainingStep = 0;
		if (UserManager.GetInstance().Stage == 3)
		{
			return false;
		}
		CheckNextTrainingStep();
		return IsShowTrainingBanner();
	}

	public void CheckNextTrainingStep()
	{
		int stage = UserManager.GetInstance().Stage;
		string[] steps = TrainingSteps(stage);
		if (steps == null || IsStageTrained(stage) || IsShowTrainingBanner())
		{
			return;
		}
		if (_trainingStep >= steps.Length)
		{
			PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + stage.ToString(), 1);
			PlayerPrefs.Save();
			return;
		}
		SetLabel(trainingBanner, steps[_trainingStep]);
		trainingBanner.SetActive(true);
		_trainingStep++;
	}

	public void CheckNextTrainingStepForStage3()
	{
		if (_trainingStep == 0)
		{
			CheckNextTrainingStep();
		}
	}

	public bool IsShowTrainingBanner()
	{
		return trainingBanner.active;
	}

	// The step is done (the player made a match or touched the banner): the play starts if it waited for the
	// banner, and the next step comes once the board stops moving (GameEngine.CheckTrainingPending).
	public void CloseTrainingBanner()
	{
		if (!IsShowTrainingBanner())
		{
			return;
		}
		trainingBanner.SetActive(false);
		GameEngine.GetInstance().CheckStartupViewWindowMove();
		GameEngine.GetInstance().CheckTrainingPending();
	}
}
