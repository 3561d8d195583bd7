// Stand-in for the app store's billing service (the in-app purchase SDK that IAPConnection talks to on a phone).
// There is no store here. An order is answered ANSWER_FRAMES frames after it is placed, through the frame loop,
// and the answer is UNPAID. Only a test's own call to PayNextOrder() makes the next answer PAID.
using UnityEngine;

public class AppStore
{
	public const int ANSWER_FRAMES = 5;

	static bool payNextOrder;

	public static void PayNextOrder()
	{
		payNextOrder = true;
	}

	public static StoreOrder Buy(string productId)
	{
		StoreOrder order = new StoreOrder(productId, payNextOrder, Engine.FrameCount + ANSWER_FRAMES);
		payNextOrder = false;
		Debug.Log("AppStore: order " + productId);
		return order;
	}
}

public class StoreOrder
{
	public readonly string productId;
	readonly bool paid;
	readonly int answerFrame;

	internal StoreOrder(string productId, bool paid, int answerFrame)
	{
		this.productId = productId;
		this.paid = paid;
		this.answerFrame = answerFrame;
	}

	public bool Answered
	{
		get { return Engine.FrameCount >= answerFrame; }
	}

	public bool Paid
	{
		get { return Answered && paid; }
	}
}
