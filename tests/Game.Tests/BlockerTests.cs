using System.IO;
using Xunit;

// The blockers and layers of the stage data, and the stage modes' targets, played from the start.
// Each run opens the stage on its save folder (StageLockRecordN = 0), closes the daily bonus and starts the stage.
public class BlockerTests
{
	static string PlayStage(int stage, string input)
	{
		return GameRun.Play("wait 5; click dailyBonusWindow/close; click stage" + stage + "; click PlayButton; " + input, GameRun.Save("StageLockRecord" + stage + "=0"));
	}

	static string Row(string board, int row)
	{
		string label = (row < 10 ? " " : "") + row + " |";
		int at = board.IndexOf("\n" + label);
		return board.Substring(at + 1, board.IndexOf('\n', at + 1) - at - 1);
	}

	// Each mode's target (stages 70 to 80) comes from the stage data into the stage banner, and the mode's pieces are on the board.
	[Theory]
	[InlineData(70, "Reach 3000 score.\\nYou can draw 25 lines", new int[] { 773, 774, 775, 776 })]
	[InlineData(71, "Clear all the mud\\nYou can draw 30 lines", new int[] { 714, 715 })]
	[InlineData(72, "Collet 3 MagicBeans\\nYou can draw 30 lines", new int[] { 64 })]
	[InlineData(73, "Clear all mushrooms\\nYou can draw 30 lines", new int[] { 8, 9, 87 })]
	[InlineData(74, "Rescue trapped fruits\\nYou can draw 25 lines", new int[] { })]
	[InlineData(75, "Clear all monsters\\nYou can draw 30 lines", new int[] { 24, 25, 26, 27 })]
	[InlineData(76, "Rescue muddy fruits\\nYou can draw 30 lines", new int[] { 96, 97 })]
	[InlineData(77, "Fullfill colored fruits!\\nYou can draw 30 lines", new int[] { 111, 136, 61 })]
	[InlineData(78, "Collect birds\\nYou can draw 30 lines", new int[] { 32, 666, 702, 721, 780 })]
	[InlineData(79, "Collect flowers\\nYou can draw 30 lines", new int[] { 36, 751, 759 })]
	[InlineData(80, null, new int[] { 747, 765, 766, 767, 768, 769, 770, 771, 772 })]
	public void ModeTargetLoadsAndItsPiecesAreOnTheBoard(int stage, string banner, int[] pieces)
	{
		string output = PlayStage(stage, "show StageTargetBannerText; wait 2s; board; show _gamePanel");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("UIManager  ShowView  2", output);
		if (banner != null)
		{
			Assert.Contains("StageTargetBannerText  \"" + banner + "\"", output);
		}
		string board = GameRun.After(output, "board", 1).Replace('\n', ' ');
		foreach (int piece in pieces)
		{
			Assert.Contains(" " + piece + " ", board);
		}
		if (stage == 74 || stage == 76)
		{
			// the trapped fruits of the rescue modes: snow in 74, mud in 76
			Assert.Equal(2, GameRun.Count(GameRun.After(output, "show _gamePanel", 1), stage == 74 ? "[CubeTrappedFg]" : "[trappedMud]"));
		}
	}

	// Mud downgrades under a match (level 2 to 1, level 1 gone); a match beside the soap spreads pao around it.
	[Fact]
	public void MudDowngradesUnderAMatchAndTheSoapSpreadsPao()
	{
		string output = PlayStage(3, "wait 2s; show _backgroundPanel; drag 0 1 up; wait 3s; show _backgroundPanel; drag 5 3 up; wait 6s; show _backgroundPanel");
		string start = GameRun.After(output, "show _backgroundPanel", 1);
		string afterMud = GameRun.After(output, "show _backgroundPanel", 2);
		string afterSoap = GameRun.After(output, "show _backgroundPanel", 3);
		Assert.Equal(29, GameRun.Count(start, "[CubeMud"));
		Assert.Equal(6, GameRun.Count(start, "[CubeMud2]"));
		Assert.Equal(27, GameRun.Count(afterMud, "[CubeMud"));
		Assert.Equal(5, GameRun.Count(afterMud, "[CubeMud2]"));
		Assert.Equal(0, GameRun.Count(afterMud, "[CubePao1]"));
		Assert.Equal(6, GameRun.Count(afterSoap, "[CubePao1]"));
	}

	// A chain comes off when its cube is matched (the cube stays); a cloud wall goes when a neighbour clears,
	// a cloud chain when its cube is matched.
	[Fact]
	public void ChainsAndCloudsPeelUnderAMatch()
	{
		string chains = PlayStage(72, "wait 2s; show _gamePanel; drag 4 1 right; wait 3s; board; show _gamePanel");
		Assert.Equal(2, GameRun.Count(GameRun.After(chains, "show _gamePanel", 1), "[Chain1]"));
		Assert.Equal(1, GameRun.Count(GameRun.After(chains, "show _gamePanel", 2), "[Chain1]"));
		Assert.StartsWith(" 3 |   2   2   5", Row(GameRun.After(chains, "board", 1), 3));

		string clouds = PlayStage(76, "wait 2s; show _gamePanel; drag 6 3 right; wait 3s; board; drag 4 2 up; wait 3s; show _gamePanel");
		string start = GameRun.After(clouds, "show _gamePanel", 1);
		Assert.Equal(1, GameRun.Count(start, "[CloudWall1]"));
		Assert.Equal(1, GameRun.Count(start, "[CloudChain1]"));
		Assert.StartsWith(" 6 |   1", Row(GameRun.After(clouds, "board", 1), 6));
		string end = GameRun.After(clouds, "show _gamePanel", 2);
		Assert.Equal(0, GameRun.Count(end, "[CloudWall1]"));
		Assert.Equal(0, GameRun.Count(end, "[CloudChain1]"));
		Assert.Equal(1, GameRun.Count(end, "[CloudWall2]"));
		Assert.Equal(1, GameRun.Count(end, "[CloudChain2]"));
	}

	// After a move: the bomb counters count down, the spreading ice spreads, and the pumpkin beside the match grows.
	[Fact]
	public void BombCountersCountDownIceSpreadsAndThePumpkinGrows()
	{
		string output = PlayStage(77, "wait 2s; show _gamePanel; drag 5 4 right; wait 3s; board; show _gamePanel");
		string start = GameRun.After(output, "show _gamePanel", 1);
		string end = GameRun.After(output, "show _gamePanel", 2);
		Assert.Equal(2, GameRun.Count(start, "bombCounter  \"15\""));
		Assert.Equal(2, GameRun.Count(end, "bombCounter  \"14\""));
		Assert.Equal(2, GameRun.Count(start, "[CubeSpreadIce]"));
		Assert.True(GameRun.Count(end, "[CubeSpreadIce]") > 2);
		Assert.Contains("[cubePumpkin2]", start);
		Assert.Contains("[cubePumpkin3]", end);
		Assert.Contains(" 62 ", Row(GameRun.After(output, "board", 1), 7));
	}

	// The honey pot and the mushrooms react to a match beside them.
	[Fact]
	public void HoneyPotAndMushroomsReactToAMatchBesideThem()
	{
		string output = PlayStage(5, "wait 2s; show _gamePanel; drag 3 5 up; wait 3s; board; show _gamePanel");
		string start = GameRun.After(output, "show _gamePanel", 1);
		string end = GameRun.After(output, "show _gamePanel", 2);
		Assert.Contains("[CubeHoneyPot1]", start);
		Assert.Contains("[CubeHoneyPot2]", end);
		Assert.Contains("  88 ", Row(GameRun.After(output, "board", 1), 2));
		Assert.Equal(5, GameRun.Count(start, "[CubeMushroom"));
		Assert.Equal(4, GameRun.Count(end, "[CubeMushroom"));
	}

	// Stage 2: the conveyor on row 9 carries its cubes one cell to the right after a move, the last to the first
	// cell; a match beside a border takes a level off it.
	[Fact]
	public void ConveyorCarriesItsRowAndABorderDowngrades()
	{
		string conveyor = PlayStage(2, "wait 3s; board; drag 11 3 right; wait 4s; board");
		Assert.StartsWith(" 9 |   4   3   5   4   5   5   2   5   3", Row(GameRun.After(conveyor, "board", 1), 9));
		Assert.StartsWith(" 9 |   3   4   3   5   4   5   5   2", Row(GameRun.After(conveyor, "board", 2), 9));

		string border = PlayStage(2, "wait 3s; show _backgroundPanel; drag 4 2 up; wait 4s; show _backgroundPanel");
		Assert.Contains("Frame_Border_4_4  [CubeBlockBorder2]", GameRun.After(border, "show _backgroundPanel", 1));
		Assert.Contains("Frame_Border_4_4  [CubeBlockBorder1]", GameRun.After(border, "show _backgroundPanel", 2));
	}

	// Stage 12: the bowling block sits on the bottom row, loses a ball to a match beside it, and every cell refills.
	[Fact]
	public void BowlingLosesABallAndTheBoardRefills()
	{
		string output = PlayStage(12, "wait 2s; show _gamePanel; drag 2 2 up; wait 6s; board; show _gamePanel");
		Assert.Contains("BowlingBall-1  [CubeBowling-Ball]", GameRun.After(output, "show _gamePanel", 1));
		Assert.Contains("BowlingBall-1  (hidden)", GameRun.After(output, "show _gamePanel", 2));
		string board = GameRun.After(output, "board", 1);
		Assert.StartsWith(" 0 | 765 766", Row(board, 0));
		Assert.DoesNotContain(".", board.Substring(board.IndexOf('\n')));
	}

	// Stage 7: the enemy beside a match loses a level (26 to 25), and the bugs multiply on the obstacles' turn.
	[Fact]
	public void EnemyDowngradesAndBugsMultiply()
	{
		string output = PlayStage(7, "wait 2s; board; drag 3 4 right; wait 3s; board");
		string start = GameRun.After(output, "board", 1).Replace('\n', ' ');
		string end = GameRun.After(output, "board", 2).Replace('\n', ' ');
		Assert.Equal(2, GameRun.Count(start, " 27 "));
		Assert.Equal(3, GameRun.Count(end, " 27 "));
		Assert.StartsWith(" 4 |   1   1   2   5  25", Row(GameRun.After(output, "board", 2), 4));
	}

	// Stage 78 (egg): the candy pot beside a match grows (721 to 722); the fixed foam beside a match breaks.
	[Fact]
	public void CandyPotGrowsAndFixedFoamBreaks()
	{
		string output = PlayStage(78, "wait 2s; drag 6 2 up; wait 6s; board; drag 2 5 up; wait 4s; board");
		string first = GameRun.After(output, "board", 1);
		Assert.Contains(" 722 ", Row(first, 7));
		Assert.Contains(" 702 ", Row(first, 3));
		Assert.DoesNotContain(" 702 ", GameRun.After(output, "board", 2).Replace('\n', ' '));
	}

	// Stage 11: the UFO beside a match goes and the flower beside it opens (36 to 37); cells under the wall are
	// filled through the portals, so the column above the wall moves down.
	[Fact]
	public void UfoGoesFlowersOpenAndPortalsCarryCubesThroughTheWall()
	{
		string ufo = PlayStage(11, "wait 2s; drag 6 4 up; wait 3s; board");
		string board = GameRun.After(ufo, "board", 1);
		Assert.DoesNotContain(" 751 ", board.Replace('\n', ' '));
		Assert.StartsWith(" 7 |   3  37", Row(board, 7));

		string portal = PlayStage(11, "wait 2s; board; drag 3 5 up; wait 3s; board");
		string start = GameRun.After(portal, "board", 1);
		string end = GameRun.After(portal, "board", 2);
		Assert.Equal(" 5 |   2   5   4   3  36   5   4   5   5", Row(start, 5));
		Assert.Equal(" 6 |   3   4 751   3   4 759   4   4   2", Row(start, 6));
		Assert.Equal(" 4 |   1   1   2   1  37   5   4   .   .", Row(end, 4));
		Assert.Equal(" 5 |   2   5   4   3   4   5   4   4   5", Row(end, 5));
		Assert.Contains("  37   1   2", Row(end, 2));
	}
}
