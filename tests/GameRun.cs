using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Starts the game as README does (the Example host) in a process of its own with its own save
/// folder, types the commands and answers what it printed. The same save folder serves every
/// Play of one run, so a second Play is the next start of the game.
/// </summary>
public class GameRun : IDisposable
{
	public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public string Play(params string[] commands)
	{
		return PlayWith("", commands);
	}

	public string PlayWith(string options, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", "Example.dll " + options);
		start.WorkingDirectory = AppContext.BaseDirectory;
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.Environment["GAME_SAVE_DIR"] = SaveDir;
		using (var process = Process.Start(start)) {
			foreach (var command in commands) {
				process.StandardInput.WriteLine(command);
			}
			process.StandardInput.WriteLine("quit");
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	/// <summary>
	/// A run whose save holds a finished tutorial, so the title leads to the shop.
	/// </summary>
	public static GameRun AfterTutorial()
	{
		var run = new GameRun();
		Directory.CreateDirectory(run.SaveDir);
		File.WriteAllText(Path.Combine(run.SaveDir, "PlayerPrefs.json"), "{\"Ints\":{\"is_first_play\":0,\"played_tutorial\":1}}");
		return run;
	}

	public void Dispose()
	{
		if (Directory.Exists(SaveDir)) {
			Directory.Delete(SaveDir, true);
		}
	}
}
