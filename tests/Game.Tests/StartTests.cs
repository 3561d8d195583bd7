using System;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
	// The scene starts on the map with its music; stage 1 is open, the others locked, with their saved stars.
	[Fact]
	public void MapShowsStagesWithTheirSavedStarsAndMusicPlays()
	{
		// Stage 1 gets 2 saved stars, and stage 2 is opened with 3.
		string save = GameRun.Save("StarLockRecord1=2", "StageLockRecord2=0", "StarLockRecord2=3");
		string output = GameRun.Play("show stage1; show stage2; show stage3; show Camera", save);
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("UIManager  ShowView  1", output);
		// The stars are listed in order, so two on and the third off means exactly 2 stars.
		Assert.Contains("stageBg  [StageVectorStageOn]\n  star1  [StageVectorStageStarOn]\n  star2  [StageVectorStageStarOn]\n"
			+ "  star3  [StageVectorStageStarOff]", GameRun.After(output, "show stage1"));
		Assert.Contains("star3  [StageVectorStageStarOn]", GameRun.After(output, "show stage2"));
		// A locked stage hides its number and uses the off background.
		Assert.Contains("stageLabel  (hidden)\n  stageBg  [StageVectorStageOff]", GameRun.After(output, "show stage3"));
		// The map music clip with its volume.
		Assert.Contains("Camera  <bgmClipmainmenu 0.6>", output);
	}

	// The map follows the drag while pressed, then slides to the nearest of its five 640 px pages; stage 80 is on the last.
	[Fact]
	public void MapDragSnapsToTheNearestPage()
	{
		// Pages sit at 0, -640, -1280, -1920 and -2560. A -400 drag passes half a page (320) and
		// snaps to -640. The -3000 drag goes beyond the last page and stops at -2560. The +5000
		// drag stops at the first page, 0.
		string output = GameRun.Play("drag StageVector -400 0; wait 3s; where Map; drag stage5 -3000 0; wait 3s; where Map; where stage80; "
			+ "drag StageVector 5000 0; wait 4s; where Map");
		Assert.Contains("Map at -640, 0\n> drag stage5", output);
		Assert.Contains("Map at -2560, 0\n> where stage80\nstage80 at 2770, -240\n", output);
		Assert.EndsWith("Map at 0, 0\n", output);
	}

	// A click on stage 1 shows its description and targets, then the game view builds the board and the banner.
	[Fact]
	public void StageOneShowsItsTargetsThenItsBoard()
	{
		// Without the Map prefix the script closes the daily bonus window at once, with no wait
		// before it.
		string output = GameRun.Play("click dailyBonusWindow/close; click stage1; show StageView; click PlayButton; wait 2s; show TopBanner; board");
		Assert.Contains("GameView  StartStage  1", output);
		string panel = GameRun.After(output, "show StageView");
		Assert.Contains("StageTargetBannerText  \"Gather required fruits\\nYou can draw 25 lines\"", panel);
		// Both target slots use the names gather1 and gatherLabel1; only the cube sprite tells
		// them apart.
		Assert.Contains("gather1  [Cube1Gather]\n          gatherLabel1  \"6\"", panel);
		Assert.Contains("gather1  [Cube2Gather]\n          gatherLabel1  \"6\"", panel);
		string banner = GameRun.After(output, "show TopBanner");
		Assert.Contains("_gatherFruit2\n    gather1  [Cube2Gather]", banner);
		Assert.Contains("targetMovesObj  \"25\"", banner);
		// Row 8 of stage 1's preset layout. No row 9 means the board has 9 rows, 0 to 8.
		Assert.Contains(" 8 |   2   4   2   4   4   1   4   4   2", output);
		Assert.DoesNotContain(" 9 |", output);
	}

	// The boss stage shows its own target, the boss.
	[Fact]
	public void BossStageShowsTheBossAsItsTarget()
	{
		string boss = GameRun.Play("click stage13; show StageTarget; click PlayButton; wait 2s; show TopBanner", GameRun.Save("StageLockRecord13=0"));
		Assert.Contains("StageTarget\n  bossObj\n", boss);
		Assert.Contains("bossLifeLabel  \"24/24\"", boss);
	}

	// A pre-game booster bought in the stage description over the map applies when its Play starts the stage (+5 moves).
	[Fact]
	public void PreGameBoosterAddsMovesAtTheStart()
	{
		string output = GameRun.Play("click dailyBonusWindow/close; click stage3; click booster1; show _priceLabel; click buyButton; "
			+ "click PlayButton; wait 2s; show targetMovesObj", GameRun.Save("StageLockRecord3=0"));
		Assert.Contains("_priceLabel  \"8\"", output);
		Assert.Contains("SetBoostEnable  enter  bIndex=1", output);
		Assert.Contains("GameView  StartStage  3", GameRun.After(output, "click PlayButton"));
		// Buying the booster must not start the stage a second time.
		Assert.Equal(1, GameRun.Count(output, "GameView  StartStage"));
		// Stage 3's 30 moves + 5 = 35.
		Assert.Contains("targetMovesObj  \"35\"", output);
	}

	// Stage 2 (12 rows) slides its 9-row window to the top rows; cubes below the window can't be swapped.
	[Fact]
	public void TallStageScrollsItsWindowToTheTopRows()
	{
		string output = GameRun.Play("click dailyBonusWindow/close; click stage2; click PlayButton; where _gamePanel; wait 5s; where _gamePanel; "
			+ "show MessageWindow; drag 2 3 down; wait 1s; show targetMovesObj; drag 9 3 up; wait 2s; show targetMovesObj",
			GameRun.Save("StageLockRecord2=0"));
		Assert.Contains("_gamePanel at 0, 0", output);
		// The panel moves 240 px to bring the top 3 of the 12 rows into the 9-row window.
		Assert.Contains("_gamePanel at 0, -240", output);
		Assert.Contains("stageTargetBannerPrefab(Clone)  \"Gather required fruits\\nYou can draw 25 lines\"", output);
		// Row 2 lies below the window once it has scrolled, so dragging it takes no move; row 9 is
		// inside the window and takes one.
		Assert.Contains("targetMovesObj  \"25\"\n> drag 9 3 up", output);
		Assert.EndsWith("targetMovesObj  \"24\"\n", output);
	}

	// Stage 1 plays its preset layout with its two training steps; once trained, a random board and no banner.
	// Stage 14 too: a touch on the banner goes on to the next step.
	[Fact]
	public void TutorialStageUsesItsLayoutAndStepsUntilTrained()
	{
		// A new save folder means stage 1 has not been trained yet.
		string save = GameRun.NewSaveDir();
		string output = GameRun.Play("click dailyBonusWindow/close; click stage1; click PlayButton; wait 2s; show trainingBanner; drag 3 4 down; wait 2s; "
			+ "show trainingBanner; click trainingBanner; wait 1s; show MessageWindow", save);
		Assert.Contains("\"把一个水果拖到旁边，连成3个相同的就能消除！\"", GameRun.After(output, "show trainingBanner"));
		Assert.Contains("\"消除顶部显示的水果，收集够数量就能过关！\"", output);
		Assert.EndsWith("> show MessageWindow\nMessageWindow\n", output);
		// Same folder, now trained: a random board, and no banner is left in MessageWindow.
		string again = GameRun.Play("click dailyBonusWindow/close; click stage1; click PlayButton; wait 2s; board; show MessageWindow", save);
		Assert.DoesNotContain(" 8 |   2   4   2   4   4   1   4   4   2", again);
		Assert.EndsWith("> show MessageWindow\nMessageWindow\n", again);
		string stage14 = GameRun.Play("click dailyBonusWindow/close; click stage14; click PlayButton; wait 2s; board; show trainingBanner; click trainingBanner; "
			+ "wait 1s; show trainingBanner", GameRun.Save("StageLockRecord14=0"));
		Assert.Contains(" 4 |   2   2   1   1   3   1   1   2   3", stage14);
		Assert.Contains("\"连成5个会放出大能量鱼，能消除一大片水果！\"", GameRun.After(stage14, "show trainingBanner"));
		// The second banner text, read from the second "show trainingBanner" after the click.
		Assert.Contains("\"从这一关起，每种水果要收集8个！\"", GameRun.After(stage14, "show trainingBanner", 2));
	}

	// The back key closes an open window first, asks to quit on the map, hides the stage popup (the map stays),
	// pauses the game.
	[Fact]
	public void BackKeyClosesWindowsAsksToQuitAndPauses()
	{
		// The daily bonus window opens at each start, so the first back closes it. The second
		// back, on the map, asks to quit.
		string output = GameRun.Play("back; show dailyBonusWindow; back; show dialogWindow; back; click stage1; back; show StageView; "
			+ "show stage1; click stage1; click PlayButton; wait 2s; back; show pauseWindow");
		Assert.Contains("> show dailyBonusWindow\n! no active object", output);
		Assert.Contains("MessageWindow  ShowMessage  Quit game? type=8", output);
		Assert.Contains("dialogWindow\n  label  \"确认要退出游戏吗？\"", output);
		Assert.Contains("> show StageView\n! no active object", output);
		Assert.Contains("> show stage1\nstage1\n", output);
		Assert.EndsWith("> show pauseWindow\npauseWindow\n", output);
	}

	// Coins, diamonds, the stage, the lives and their countdown on the map; the combo in the game view.
	[Fact]
	public void LabelsShowUserDataLivesAndCombo()
	{
		string output = GameRun.Play("show TopBar; click stage1; click PlayButton; wait 2s; show combo; drag 3 4 down; wait 2s; show combo");
		// A fresh save's values.
		Assert.Contains("coins  \"200\"\n  diamonds  \"30\"\n  currentStage  \"1\"\n  lives  \"5\"\n  lifeTime  \"已满\"", output);
		// No match has been made yet, so the combo is 0.
		Assert.Contains("combo  \"连击 x0\"\n> drag", output);
		Assert.EndsWith("combo  \"连击 x1\"\n", output);
		// Three lives, with the last game ten minutes before the run.
		string save = GameRun.Save("StageLockRecord3=0", "CurrentLivesRecord=3",
			"LastGameTimeRecord=" + DateTime.Now.AddMinutes(-10).ToString("s"));
		string lives = GameRun.Play("show TopBar; click stage3", save);
		Assert.Contains("lives  \"3\"", lives);
		// Ten minutes after the last game, the countdown must read between 19:00 and 20:00.
		Assert.Matches(new Regex("lifeTime  \"(19:[0-5]\\d|20:00)\""), lives);
		// The current stage comes from the save alone; this run makes no click.
		Assert.Contains("currentStage  \"3\"", GameRun.Play("show TopBar", save));
	}
}
