using System;
using System.IO;
using Xunit;

// The daily bonus, settings, music and sound, user data, the other windows, ads and analytics, through the start.
public class MetaTests
{
	const string Start = "wait 5; click dailyBonusWindow/close; ";

	// Stage 72 (diamond mode: the code wins only gather and boss stages) played until it is lost, then Replay and Play.
	static readonly Lazy<string> Lost = new Lazy<string>(delegate
	{
		// Shared by three tests, so the long losing game is played once. The save opens stage 72.
		return GameRun.PlayUntil(GameRun.Save("StageLockRecord72=0", "HighestStageRecord=3"), Start + "click stage72; click PlayButton; wait 3s", "GA.FailLevel",
			"wait 5s; show MessageWindow; click replayButton; wait 5; show LeaderPanel; click PlayButton; wait 5");
	});

	// Rules: yesterday's claim of day 3 makes day 4 claimable (a booster); an older claim resets the streak to day 1.
	[Fact]
	public void DailyBonusStreakGoesOnFromYesterdayAndResetsAfterAGap()
	{
		string claimed = "BonusItemStatusRecordPrefix1=1;BonusItemStatusRecordPrefix2=1;BonusItemStatusRecordPrefix3=1;";
		string output = GameRun.Play("wait 5; show item3; show item4; click item4; wait 5; show bonusFlashWindow; show item4",
			GameRun.Save((claimed + "BonusItemCheckTimePrefix3=" + DateTime.Now.AddDays(-1)).Split(';')));
		Assert.EndsWith("hand  (hidden)\n  claimed", GameRun.After(output, "show item3"));
		Assert.EndsWith("buttonBg\n  icon\n  hand\n  claimed  (hidden)", GameRun.After(output, "show item4"));
		Assert.Contains("icon  [propsBoost1]\n  label  \"+1\"", output);
		// EndsWith, because the second look at item 4 is the last output.
		Assert.EndsWith("hand  (hidden)\n  claimed\n", output);
		string reset = GameRun.Play("wait 5; show item1; show item3",
			GameRun.Save((claimed + "BonusItemCheckTimePrefix3=" + DateTime.Now.AddDays(-3)).Split(';')));
		// After a three-day gap, day 1 shows its hand again and the claim of day 3 is hidden.
		Assert.EndsWith("hand\n  claimed  (hidden)", GameRun.After(reset, "show item1"));
		Assert.EndsWith("hand  (hidden)\n  claimed  (hidden)\n", reset);
	}

	// The settings menu slides its buttons out over a dark blank, which hides them again; the saved record
	// (sound effects off) is read back, so the clicks play no sound while the music plays.
	[Fact]
	public void SettingsMenuSlidesOutAndTheSavedSettingsSilenceTheClicks()
	{
		string save = GameRun.NewSaveDir();
		// A settings record written before the first start, so the game reads it instead of the
		// defaults.
		File.WriteAllBytes(Path.Combine(save, "SettingRecord.dat"), new byte[] { 1, 1, 0 });
		string output = GameRun.Play(Start + "where facebook; click settings; wait 1s; where facebook; show MainView/blackBg; "
			+ "click blackBg; wait 1s; where facebook; show MainView/blackBg; show Camera", save);
		Assert.DoesNotContain("Setting data parse record failed", output);
		// The button's rest position is x 200; opening the menu brings it to 0.
		Assert.Contains("facebook at 200, 0\n> click settings", output);
		Assert.Contains("facebook at 0, 0\n> show MainView/blackBg\nblackBg\n", output);
		// The blank was clicked away, so it is inactive again and the button is back at 200.
		Assert.Contains("facebook at 200, 0\n> show MainView/blackBg\n! no active object", output);
		// No seButton source after three clicks: the saved record keeps the effects silent.
		Assert.EndsWith("Camera  <bgmClipmainmenu 0.6>\n", output);
	}

	// The settings menu's music button turns the playing music off at once and saves it; a restart keeps it off.
	[Fact]
	public void MusicButtonTurnsTheMusicOffAndARestartKeepsIt()
	{
		string save = GameRun.NewSaveDir();
		// The click's own sound still plays; the music volume is already 0.
		Assert.EndsWith("Camera  <bgmClipmainmenu 0>  <seButton 0.6>\n", GameRun.Play(Start + "click settings; click music; show Camera", save));
		// The same folder, so this start reads the saved music setting.
		Assert.EndsWith("Camera  <bgmClipmainmenu 0>\n", GameRun.Play("wait 5; show Camera", save));
	}

	// A button click and a match play their sound effects on the camera's audio sources.
	[Fact]
	public void ClicksAndMatchesPlayTheirSoundEffects()
	{
		string output = GameRun.Play(Start + "show Camera; click stage1; click PlayButton; wait 2s; drag 3 4 down; wait 2s; show Camera");
		// The earlier close click has already played seButton before the first look.
		Assert.Contains("Camera  <bgmClipmainmenu 0.6>  <seButton 0.6>\n> click stage1", output);
		Assert.EndsWith("<seClipDestroy 0.6>\n", output);
	}

	// Coins change (the day's bonus, a won stage's stars) and are sent to the game server with the high
	// score (the won stage's); after a restart on the same save folder the coins, the stars and the high score (sent
	// with the diamonds spent on coins) are as they were left.
	[Fact]
	public void RestartKeepsCoinsStarsAndHighScore()
	{
		string save = GameRun.NewSaveDir();
		string first = GameRun.PlayUntil(save, "wait 5; click dailyBonusWindow/item1; wait 5; click dailyBonusWindow/close; click stage1; click PlayButton; "
			+ "wait 3s; click trainingBanner", "highestStage=1", "wait 10s; show StagePassPanel");
		Assert.Contains("GameServer: user data coins=250 diamonds=30 stage=1 highScore=0 highestStage=0", first);
		// The last coins sent, after the won stage's stars; 6 is the length of "coins=".
		string coins = first.Substring(first.LastIndexOf("coins=") + 6).Split(' ')[0];
		string score = GameRun.After(first, "show StagePassPanel").Split("_stageScoreLabel  \"")[1].Split('"')[0];
		Assert.Contains("highScore=" + score + " highestStage=1", first);
		// Buying coins with diamonds makes the game send the user data again, with the saved high
		// score.
		string again = GameRun.Play("wait 5; show TopBar/coins; show stage1; show stage2; click buyCoins; "
			+ "click PurchaseItem5/button", save);
		Assert.Contains("highScore=" + score + " highestStage=1", again);
		Assert.Contains("User data parse record succeed.", again);
		Assert.Contains("coins  \"" + coins + "\"", again);
		Assert.Contains("star1  [StageVectorStageStarOn]", GameRun.After(again, "show stage1"));
		Assert.Contains("stageBg  [StageVectorStageOn]", GameRun.After(again, "show stage2"));
	}

	// The ad configuration request fails, so the code falls back to QQ ads; no banner (the 640x960 screen has no
	// room for it); after a loss the fail window and the interstitial, which asks the SDK to cache an ad.
	[Fact]
	public void AdsFallBackToQQAndTheInterstitialFollowsALoss()
	{
		string output = Lost.Value;
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("AdsServerConfig  error", output);
		Assert.Contains("_adsType =================3=======", output);
		Assert.DoesNotContain("Banner()", output);
		// Only the text after the interstitial starts is checked, so these lines must follow the
		// loss.
		string loss = output.Substring(output.IndexOf("ShowInterstitialAD  enter"));
		Assert.Contains("currentActivity.EnableSplashAd()", loss);
		Assert.Contains("start cache all ADS\nAndroidJava com.unity3d.player.UnityPlayer.currentActivity.loadQQInterstitial()", loss);
		Assert.Contains("stageFailedWindowPrefab(Clone)", GameRun.After(output, "show MessageWindow"));
	}

	// Replay in the fail window sends the fail-level event (as the loss itself does).
	[Fact]
	public void ReplaySendsTheFailLevelEvent()
	{
		Assert.Contains("Umeng GA.FailLevel Level 72", GameRun.After(Lost.Value, "click replayButton"));
	}

	// After Replay the stage popup is the game over panel: leaderboard and cross-promotion rows, and play again.
	[Fact]
	public void GameOverPanelShowsItsRowsAndPlaysAgain()
	{
		string panel = GameRun.After(Lost.Value, "show LeaderPanel");
		Assert.Contains("Name-Label  \"LOADING... LEADBOARD...\"", panel);
		Assert.Contains("Name-Label  \"Hex Maze\"\n      Price-Label  \"[FREE]\"\n      App-Icon  [hex maze]", panel);
		Assert.Contains("Name-Label  \"JewelsQuest!\"", panel);
		Assert.Contains("GameView  StartStage  72", GameRun.After(Lost.Value, "click PlayButton"));
	}

	// The spin wheel, the store's back, the message blank and the prop offer's close.
	[Fact]
	public void OtherWindowsOpenAndCloseFromTheirButtons()
	{
		// Prop 2's count is 0, so its button opens the purchase offer.
		string output = GameRun.Play(Start + "click spin; show miikWindow; click miikWindow/close; click buyDiamonds; click diamondShopWindow/back; click buyCoins; "
			+ "click PurchaseItem6/button; click warningWindow/blank; wait 3s; show MessageWindow; click stage9; click PlayButton; wait 2s; "
			+ "click collapseButton; click prop2Button; show purchaseBoosterWindow/priceLabel; click purchaseBoosterWindow/close; "
			+ "show MessageWindow", GameRun.Save("StageLockRecord9=0", "Prop2CountRecordName=0"));
		Assert.Contains("> show miikWindow\nmiikWindow\n  close\n", output);
		Assert.Contains("> click diamondShopWindow/back\nUIManager  ShowView  1\n", output);
		Assert.Contains("MessageWindowBlankClick  enter", output);
		// Equal, not Contains: the blank click closed the warning, so the window holds nothing.
		Assert.Equal("> show MessageWindow\nMessageWindow", GameRun.After(output, "show MessageWindow"));
		Assert.Contains("priceLabel  \"70\"", output);
		Assert.EndsWith("> show MessageWindow\nMessageWindow\n", output);
	}
}
