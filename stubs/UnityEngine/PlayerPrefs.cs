// Stand-in for Unity's PlayerPrefs (engine not available here): ints, floats and strings kept in
// <persistentDataPath>/PlayerPrefs.json, read on first use and written by Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; }
			public Dictionary<string, float> Floats { get; set; }
			public Dictionary<string, string> Strings { get; set; }
		}

		private static Store s_Store;

		private static string FilePath
		{
			// Prefs live in a JSON file under persistentDataPath, where Unity keeps them in
			// platform storage such as the registry on Windows.
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		private static Store Data
		{
			get
			{
				if (s_Store == null)
				{
					if (File.Exists(FilePath))
					{
						s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath));
					}
					if (s_Store == null)
					{
						s_Store = new Store();
					}
					if (s_Store.Ints == null)
					{
						s_Store.Ints = new Dictionary<string, int>();
					}
					if (s_Store.Floats == null)
					{
						s_Store.Floats = new Dictionary<string, float>();
					}
					if (s_Store.Strings == null)
					{
						s_Store.Strings = new Dictionary<string, string>();
					}
				}
				return s_Store;
			}
		}

		public static void SetInt(string key, int value)
		{
			DeleteKey(key);
			Data.Ints[key] = value;
		}

		public static void SetString(string key, string value)
		{
			DeleteKey(key);
			Data.Strings[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Data.Ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Data.Strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void DeleteKey(string key)
		{
			Data.Ints.Remove(key);
			Data.Floats.Remove(key);
			Data.Strings.Remove(key);
		}

		public static void DeleteAll()
		{
			Data.Ints.Clear();
			Data.Floats.Clear();
			Data.Strings.Clear();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
