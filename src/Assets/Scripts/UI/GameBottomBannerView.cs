using UnityEngine;

// The bottom banner of the game view: the three in-game boosters (1 the hammer that breaks one cube,
// 2 the row clearer, 3 all cubes of one kind) with their counts, saved in PlayerPrefs.
public class GameBottomBannerView : MonoBehaviour
{
	public const int BOOST_NUM = 3;
	public const int BOOST_DEFAULT_NUM = 3;
	public const string BOOST_NUM_RECORD_PREFIX = "BoostNumRecord";
	// The buy-booster window's offer 2 sells hammers (AddBoostByNumberEx(1, 3)).
	public const int HAMMER_OFFER = 2;

	private static GameBottomBannerView _instance;

	// The count labels of boosters 1..3.
	public UILabel[] boostNumLabels;

	// The armed booster: the next cube pressed receives it (GameCube.OnPress).
	public bool Boost1Pressed;
	public bool Boost2Pressed;
	public bool Boost3Pressed;

	private int[] _boostNums = new int[BOOST_NUM + 1];

	public static GameBottomBannerView GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		for (int i = 1; i <= BOOST_NUM; i++)
		{
			_boostNums[i] = PlayerPrefs.GetInt(BOOST_NUM_RECORD_PREFIX + i.ToString(), BOOST_DEFAULT_NUM);
		}
		UpdateBoostLabels();
	}

	public int Boost1Num
	{
		get { return _boostNums[1]; }
	}

	private void SaveBoostNum(int type, int num)
	{
		_boostNums[type] = num;
		PlayerPrefs.SetInt(BOOST_NUM_RECORD_PREFIX + type.ToString(), num);
		PlayerPrefs.Save();
		UpdateBoostLabels();
	}

	private void UpdateBoostLabels()
	{
		for (int i = 1; i <= BOOST_NUM; i++)
		{
			boostNumLabels[i - 1].text = _boostNums[i].ToString();
		}
	}

	public void UseBoost(int type)
	{
		if (type < 1 || type > BOOST_NUM || _boostNums[type] <= 0)
		{
			return;
		}
		SaveBoostNum(type, _boostNums[type] - 1);
	}

	public void AddBoostByNumberEx(int type, int num)
	{
		if (type < 1 || type > BOOST_NUM)
		{
			return;
		}
		SaveBoostNum(type, _boostNums[type] + num);
	}

	public void ResetBoostData()
	{
		for (int i = 1; i <= BOOST_NUM; i++)
		{
			SaveBoostNum(i, BOOST_DEFAULT_NUM);
		}
	}

	public void ResetAllBoosters()
	{
		Boost1Pressed = false;
		Boost2Pressed = false;
		Boost3Pressed = false;
	}

	// A booster button: arms its booster (one at a time) or disarms it; with none left, the hammer offer opens.
	public void NotifyBoostButtonClicked(int type)
	{
		if (!GameEngine.GetInstance().GameTimePlaying())
		{
			return;
		}
		if (_boostNums[type] <= 0)
		{
			if (type == 1)
			{
				MessageWindow.GetInstance().ShowBuyBoosterWindow(HAMMER_OFFER);
			}
			return;
		}
		bool pressed = !((type == 1 && Boost1Pressed) || (type == 2 && Boost2Pressed) || (type == 3 && Boost3Pressed));
		ResetAllBoosters();
		if (!pressed)
		{
			GameEngine.GetInstance().HideGameBackgroundParticle();
			return;
		}
		Boost1Pressed = type == 1;
		Boost2Pressed = type == 2;
		Boost3Pressed = type == 3;
		GameEngine.GetInstance().ShowGameBackgroundParticle();
		MessageWindow.GetInstance().ShowTouchToUseWindow();
	}
}
