using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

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
		return Run(options, commands, false);
	}

	/// <summary>
	/// Plays the commands, then the phone ends the game without quitting it (as it ends an app in
	/// the background).
	/// </summary>
	public string PlayUntilKilled(params string[] commands)
	{
		return Run("", commands, true);
	}

	private string Run(string options, string[] commands, bool kill)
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
			var output = new StringBuilder();
			if (kill) {
				// The echo of a last command tells that every command before it has run.
				process.StandardInput.WriteLine("wait 0");
				int echoes = 0;
				string line;
				while (echoes <= commands.Length && (line = process.StandardOutput.ReadLine()) != null) {
					output.AppendLine(line);
					if (line.StartsWith("> ")) {
						echoes++;
					}
				}
				process.Kill();
			} else {
				process.StandardInput.WriteLine("quit");
				output.Append(process.StandardOutput.ReadToEnd());
			}
			process.WaitForExit();
			// The map key's answer comes over the network whenever it comes, so its log line may fall
			// between a command and what that command printed; it is moved to the end.
			const string keyLine = "log: LanvaRex key received\n";
			string played = output.ToString();
			return played.Contains(keyLine) ? played.Replace(keyLine, "") + keyLine : played;
		}
	}

	/// <summary>
	/// A run whose save holds a finished tutorial, so the title leads to the shop, and the given
	/// saved strings (pairs of key and value), such as a logic's saved JSON.
	/// </summary>
	public static GameRun AfterTutorial(params string[] strings)
	{
		var run = new GameRun();
		var saved = new Dictionary<string, string>();
		for (int i = 0; i < strings.Length; i += 2) {
			saved[strings[i]] = strings[i + 1];
		}
		var prefs = new Dictionary<string, object>();
		prefs["Ints"] = new Dictionary<string, int> { { "is_first_play", 0 }, { "played_tutorial", 1 } };
		prefs["Strings"] = saved;
		Directory.CreateDirectory(run.SaveDir);
		File.WriteAllText(Path.Combine(run.SaveDir, "PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
		return run;
	}

	public void Dispose()
	{
		if (Directory.Exists(SaveDir)) {
			Directory.Delete(SaveDir, true);
		}
	}
}
