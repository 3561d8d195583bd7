using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

// Boosters, props, the shops, lives and the limited offer, through the start.
public class ShopTests
{
	// A save folder as a player's progress leaves it: PlayerPrefs ("Key=Value") and, when coins >= 0, the user record.
	static string Save(int coins, int diamonds, params string[] prefs)
	{
		// coins < 0 writes no user record, and the game starts from its own defaults.
		string dir = GameRun.Save(prefs);
		if (coins >= 0)
		{
			// 29 bytes: the text at 0, an int 1 at 14, coins at 18, diamonds at 22, as 4-byte ints
			// in machine byte order. The rest are zeros.
			byte[] r = new byte[29];
			Encoding.ASCII.GetBytes("HIGH SCORE").CopyTo(r, 0);
			BitConverter.GetBytes(1).CopyTo(r, 14);
			BitConverter.GetBytes(coins).CopyTo(r, 18);
			BitConverter.GetBytes(diamonds).CopyTo(r, 22);
			File.WriteAllBytes(Path.Combine(dir, "UserRecord.dat"), r);
		}
		return dir;
	}

	static string After(string output, string command)
	{
		// The first run of the command up to the end of the output, unlike GameRun.After, which
		// stops at the next command.
		return output.Substring(output.IndexOf("> " + command));
	}

	const string Start = "wait 5; click dailyBonusWindow/close; ";
	const string Busy = "正在处理上一次购买请求，请稍候。";

	// The hammer breaks a cube and the magic booster 3 clears a kind, each count going down; prop 2 (open from
	// stage 9) is used at once, prop 3 stays locked; the counts are there at the next start.
	[Fact]
	public void BoostersAndPropsAreUsedAndTheirCountsSaved()
	{
		string dir = Save(-1, 0, "StageLockRecord9=0");
		string output = GameRun.Play(Start + "click stage9; click PlayButton; wait 2s; click boost1; drag 4 4 up; wait 1s; click boost3; drag 2 2 up; "
			+ "wait 1s; click collapseButton; click prop2Button; show PropsPanel", dir);
		// A failed command prints a line starting "! ", so every click found its object.
		Assert.DoesNotContain("\n! ", output);
		string props = After(output, "show PropsPanel");
		Assert.Contains("prop1NumLabel  \"3\"", props);
		Assert.Contains("prop2NumLabel  \"2\"", props);
		Assert.Contains("prop3NumLabel  (hidden)", props);
		string again = GameRun.Play(Start + "click stage9; click PlayButton; show BottomBanner; show prop2NumLabel", dir);
		// Each booster starts at 3; boost1 and boost3 lost one each.
		Assert.Contains("boost1\n    num  \"2\"\n  boost2\n    num  \"3\"\n  boost3\n    num  \"2\"", again);
		Assert.Contains("prop2NumLabel  \"2\"", again);
	}

	// Prop 1 (the cat), pressed and then a cube, clears that cube (column 0 falls one cell onto it and a
	// new cube is born at the top) and takes one prop, which the next start keeps.
	[Fact]
	public void Prop1ClearsThePressedCube()
	{
		string dir = Save(-1, 0, "StageLockRecord9=0");
		string output = GameRun.Play(Start + "click stage9; click PlayButton; wait 2s; board; click collapseButton; click prop1Button; "
			+ "drag 4 0 up; wait 3s; board", dir);
		Assert.DoesNotContain("\n! ", output);
		List<string> before = Column0(GameRun.After(output, "board", 1)), after = Column0(GameRun.After(output, "board", 2));
		// Dropping the cleared cube from the old column and the newborn top cube from the new one
		// must leave equal lists. The cubes above fell one cell and those below stayed.
		before.RemoveAt(4);
		after.RemoveAt(0);
		Assert.Equal(before, after);
		Assert.Contains("prop1NumLabel  \"2\"", GameRun.Play(Start + "click stage9; click PlayButton; show prop1NumLabel", dir));
	}

	// Column 0 of a printed board, top row first.
	static List<string> Column0(string board)
	{
		List<string> column = new List<string>();
		foreach (string line in board.Split('\n'))
			if (line.Contains(" |"))
				column.Add(line.Split('|')[1].Trim().Split(' ')[0]);
		return column;
	}

	// Rules: no hammer left -> the hammer offer (500 coins, short: the coin shop); a prop used up -> its price.
	[Fact]
	public void UsedUpHammerAndPropOpenTheirOffers()
	{
		string output = GameRun.Play(Start + "click stage9; click PlayButton; wait 2s; click boost1; show buyBoosterWindowPrefab(Clone)/_descLabel; "
			+ "click buyButton; show coinShopWindow/close; click coinShopWindow/close; click collapseButton; click prop2Button; "
			+ "show purchaseBoosterWindow/priceLabel", Save(-1, 0, "StageLockRecord9=0", "BoostNumRecord1=0", "Prop2CountRecordName=0"));
		Assert.DoesNotContain("\n! ", output);
		Assert.Contains("_descLabel  \"500金币购买3个渔网\"", output);
		Assert.Contains("> show coinShopWindow/close\nclose", output);
		Assert.Contains("priceLabel  \"70\"", output);
	}

	// The unpaid store: while an order waits, the other buy, restore and remove-ad buttons only warn;
	// the unpaid answer credits nothing and ends the purchase, so the next buy goes to the store.
	[Fact]
	public void UnpaidPurchaseCreditsNothingAndBlocksOtherButtonsWhileItRuns()
	{
		string output = GameRun.Play(Start + "click buyDiamonds; click PurchaseItem2/button; click PurchaseItem3/button; "
			+ "show warningWindow/label; wait 10; show warningWindow/label; click PurchaseItem4/button; click restore; "
			+ "show warningWindow/label; wait 10; click PurchaseItem5/button; click TopBar/settings/buttons/removeAd; "
			+ "show warningWindow/label; wait 10; show diamonds");
		Assert.Contains("AppStore: order DiamondPackage6", output);
		Assert.DoesNotContain("AppStore: order DiamondPackage5", output);
		Assert.Contains("IAPConnection purchase not paid: DiamondPackage6", output);
		Assert.Contains("AppStore: order DiamondPackage3", output);
		// One warning for each look, in order: a second buy, the unpaid answer, restore and
		// remove-ad while an order waits.
		string[] warnings = { Busy, "购买未完成。", Busy, Busy };
		string rest = output;
		foreach (string w in warnings)
		{
			rest = After(rest, "show warningWindow/label");
			Assert.StartsWith("> show warningWindow/label\nlabel  \"" + w + "\"", rest);
			// Dropping "> " moves past this echo, so the next search finds the next look.
			rest = rest.Substring(2);
		}
		// 30 is the starting diamond count, so nothing was credited.
		Assert.Contains("diamonds  \"30\"", After(output, "show diamonds"));
	}

	// THE ONE TEST OF THE SUITE THAT BUILDS THE SCENE IN-PROCESS (the game's singletons are static; no other test
	// may): the store pays only on the test's own AppStore.PayNextOrder(), which must run in the game's process.
	// The paid answer credits the package. The props panel's collapse button (a move, not seen by `show`) too, and
	// The scene's ScreenRotationLock locked the screen to portrait at load.
	[Fact]
	public void PaidStoreAnswerCreditsThePackageInProcess()
	{
		// Set before the scene is built, so this run saves into a fresh folder.
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", GameRun.NewSaveDir());
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The game prints to the console; capturing it lets the same checks read its text.
		Console.SetOut(output);
		float hidden, shown;
		try
		{
			UnityEngine.Random.InitState(1);
			// Turned on first, so the check below shows the lock turned it off.
			Screen.autorotateToLandscapeLeft = true;
			Scene.Build(MapPanel.STAGE_NUM);
			// One step runs the scene's start.
			Engine.Step();
			Assert.True(Screen.autorotateToPortrait);
			Assert.False(Screen.autorotateToLandscapeLeft || Screen.autorotateToLandscapeRight || Screen.autorotateToPortraitUpsideDown);
			// The echo matches the process runs, so After works on this text too.
			Play(Start + "click buyDiamonds");
			// Called before the buy, so the next order is paid.
			AppStore.PayNextOrder();
			Play("click PurchaseItem7/button; wait 10; show diamonds; click PurchaseCloseButton; click stage1; click PlayButton; wait 1s");
			hidden = GamePropsPanel.GetInstance().transform.localPosition.y;
			Play("click collapseButton; wait 2s");
			shown = GamePropsPanel.GetInstance().transform.localPosition.y;
		}
		finally
		{
			Console.SetOut(console);
			// A copy of the roots, because destroying may change that list. The step lets the
			// destroys take effect, and the next in-process test finds an empty scene.
			foreach (GameObject root in Engine.Roots.ToArray())
				UnityEngine.Object.Destroy(root);
			Engine.Step();
		}
		string text = output.ToString();
		Assert.Contains("IAPConnection purchase paid: DiamondPackage1", text);
		Assert.Contains("diamonds  \"40\"", After(text, "show diamonds"));
		Assert.Equal(-600f, hidden, 1);
		// Opening the panel moves it 170 up, from -600 to -430.
		Assert.Equal(-430f, shown, 1);
	}

	static void Play(string commands)
	{
		foreach (string c in commands.Split("; "))
		{
			Console.WriteLine("> " + c);
			// Each command is split into words, as the game's own input loop would give them.
			Program.Run(c.Split(' '));
		}
	}

	// Diamonds buy coins at the listed price; short of diamonds, the coin shop gives way to the diamond shop.
	[Fact]
	public void CoinsBoughtWithDiamondsAndTheDiamondShopWhenShort()
	{
		string output = GameRun.Play(Start + "click buyCoins; click coinShopWindow/PurchaseItem6/button; show TopBar; "
			+ "click buyCoins; click coinShopWindow/PurchaseItem1/button; show MessageWindow");
		string bar = After(output, "show TopBar");
		// 30 diamonds at the start minus the package's 10 leaves 20.
		Assert.Contains("coins  \"800\"", bar);
		Assert.Contains("diamonds  \"20\"", bar);
		string windows = After(output, "show MessageWindow");
		// The second buy costs more than is left, so the diamond shop takes the coin shop's place.
		Assert.Contains("diamondShopWindow", windows);
		Assert.DoesNotContain("coinShopWindow", windows);
	}

	// The lives label opens the life window (lives and countdown): a refill for 10 diamonds, then 5 more
	// lives (refilled) for 50.
	[Fact]
	public void LivesRefilledAndExpandedForDiamonds()
	{
		string output = GameRun.Play(Start + "click TopBar/lives; show lifeWindow; click refillDiamonds; show TopBar/lives; "
			+ "click TopBar/lives; click moreLives; show TopBar", Save(200, 100, "CurrentLivesRecord=2"));
		string window = After(output, "show lifeWindow");
		Assert.Contains("lives  \"2\"", window);
		// The countdown starts at 30:00; a few seconds may pass before it is read.
		Assert.Matches("lifeTime  \"(29:5\\d|30:00)\"", window);
		Assert.Contains("lives  \"5\"", After(output, "show TopBar/lives"));
		// The "\n" keeps "show TopBar/lives" from matching.
		string bar = After(output, "show TopBar\n");
		Assert.Contains("lives  \"10\"", bar);
		// 100 - 10 for the refill - 50 for the extra lives = 40.
		Assert.Contains("diamonds  \"40\"", bar);
	}

	// Rules: short of diamonds, the refill opens the diamond shop; for 1000 coins it refills; when full it says so.
	[Fact]
	public void LifeRefillOpensTheShopWhenShortAndCostsCoins()
	{
		string output = GameRun.Play(Start + "click TopBar/lives; click refillDiamonds; show MessageWindow; click diamondShopWindow/close; "
			+ "click TopBar/lives; click refillCoins; show warningWindow/label; click TopBar/lives; click refillCoins; "
			+ "show warningWindow/label; show TopBar", Save(2000, 5, "CurrentLivesRecord=2"));
		Assert.StartsWith("> show MessageWindow\nMessageWindow\n  diamondShopWindow", After(output, "show MessageWindow"));
		Assert.Contains("label  \"生命已经充满，祝游戏愉快！\"", output);
		Assert.Contains("label  \"你的生命值已经是满的了！\"", output);
		string bar = After(output, "show TopBar");
		Assert.Contains("coins  \"1000\"", bar);
		Assert.Contains("lives  \"5\"", bar);
	}

	// Playing stage 10 starts the limited offer; at the next start the map shows its 8-hour countdown and its
	// buy button goes to the store.
	[Fact]
	public void LimitedOfferStartsAtStageTenAndGoesToTheStore()
	{
		string dir = Save(-1, 0, "StageLockRecord10=0");
		// The first run only starts the stage; the offer starts then and is saved.
		GameRun.Play(Start + "click stage10; click PlayButton", dir);
		string output = GameRun.Play(Start + "show offer; click offer; wait 10", dir);
		// Eight hours less the few seconds between the two runs.
		Assert.Matches("timeLabel  \"07:59:5\\d\"", output);
		Assert.Contains("AppStore: order LimitPackage", output);
		Assert.Contains("IAPConnection purchase not paid: LimitPackage", output);
	}
}
