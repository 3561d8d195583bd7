/*
 * Starts a store purchase for a package and credits it once the store answers. Buy records the
 * package and the order in fields shared with the coroutine, sets Purchasing, and starts that
 * coroutine. The coroutine polls the order once per frame. When the order is answered, it clears
 * Purchasing. A paid order then adds the package's diamonds or the limited offer's contents, and a
 * message is shown either way.
 */
using UnityEngine;
using System.Collections;

// The in-app purchases: orders go to the app store (AppStore); a paid answer credits the package.
public class IAPConnection : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; GetInstance returns null before then.
	/// </summary>
	private static IAPConnection _instance;

	// Package 0 is the limited-time offer, 1..6 the diamond packages.
	public const int LIMIT_PACKAGE = 0;

	// Diamonds of packages 1..6: the diamond tiers of the coin shop (JMPurchaseCoinsWindow).
	private int[] diamondPackageNums = new int[] { 10, 25, 50, 100, 300, 500 };

	/// <summary>
	/// True from Buy until the store answers, whether or not the order was paid.
	/// </summary>
	private bool _purchasing = false;
	private StoreOrder _order;
	private int _orderPackage;

	void Awake()
	{
		_instance = this;
	}

	public static IAPConnection GetInstance()
	{
		return _instance;
	}

	public bool Purchasing
	{
		get
		{
			return _purchasing;
		}
	}

	public void BuyDiamondPackage1()
	{
		Buy(1);
	}

	public void BuyDiamondPackage2()
	{
		Buy(2);
	}

	public void BuyDiamondPackage3()
	{
		Buy(3);
	}

	public void BuyDiamondPackage4()
	{
		Buy(4);
	}

	public void BuyDiamondPackage5()
	{
		Buy(5);
	}

	public void BuyDiamondPackage6()
	{
		Buy(6);
	}

	public void BuyLimitPackage()
	{
		Buy(LIMIT_PACKAGE);
	}

	private void Buy(int package)
	{
		_purchasing = true;
		_orderPackage = package;
		if (package == LIMIT_PACKAGE)
		{
			_order = AppStore.Buy("LimitPackage");
		}
		else
		{
			// Product ids are built from the number, DiamondPackage1 to DiamondPackage6.
			_order = AppStore.Buy("DiamondPackage" + package);
		}
		StartCoroutine("WaitStoreAnswerCo");
	}

	private IEnumerator WaitStoreAnswerCo()
	{
		while (!_order.Answered)
		{
			yield return null;
		}
		_purchasing = false;
		if (!_order.Paid)
		{
			Debug.Log("IAPConnection purchase not paid: " + _order.productId);
			MessageWindow.GetInstance().ShowWarning("购买未完成。");
			yield break;
		}
		Debug.Log("IAPConnection purchase paid: " + _order.productId);
		if (_orderPackage == LIMIT_PACKAGE)
		{
			CreditLimitPackage();
		}
		else
		{
			// Packages 1..6 map to indices 0..5, so package 3 credits diamondPackageNums[2], which
			// is 50 diamonds.
			UserManager.GetInstance().AddDiamonds(diamondPackageNums[_orderPackage - 1]);
		}
		MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
	}

	// The offer's seven amounts: diamonds, coins, then props 1..5.
	private void CreditLimitPackage()
	{
		int n1, n2, n3, n4, n5, n6, n7;
		LimitTimeProductManager.GetInstance().GetOfferNums(out n1, out n2, out n3, out n4, out n5, out n6, out n7);
		UserManager.GetInstance().AddDiamonds(n1);
		UserManager.GetInstance().AddCorns(n2);
		GamePropsPanel.GetInstance().AddProp(1, n3);
		GamePropsPanel.GetInstance().AddProp(2, n4);
		GamePropsPanel.GetInstance().AddProp(3, n5);
		GamePropsPanel.GetInstance().AddProp(4, n6);
		GamePropsPanel.GetInstance().AddProp(5, n7);
		// The offer is disabled only after all seven amounts are credited.
		LimitTimeProductManager.GetInstance().DisalbeCurrentOffer();
	}
}
