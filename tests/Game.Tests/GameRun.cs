using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using Xunit;

// Runs the start (example/) as a process of its own, as a player would: typed commands in, what the screen
// shows and Debug.Log out. The game's singletons are static, so each run is a fresh game.
public static class GameRun
{
	/// <summary>
	/// A new folder for each run, so no run sees another's PlayerPrefs or records.
	/// </summary>
	public static string NewSaveDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "fruitgame-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// A fresh save folder holding these PlayerPrefs ("Key=Value"), as a player's progress leaves it.
	public static string Save(params string[] prefs)
	{
		string dir = NewSaveDir();
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (string p in prefs)
			d[p.Substring(0, p.IndexOf('='))] = p.Substring(p.IndexOf('=') + 1);
		File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), JsonSerializer.Serialize(d));
		return dir;
	}

	// What the n-th run of a command printed, up to the next command.
	public static string After(string output, string command, int n = 1)
	{
		int start = -1;
		for (int i = 0; i < n; i++)
			start = output.IndexOf("> " + command + "\n", start + 1);
		// Fails, naming the command, when it was run fewer than n times.
		Assert.True(start >= 0, command);
		// Starting at start + 2 skips this echo's own "> ". The text ends just before the next
		// echoed command, or at the end of the output.
		int end = output.IndexOf("\n> ", start + 2);
		return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
	}

	// How often a piece of text stands in another (not overlapping).
	public static int Count(string text, string what)
	{
		int n = 0;
		// Non-overlapping: "aa" stands once in "aaa".
		for (int at = text.IndexOf(what); at >= 0; at = text.IndexOf(what, at + what.Length))
			n++;
		return n;
	}

	public static string Play(string input)
	{
		return Play(input, NewSaveDir());
	}

	// The start as a process of its own, on that save folder, with its input and output redirected.
	public static Process Start(string saveDir)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "Example.dll");
		// A fixed seed, so every run deals the same boards.
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" --seed 1");
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.UseShellExecute = false;
		// The game process takes its save folder from this variable.
		info.Environment["GAME_SAVE_DIR"] = saveDir;
		return Process.Start(info);
	}

	public static string Play(string input, string saveDir)
	{
		using (Process p = Start(saveDir))
		{
			// Commands are separated by "; " in the tests and by line breaks in the game. Closing
			// the input lets the game finish.
			p.StandardInput.Write(input.Replace("; ", "\n") + "\n");
			p.StandardInput.Close();
			// The output is read to its end before waiting for the exit, so a full output pipe
			// cannot stall the game.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	// Plays as a player would after the setup commands: reads the board and makes a matching swap, until the output
	// shows the marker; then runs the commands that follow.
	public static string PlayUntil(string save, string setup, string marker, string then)
	{
		using (Process p = Start(save))
		{
			string output = "";
			p.StandardInput.WriteLine(setup.Replace("; ", "\n"));
			HashSet<string> tried = new HashSet<string>();
			string last = "", move = "";
			// At most 90 turns, so a marker that never shows cannot hang the test.
			for (int turn = 0; turn < 90 && !output.Contains(marker); turn++)
			{
				p.StandardInput.WriteLine("board");
				List<int[]> rows = new List<int[]>();
				string line, board = "";
				// Each printed board ends with the column-number line; a closed output ends the
				// loop too.
				while ((line = p.StandardOutput.ReadLine()) != null && !line.StartsWith("       0"))
				{
					output += line + "\n";
					if (line.Contains(" |"))
					{
						board += line;
						// The board is printed top row first, so inserting at the front puts row 0
						// at index 0.
						rows.Insert(0, Array.ConvertAll(line.Substring(4).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
							delegate(string s) { return s == "." ? 0 : int.Parse(s); }));
					}
				}
				// A board unchanged since the last turn means the last move did nothing, so it is
				// not offered again.
				if (board == last)
					tried.Add(move);
				last = board;
				move = FindSwap(rows, tried);
				// With no swap found it only waits, and the next turn reads the board again.
				p.StandardInput.WriteLine(move == null ? "wait 1s" : move + "\nwait 2s");
			}
			p.StandardInput.WriteLine(then.Replace("; ", "\n"));
			p.StandardInput.Close();
			return output + p.StandardOutput.ReadToEnd();
		}
	}

	static string FindSwap(List<int[]> b, HashSet<string> tried)
	{
		for (int x = 0; x < b.Count; x++)
			for (int y = 0; y < b[x].Length; y++)
				for (int d = 0; d < 2; d++)
				{
					int x2 = x + d, y2 = y + 1 - d;
					string move = "drag " + x + " " + y + (d == 0 ? " right" : " up");
					// Only two fruits are swapped, both inside the board, and never a move already
					// found to do nothing.
					if (x2 >= b.Count || y2 >= b[x].Length || tried.Contains(move) || !Fruit(b[x][y]) || !Fruit(b[x2][y2]))
						continue;
					// The pair is swapped in place for the test and swapped back, so the board is
					// unchanged for the next candidate.
					int t = b[x][y]; b[x][y] = b[x2][y2]; b[x2][y2] = t;
					bool match = Line(b, x, y) || Line(b, x2, y2);
					b[x2][y2] = b[x][y]; b[x][y] = t;
					if (match)
						return move;
				}
		return null;
	}

	static bool Fruit(int type)
	{
		// Codes 1 to 6 are the fruits; 0 (empty) and the other codes are never swapped.
		return type >= 1 && type <= 6;
	}

	static bool Line(List<int[]> b, int x, int y)
	{
		int h = 1, v = 1;
		// The run of equal codes through (x, y) is counted along each axis; three or more is a
		// line.
		for (int i = y - 1; i >= 0 && b[x][i] == b[x][y]; i--) h++;
		for (int i = y + 1; i < b[x].Length && b[x][i] == b[x][y]; i++) h++;
		for (int i = x - 1; i >= 0 && b[i][y] == b[x][y]; i--) v++;
		for (int i = x + 1; i < b.Count && b[i][y] == b[x][y]; i++) v++;
		return h >= 3 || v >= 3;
	}
}
