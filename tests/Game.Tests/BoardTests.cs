using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Xunit;

// The swap, the fall and refill, the special matches and the reshuffle, played from the start.
// Stage 1 starts from its preset tutorial layout, so its first swaps give the same board on every run.
public class BoardTests
{
	/// <summary>
	/// The daily bonus window opens at every start and covers the map, so it is closed before the
	/// stage is picked.
	/// </summary>
	const string Stage1 = "wait 5; click dailyBonusWindow/close; click stage1; click PlayButton; wait 2s; ";

	// The tutorial swap of stage 1: (3,4) down lines up three of fruit 1 on row 2.
	static readonly Lazy<string> TutorialSwap = new Lazy<string>(delegate
	{
		// Lazy, so the stage is played once and both tests read the same run. The boards are
		// printed before the swap, after it and after the fall settles.
		return GameRun.Play(Stage1 + "board; drag 3 4 down; wait 1s; show GameView/scoreLabel; wait 1s; board; show GameView/scoreLabel; "
			+ "show TopBanner; wait 2s; board; show TopBanner");
	});

	// Stage N opened on a fresh save folder (StageLockRecordN = 0).
	static string PlayStage(int stage, string input)
	{
		// The save folder opens only this stage; the extra second over Stage1 gives the board time
		// to build.
		return GameRun.Play("wait 5; click dailyBonusWindow/close; click stage" + stage + "; click PlayButton; wait 3s; " + input, GameRun.Save("StageLockRecord" + stage + "=0"));
	}

	// The swap clears the three fruits (the cubes above fall into row 2), takes a move, and the gathered
	// fruits count on the banner and in the score (two of the three count twice: each raised its neighbour's output).
	// The score is the share of the 12 targets gathered: 0 while the cubes fly to the banner, then 5 -> 41.
	[Fact]
	public void SwapLiningUpThreeClearsThemAndTakesAMove()
	{
		string output = TutorialSwap.Value;
		Assert.DoesNotContain("Exception", output);
		// The first board is the one printed before the drag.
		Assert.Contains(" 2 |   1   2   1   1   3   4   1", GameRun.After(output, "board", 1));
		Assert.Contains(" 2 |   1   2   3   4   3   4   1", GameRun.After(output, "board", 2));
		Assert.Contains("scoreLabel  \"0\"", GameRun.After(output, "show GameView/scoreLabel", 1));
		Assert.Contains("scoreLabel  \"41\"", GameRun.After(output, "show GameView/scoreLabel", 2));
		string banner = GameRun.After(output, "show TopBanner", 1);
		Assert.Contains("gatherLabel1  \"1\"", banner);
		Assert.Contains("targetMovesObj  \"24\"", banner);
	}

	// The emptied cells are filled at once (cubes fall, new ones are born at the top); the fall lines up three
	// of fruit 1 on row 5, which the chain check clears without a move, and the board is full again.
	[Fact]
	public void ClearedCellsRefillAndTheLineTheFallMakesClearsToo()
	{
		string output = TutorialSwap.Value;
		string fallen = GameRun.After(output, "board", 2), settled = GameRun.After(output, "board", 3);
		Assert.Contains(" 5 |   1   1   1   2", fallen);
		Assert.DoesNotContain(".", fallen);
		// Any line of three left on row 5 would mean the chain check did not run after the fall.
		Assert.DoesNotContain(" 5 |   1   1   1", settled);
		Assert.DoesNotContain(".", settled);
		string banner = GameRun.After(output, "show TopBanner", 2);
		// Matches "gatherOk" only when it ends its line, so longer labels with that prefix do not
		// count.
		Assert.Contains("gatherOk\n", banner);
		Assert.Contains("targetMovesObj  \"24\"", banner);
	}

	// A swap that lines up nothing runs both ways and swaps back: the board is as before, no move is taken and
	// the combo is broken.
	[Fact]
	public void SwapThatLinesUpNothingSwapsBack()
	{
		string output = GameRun.Play(Stage1 + "board; drag 0 0 up; wait 10; board; wait 20; board; show TopBanner/targetMovesObj; show GameView/combo");
		// Substring(8) drops the "> board\n" echo, so only the grids are compared. The second
		// board is taken mid-way, while the swap is still shown.
		string before = GameRun.After(output, "board", 1).Substring(8), swapped = GameRun.After(output, "board", 2);
		Assert.Contains(" 1 |   4   1   1   4", swapped);
		Assert.Contains(" 0 |   2   4   2   2", swapped);
		Assert.Equal(before, GameRun.After(output, "board", 3).Substring(8));
		// 25 is the count before any move; the tutorial swap, which does take one, leaves 24.
		Assert.Contains("targetMovesObj  \"25\"", output);
		Assert.Contains("combo  \"连击 x0\"", output);
	}

	// Match detection: a line along a column clears as one along a row does, and a swap that lines up a row with
	// one cube and a column with the other clears both.
	[Fact]
	public void ColumnLinesAndTwoLinesAtOnceClear()
	{
		string column = GameRun.Play(Stage1 + "drag 4 0 up; wait 40; board; show TopBanner/targetMovesObj");
		Assert.Contains(" 2 |   4   2", column);
		Assert.Contains(" 3 |   2   4", column);
		Assert.Contains(" 4 |   1   3", column);
		Assert.Contains("targetMovesObj  \"24\"", column);
		// This swap moves one cube into a row line and the other into a column line.
		string two = GameRun.Play(Stage1 + "drag 0 4 right; wait 60; board");
		Assert.Contains(" 1 |   2   1   1   1   3   3   2   1   1", two);
		Assert.Contains(" 0 |   4   4   1   4   2   2   1   4   3", two);
	}

	// The slide: stage 3's top corners are walls, so the column under one has nothing above to fall; its
	// cleared cells are filled by cubes sliding in from the next column, and no cell but the walls stays empty.
	[Fact]
	public void CellsUnderAWallAreFilledBySliding()
	{
		string output = PlayStage(3, "drag 6 0 right; wait 20; board; wait 1s; board");
		Assert.Contains(" 7 |   1   5", GameRun.After(output, "board", 1));
		Assert.Contains(" 6 |   1   5", GameRun.After(output, "board", 1));
		string filled = GameRun.After(output, "board", 2);
		Assert.Contains(" 8 |   .", filled);
		// From row 7 down no cell may be empty; only row 8 holds walls.
		Assert.DoesNotContain(".", filled.Substring(filled.IndexOf(" 7 |")));
		Assert.DoesNotContain(" 7 |   1", filled);
	}

	// Four in a row, a cross and five in a row start their fish powers; the five (fruit 2, row 0) sends a piece
	// at every other fruit of its kind on the board.
	[Fact]
	public void FourCrossAndFiveStartTheirFishPowers()
	{
		string four = GameRun.Play(Stage1 + "drag 1 1 up; wait 15; show _powerPanel");
		Assert.Contains("[fishPower_4_2_21]", four);
		string cross = GameRun.Play(Stage1 + "drag 5 2 right; wait 25; show _powerPanel");
		Assert.Contains("[FishPower_C_03]", cross);
		string five = GameRun.Play(Stage1 + "drag 0 6 up; wait 5s; board; drag 0 4 up; wait 15; show _powerPanel");
		// The first drag builds this row so that the second lines up five of fruit 2.
		Assert.Contains(" 0 |   4   4   2   2   4   2   2", five);
		Assert.Contains("[FishPower_5_02]", five);
		// One piece for each fruit 2 outside the five. For example, 12 cubes of fruit 2 on the
		// board give 7 pieces. Empty cells are read as 0 and never counted.
		Assert.Equal(Codes(GameRun.After(five, "board", 1)).FindAll(delegate(int c) { return c == 2; }).Count - 5,
			GameRun.Count(GameRun.After(five, "show _powerPanel", 1), "fishPowerPrefab_5_4"));
	}

	// After these moves on stage 77 (colour sequence; found by trying) no swap lines anything up, the bugs and pumpkins having
	// spread: the "NoMatch" banner shows and the cubes on the board are shuffled among themselves.
	[Fact]
	public void NoMoveLeftShowsNoMatchAndShuffles()
	{
		// Each wait lets the chains settle before the next drag. Without it a drag could land on
		// falling cubes and the colours would drift from this sequence.
		string output = PlayStage(77, "drag 2 3 right; wait 100; drag 5 7 up; wait 100; drag 3 3 right; wait 100; drag 0 3 up; wait 350; drag 3 1 right; "
			+ "wait 100; drag 6 1 right; wait 100; drag 3 3 up; wait 180; drag 4 4 right; wait 90; drag 0 8 up; wait 40; "
			+ "drag 1 4 right; wait 150; drag 4 5 up; wait 180; drag 8 2 right; wait 90; drag 5 5 up; wait 150; drag 7 5 up; "
			+ "wait 80; drag 3 5 up; wait 80; drag 7 2 right; wait 210; drag 5 1 right; wait 150; drag 5 2 up; wait 80; "
			+ "drag 6 2 right; wait 170; drag 0 8 up; wait 40; drag 3 6 up; wait 80; board; show _powerPanel; wait 90; board");
		Assert.Contains("[NoMatch]", GameRun.After(output, "show _powerPanel", 1));
		// The "> board\n" echo is cut off, so the comparison covers only the grids.
		string before = GameRun.After(output, "board", 1).Substring(8), after = GameRun.After(output, "board", 2).Substring(8);
		// A shuffle must move something but keep the same cubes, so the sorted codes must be
		// equal.
		Assert.NotEqual(before, after);
		List<int> a = Codes(before), b = Codes(after);
		a.Sort();
		b.Sort();
		Assert.Equal(a, b);
	}

	// Four seconds with no swap (of the clock: the code measures the idle time with DateTime.Now) and the hinted
	// swap's cubes nudge towards each other; on stage 72 (diamond) the first cube, (0,0), moves up towards (1,0).
	[Fact]
	public void LongIdleNudgesTheHintedSwap()
	{
		const string Cube = "_gamePanel/cubePrefab(Clone)/Background";
		string output = "", line;
		// A process of its own, driven line by line, because real time has to pass between the two
		// questions.
		using (Process p = GameRun.Start(GameRun.Save("StageLockRecord72=0")))
		{
			p.StandardInput.WriteLine("wait 5\nclick dailyBonusWindow/close\nclick stage72\nclick PlayButton\nwait 4s\nwhere " + Cube);
			// Everything before the first answer about the cube is skipped, so the output starts
			// at that answer.
			while ((line = p.StandardOutput.ReadLine()) != null && !line.StartsWith(Cube))
			{
			}
			output += line + "\n";
			// Real sleep, not a "wait" command. The idle time is measured by the wall clock, so
			// only passing real time counts.
			Thread.Sleep(4500);
			p.StandardInput.WriteLine("wait 2\nwhere " + Cube);
			// Closing the input ends the script. The game then exits and ReadToEnd returns.
			p.StandardInput.Close();
			output += p.StandardOutput.ReadToEnd();
		}
		Assert.StartsWith(Cube + " at 0, 0\n", output);
		// The nudge moves the cube 8 up from its place.
		Assert.Contains(Cube + " at 0, 8\n", output);
	}

	// The board's cube codes, "." as 0.
	static List<int> Codes(string board)
	{
		List<int> codes = new List<int>();
		foreach (string line in board.Split('\n'))
		{
			if (line.Contains(" |"))
			{
				// Substring(4) drops the row label (" 2 |") before the codes are split.
				foreach (string c in line.Substring(4).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					codes.Add(c == "." ? 0 : int.Parse(c));
				}
			}
		}
		return codes;
	}
}
