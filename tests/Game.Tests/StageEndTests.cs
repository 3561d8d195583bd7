using Xunit;

// Gather, boss, win (bonus round, pass panel), lose (fail window, Replay, Home, Play on).
// The swaps were found for seed 1; each waits for the board to come to rest.
public class StageEndTests
{
	// The map, with the daily bonus window closed (it opens at each start until a day is claimed).
	const string Map = "wait 5; click dailyBonusWindow/close; ";
	const string Stage1 = Map + "click stage1; click PlayButton; wait 2s; ";
	// Stage 1 (gather 6 of fruit 1 and 6 of fruit 2 in 25 moves) is won with 21 moves left.
	static readonly string WinStage1 = Stage1 + Swaps("5 2 right", "8 0 right", "1 6 up", "7 5 up", "0 4 up");
	// Stage 73 (mushroom mode: never won, CheckVictory wins only gather and boss stages) runs out of its 30 moves;
	// the fail window shows after the loss's animation.
	static readonly string LoseStage5 = "click stage73; click PlayButton; wait 5s; " + Swaps("3 5 up", "4 8 up", "3 0 right", "0 6 up", "1 2 up",
		"3 3 right", "2 2 up", "4 0 right", "wait 2s", "6 0 up", "3 6 up", "3 2 up", "4 3 up", "1 6 right", "wait 2s", "3 7 up",
		"2 5 right", "1 8 up", "2 0 right", "2 5 up", "2 6 up", "0 0 right", "wait 2s", "0 3 right", "wait 2s", "0 1 up", "1 5 up",
		"5 3 up", "wait 4s", "5 6 right", "5 1 right", "wait 2s", "4 3 up", "wait 6s", "2 5 right", "wait 4s", "5 0 up", "5 0 up")
		+ "wait 6s; ";

	/// <summary>
	/// Joins the swaps into one script; the result is only correct once the board has settled after
	/// each swap.
	/// </summary>
	static string Swaps(params string[] swaps)
	{
		string input = "";
		foreach (string s in swaps)
		{
			// A "wait" entry passes through as it stands. Any other entry becomes a drag plus 3 s
			// of settling, so ("5 2 right", "wait 2s") gives "drag 5 2 right; wait 3s; wait 2s; ".
			input += s.StartsWith("wait") ? s + "; " : "drag " + s + "; wait 3s; ";
		}
		return input;
	}

	// The tutorial swap clears fruit 1 (its chain too): the cubes fly to the banner's first slot, whose count
	// goes down by their output to none left, and a move is taken.
	[Fact]
	public void ClearedTargetsFlyToTheBannerAndItsCountGoesDown()
	{
		// The clone is read mid-flight and the slot again 3 s later, after the cubes have landed.
		string output = GameRun.Play(Stage1 + "show _gatherFruit1; drag 3 4 down; wait 20; show GatherBulletPrefab(Clone); wait 3s; "
			+ "show TopBanner/_gatherFruit1; show TopBanner");
		// This is read before the drag, so it is still the stage's full count.
		Assert.Contains("gatherLabel1  \"6\"", GameRun.After(output, "show _gatherFruit1"));
		Assert.Contains("s  [Cube1Gather]", GameRun.After(output, "show GatherBulletPrefab(Clone)"));
		Assert.Contains("gatherLabel1  (hidden)", GameRun.After(output, "show TopBanner/_gatherFruit1"));
		string banner = GameRun.After(output, "show TopBanner");
		// The second slot's label is also named gatherLabel1, so this "6" is fruit 2's count, not
		// fruit 1's.
		Assert.Contains("gatherLabel1  \"6\"", banner);
		// The one swap so far: 25 - 1 = 24.
		Assert.Contains("targetMovesObj  \"24\"", banner);
	}

	// All targets gathered -> the remaining moves become splash bullets (the combo stays at the 4 matching
	// swaps) -> the pass panel: three stars, the score saved as the best, 50 + 100 + 200 coins for the new stars,
	// then the next button; it opens stage 2.
	[Fact]
	public void WonStageEndsInBonusRoundThenPassPanelSavesStarsScoreAndPaysCoins()
	{
		string output = GameRun.Play(WinStage1 + "show targetMovesObj; wait 8s; show TopBanner; show combo; wait 8s; show StagePassPanel; "
			+ "wait 3s; show MainView/StagePassPanel; show coins; show stage2; click _nextStageButton; show StageView");
		// This is read right after the win, before the remaining moves are spent in the bonus
		// round.
		Assert.Contains("\"21\"", GameRun.After(output, "show targetMovesObj"));
		Assert.Contains("targetMovesObj  \"0\"", GameRun.After(output, "show TopBanner"));
		Assert.Contains("combo  \"连击 x4\"", GameRun.After(output, "show combo"));
		string panel = GameRun.After(output, "show StagePassPanel");
		Assert.Equal(3, GameRun.Count(panel, "[BigStar]"));
		Assert.Contains("_stageScoreLabel  \"2158\"", panel);
		Assert.Contains("_highScoreLabel  \"2158\"", panel);
		Assert.Contains("coinsRBullet", panel);
		// The two leading spaces and the line end match only a visible button, not one with a
		// suffix such as "(hidden)". The button stays off while the coins fly.
		Assert.DoesNotContain("  _nextStageButton\n", panel);
		string paid = GameRun.After(output, "show MainView/StagePassPanel");
		// 50 + 100 + 200 = 350, one amount for each new star.
		Assert.Contains("_rewardLabel  \"350\"", paid);
		Assert.Contains("  _nextStageButton\n", paid);
		// 200 starting coins + 350 = 550.
		Assert.Contains("coins  \"550\"", GameRun.After(output, "show coins"));
		Assert.Contains("[StageVectorStageOn]", GameRun.After(output, "show stage2"));
		Assert.Contains("StageData  stage 2", GameRun.After(output, "click _nextStageButton"));
		Assert.Contains("Gather required fruits", GameRun.After(output, "show StageView"));
	}

	// On a fresh save, stage 1 and then stage 2 (its layout played as a gather stage) are won by play, and
	// stage 3 opens on the map.
	[Fact]
	public void StagesOneAndTwoAreWonByPlayAndStageThreeOpens()
	{
		string dir = GameRun.NewSaveDir();
		// Each run on the shared folder must leave the stage recorded in the save before the next
		// stage is tried.
		Assert.Contains("highestStage=1", GameRun.PlayUntil(dir, Map + "click stage1; click PlayButton; wait 2s", "highestStage=1", ""));
		Assert.Contains("highestStage=2", GameRun.PlayUntil(dir, Map + "click stage2; click PlayButton; wait 2s", "highestStage=2", ""));
		Assert.Contains("stageBg  [StageVectorStageOn]", GameRun.Play("show stage3", dir));
	}

	// After a restart on the same save folder: the map shows the saved stars; a lower score keeps the saved best,
	// and stars already earned pay nothing, so the next button shows at once.
	[Fact]
	public void SavedStarsAndBestScoreAreReadBackAfterARestart()
	{
		string dir = GameRun.NewSaveDir();
		// The first run sets the best score to 2158 and earns all three stars.
		GameRun.Play(WinStage1 + "wait 20s", dir);
		string output = GameRun.Play(Map + "show stage1; click stage1; click PlayButton; wait 2s; " + Swaps("6 6 right", "6 4 up")
			+ "wait 20s; show StagePassPanel; show coins", dir);
		Assert.Equal(3, GameRun.Count(GameRun.After(output, "show stage1"), "[StageVectorStageStarOn]"));
		string panel = GameRun.After(output, "show StagePassPanel");
		// A lower score than the saved 2158 must not replace the best.
		Assert.Contains("_stageScoreLabel  \"1483\"", panel);
		Assert.Contains("_highScoreLabel  \"2158\"", panel);
		// All three stars were already paid for, so nothing is added and the coins stay at 550.
		Assert.Contains("_rewardLabel  \"0\"", panel);
		Assert.Contains("  _nextStageButton\n", panel);
		Assert.Contains("coins  \"550\"", GameRun.After(output, "show coins"));
		Assert.Equal(2, GameRun.Count(output, "UIManager  ShowView  1"));
	}

	// Matched fruits 1-3 hit the boss; below 60% of its life it attacks; at 0 the stage is won with one star
	// and no coins (boss stages pay none), and the next button shows at once.
	[Fact]
	public void BossIsHitUntilItsLifeIsGoneAndTheStageIsWon()
	{
		// StageLockRecord13=0 in the save opens stage 13 without winning the stages before it.
		string output = GameRun.Play(Map + "click stage13; click PlayButton; wait 6s; show Boss; "
			+ Swaps("1 3 up", "5 5 right", "5 5 right", "3 2 up", "6 1 right", "3 2 up", "8 6 right") + "show TopBanner/Boss; "
			+ "wait 12s; show StagePassPanel", GameRun.Save("StageLockRecord13=0"));
		Assert.Contains("bossLifeLabel  \"24/24\"", GameRun.After(output, "show Boss"));
		// 60% of 24 is 14.4, so the attack starts once the life is at 14 or less.
		Assert.Contains("InvokeBossAttack  enter", output);
		Assert.Contains("bossLifeLabel  \"0/24\"", GameRun.After(output, "show TopBanner/Boss"));
		string panel = GameRun.After(output, "show StagePassPanel");
		Assert.Equal(1, GameRun.Count(panel, "[BigStar]"));
		Assert.Contains("_rewardLabel  \"0\"", panel);
		Assert.Contains("  _nextStageButton\n", panel);
	}

	// Out of moves -> the fail window. Play on takes 10 diamonds for 6 more moves; when they run out again,
	// Home leaves the stage for the map.
	[Fact]
	public void OutOfMovesShowsTheFailWindowWherePlayOnGivesSixMovesAndHomeLeaves()
	{
		// StageLockRecord73=0 opens stage 73 directly.
		string output = GameRun.Play(Map + LoseStage5 + "show stageFailedWindowPrefab(Clone); "
			+ "click playOnButton; show targetMovesObj; show MessageWindow/stageFailedWindowPrefab(Clone); wait 1s; "
			+ Swaps("4 4 up", "wait 6s", "1 6 right", "1 7 up", "1 4 right", "0 5 up", "2 5 right")
			+ "wait 6s; show MessageWindow; click homeButton; show diamonds", GameRun.Save("StageLockRecord73=0"));
		string window = GameRun.After(output, "show stageFailedWindowPrefab(Clone)");
		Assert.Contains("homeButton", window);
		Assert.Contains("replayButton", window);
		Assert.Contains("playOnButton", window);
		Assert.Contains("targetMovesObj  \"6\"", GameRun.After(output, "show targetMovesObj"));
		// Play on closes the fail window.
		Assert.Contains("! no active object", GameRun.After(output, "show MessageWindow/stageFailedWindowPrefab(Clone)"));
		// The window is back after the six extra moves are spent.
		Assert.Contains("playOnButton", GameRun.After(output, "show MessageWindow"));
		Assert.Contains("UIManager  ShowView  1", GameRun.After(output, "click homeButton"));
		// 30 starting diamonds - 10 for Play on = 20.
		Assert.Contains("diamonds  \"20\"", GameRun.After(output, "show diamonds"));
		// Logged once for each time the moves run out.
		Assert.Equal(2, GameRun.Count(output, "Umeng GA.FailLevel Level 73"));
	}

	// Play on short of diamonds (25 of the 30 spent on coins) opens the diamond shop over the fail window;
	// Replay leaves the stage for the map with the stage's description up again.
	[Fact]
	public void PlayOnShortOfDiamondsOpensTheShopAndReplayShowsTheStageAgain()
	{
		// PurchaseItem5 spends 25 of the 30 diamonds, leaving 5, short of the 10 that Play on
		// costs.
		string output = GameRun.Play(Map + "click buyCoins; click PurchaseItem5/button; " + LoseStage5
			+ "click playOnButton; show diamondShopWindow; show stageFailedWindowPrefab(Clone); click diamondShopWindow/close; "
			+ "click replayButton; show StageView; show MessageWindow/stageFailedWindowPrefab(Clone)", GameRun.Save("StageLockRecord73=0"));
		Assert.Contains("PurchaseItem7", GameRun.After(output, "show diamondShopWindow"));
		// The shop opens over the fail window without closing it.
		Assert.Contains("playOnButton", GameRun.After(output, "show stageFailedWindowPrefab(Clone)"));
		Assert.Contains("UIManager  ShowView  1", GameRun.After(output, "click replayButton"));
		Assert.Contains("Clear all mushrooms", GameRun.After(output, "show StageView"));
		Assert.Contains("! no active object", GameRun.After(output, "show MessageWindow/stageFailedWindowPrefab(Clone)"));
	}

}
