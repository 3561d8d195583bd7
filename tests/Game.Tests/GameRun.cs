using System;
using System.Diagnostics;
using System.IO;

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
