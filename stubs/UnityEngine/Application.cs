// Stand-in for Unity's Application (engine not available here): data folders from settings, URL
// opening printed, and additive scene loading (see Engine.LoadScene).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		// GAME_SAVE_DIR, or <current directory>/save; created when missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Directory.GetCurrentDirectory(), "save");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// The copy of the game's data folder beside the build.
		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open url: " + url);
		}

		public static void LoadLevelAdditive(string name)
		{
			Engine.LoadScene(name);
		}
	}
}
