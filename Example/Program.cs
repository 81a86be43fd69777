// The host's part: what Unity does for this game on a phone, and no more. It creates the objects
// that the first scene holds, runs the frame loop at about 30 frames a second, and turns typed
// commands (one a line on standard input) into the player's touches and the phone's events.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	const double FRAME_SECONDS = 1.0 / 30;

	// The map provider's hosts named in the game's code, pointed at the local map server.
	static readonly string[] MAP_HOSTS = { "api-auth.lanvarex.com", "api-auth-pre.lanvarex.com", "api-map-pre.lanvarex.com" };

	static readonly List<GameObject> m_FirstScene = new List<GameObject>();

	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.OutputEncoding = Encoding.UTF8;

		bool mapServerDown = Array.IndexOf(args, "--map-server-down") >= 0;
		bool debugPanels = Array.IndexOf(args, "--debug") >= 0;

		// With the map server down, the hosts point at a port where nothing listens.
		string mapServer = mapServerDown ? "http://127.0.0.1:9" : MapServer.Start();
		var hosts = new List<string>();
		foreach (var host in MAP_HOSTS) {
			hosts.Add(host + "=" + mapServer);
		}
		Environment.SetEnvironmentVariable("WWW_HOST_MAP", string.Join(";", hosts));

		LoadFirstScene(debugPanels);

		var lines = new BlockingCollection<string>();
		var reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				lines.Add(line);
			}
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		// Frames run until the next command arrives; "wait" keeps them running for its seconds.
		var clock = Stopwatch.StartNew();
		double next = 0;
		double waitUntil = 0;
		while (true) {
			Frame(clock, ref next);
			if (clock.Elapsed.TotalSeconds < waitUntil) {
				continue;
			}
			string command;
			if (lines.TryTake(out command)) {
				Console.WriteLine("> " + command);
				double seconds;
				if (!Run(command, out seconds)) {
					break;
				}
				waitUntil = clock.Elapsed.TotalSeconds + seconds;
			} else if (lines.IsCompleted) {
				Quit();
				break;
			}
		}
		if (!mapServerDown) {
			MapServer.Stop();
		}
		return 0;
	}

	static void Frame(Stopwatch clock, ref double next)
	{
		double now = clock.Elapsed.TotalSeconds;
		if (now < next) {
			Thread.Sleep(TimeSpan.FromSeconds(next - now));
		}
		next = Math.Max(next + FRAME_SECONDS, clock.Elapsed.TotalSeconds);
		Engine.RunFrame();
	}

	/// <summary>
	/// The first scene's objects, wired as the scene file would wire them. The scene manager opens
	/// the first screen by itself when it starts.
	/// </summary>
	static void LoadFirstScene(bool debugPanels)
	{
		var game = Create("GameManager", typeof(GameManager));
		var ad = Create("AdManager", typeof(AdManager));
		var adfurikun = ad.AddComponent<AdfurikunUtility>();
		SetField(ad.GetComponent<AdManager>(), "adfurikun", adfurikun);
		SetField(game.GetComponent<GameManager>(), "m_Adfurikun", adfurikun);
		Create("SceneManager", typeof(SceneManager));
		Create("MapManager", typeof(MapManager));
		Create("ProcManager", typeof(ProcManager));
		Create("ShopManager", typeof(ShopManager));
		Create("OrderManager", typeof(OrderManager));
		Create("TweetManager", typeof(TweetManager));
		Create("SoundManager", typeof(SoundManager));
		Create("LanvaRexManager", typeof(LanvaRexManager));
		Create("SchemeManager", typeof(SchemeManager));
		Create("BillingLoader", typeof(GemStoreLoader));
		Create("SSTutorialManager", typeof(SSTutorialManager));
		Create("RankingManager", typeof(RankingManager));
		Create("SSMapView", typeof(SSMapView));
		if (debugPanels) {
			Create("GameDebugManager", typeof(GameDebugManager));
			Create("TestData", typeof(TestData));
			Create("TestLinq", typeof(TestLinq));
			Create("LinqRunTest", typeof(LinqRunTest));
			// The panel plays the Animation that its scene object carries.
			Create("AnimDebug", typeof(AnimDebug)).AddComponent<Animation>();
			Create("TouchTestController", typeof(TouchTestController));
		}
	}

	static GameObject Create(string name, Type component)
	{
		var go = new GameObject(name);
		go.AddComponent(component);
		m_FirstScene.Add(go);
		return go;
	}

	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	/// <summary>
	/// Runs one command; answers false when the game quits. seconds is how long the frames run
	/// before the next command is read.
	/// </summary>
	static bool Run(string line, out double seconds)
	{
		seconds = 0;
		var words = Split(line);
		if (words.Count == 0) {
			return true;
		}
		try {
			switch (words[0]) {
			case "tap":
				Tap(words);
				break;
			case "type":
				TypeText(words);
				break;
			case "click":
				Click(words.GetRange(1, words.Count - 1));
				break;
			case "wait":
				seconds = double.Parse(words[1], CultureInfo.InvariantCulture);
				break;
			case "gps":
				SSMapView.SetLocation(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture), words[3], words[4]);
				break;
			case "reminder":
				EtceteraAndroid.TapNotification(int.Parse(words[1]));
				break;
			case "screen":
				SceneManager.Instance.Screen(words[1]);
				break;
			case "show":
				Show();
				break;
			case "pause":
				Engine.ApplicationPause(true);
				break;
			case "resume":
				Engine.ApplicationPause(false);
				break;
			case "quit":
				Quit();
				return false;
			default:
				Console.WriteLine("error: unknown command " + words[0]);
				break;
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("error: bad arguments: " + line);
		}
		return true;
	}

	static void Quit()
	{
		Engine.ApplicationQuit();
		Console.WriteLine("quit");
	}

	static void Tap(List<string> words)
	{
		var go = Find(words[1]);
		if (go != null) {
			go.SendMessage(words[2], words.Count > 3 ? words[3] : null);
		}
	}

	// "click CAPTION #N" clicks the Nth button bearing that caption (debug panels share some).
	static void Click(List<string> words)
	{
		int nth;
		string last = words[words.Count - 1];
		if (words.Count > 1 && last.StartsWith("#") && int.TryParse(last.Substring(1), out nth)) {
			words.RemoveAt(words.Count - 1);
		} else {
			nth = 1;
		}
		Engine.ClickButton(string.Join(" ", words), nth);
	}

	static void TypeText(List<string> words)
	{
		var go = Find(words[1]);
		if (go == null) {
			return;
		}
		var input = go.GetComponentInChildren<UIInput>();
		if (input == null) {
			Console.WriteLine("error: no text input on " + words[1]);
			return;
		}
		input.value = string.Join(" ", words.GetRange(2, words.Count - 2));
	}

	static GameObject Find(string name)
	{
		var go = GameObject.Find(name);
		if (go == null) {
			Console.WriteLine("error: no object " + name);
		}
		return go;
	}

	/// <summary>
	/// The open scenes, the text of the labels that a player sees in them, and their plain objects
	/// that are shown.
	/// </summary>
	static void Show()
	{
		foreach (var root in Engine.RootObjects) {
			if (m_FirstScene.Contains(root) || !root.activeInHierarchy) {
				continue;
			}
			Console.WriteLine("[" + root.name + "]");
			foreach (var label in root.GetComponentsInChildren<UILabel>()) {
				if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text)) {
					Console.WriteLine("  " + label.name + ": " + label.text.Replace("\n", " / "));
				}
			}
			// Plain objects of the scene that the game shows or hides, such as a badge.
			var shown = new List<string>();
			foreach (Transform child in root.transform) {
				if (child.gameObject.activeSelf && child.GetComponentsInChildren<MonoBehaviour>(true).Length == 0) {
					shown.Add(child.name);
				}
			}
			if (shown.Count > 0) {
				Console.WriteLine("  shown: " + string.Join(", ", shown));
			}
		}
	}

	/// <summary>
	/// Words split at spaces; a word in double quotes may hold spaces.
	/// </summary>
	static List<string> Split(string line)
	{
		var words = new List<string>();
		var word = new StringBuilder();
		bool quoted = false, any = false;
		foreach (char c in line) {
			if (c == '"') {
				quoted = !quoted;
				any = true;
			} else if (c == ' ' && !quoted) {
				if (any) {
					words.Add(word.ToString());
				}
				word.Clear();
				any = false;
			} else {
				word.Append(c);
				any = true;
			}
		}
		if (any) {
			words.Add(word.ToString());
		}
		return words;
	}
}
