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
		Assert.True(start >= 0, command);
		int end = output.IndexOf("\n> ", start + 2);
		return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
	}

	// How often a piece of text stands in another (not overlapping).
	public static int Count(string text, string what)
	{
		int n = 0;
		for (int at = text.IndexOf(what); at >= 0; at = text.IndexOf(what, at + what.Length))
			n++;
		return n;
	}

	public static string Play(string input)
	{
		return Play(input, NewSaveDir());
	}

	public static string Play(string input, string saveDir)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "Example.dll");
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" --seed 1");
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.UseShellExecute = false;
		info.Environment["GAME_SAVE_DIR"] = saveDir;
		using (Process p = Process.Start(info))
		{
			p.StandardInput.Write(input.Replace("; ", "\n") + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}
}
