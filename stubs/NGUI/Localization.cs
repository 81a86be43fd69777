// Stand-in for the NGUI toolkit's Localization (NGUI not available here): the text of the data folder's Localization.txt by key.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Localization
{
	private static Localization m_Instance;

	private Dictionary<string, string> m_Dictionary = new Dictionary<string, string>();

	// Read once, on first use.
	public static Localization instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new Localization();
				m_Instance.Load(Path.Combine(Application.streamingAssetsPath, "Localization.txt"));
			}
			return m_Instance;
		}
	}

	// One entry a line, "key = value", split at the first " = "; "\n" written in a value is a
	// line break. Blank lines and "//" comments are skipped. A later line wins over an earlier one.
	private void Load(string path)
	{
		if (!File.Exists(path))
		{
			Debug.LogWarning("Localization: no file " + path);
			return;
		}
		foreach (string raw in File.ReadAllLines(path))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//"))
			{
				continue;
			}
			int index = line.IndexOf(" = ");
			if (index < 0)
			{
				continue;
			}
			string key = line.Substring(0, index).Trim();
			m_Dictionary[key] = line.Substring(index + 3).Replace("\\n", "\n");
		}
	}

	// An unknown key answers itself.
	public string Get(string key)
	{
		string value;
		if (key != null && m_Dictionary.TryGetValue(key, out value))
		{
			return value;
		}
		return key;
	}
}
