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
		// The phone's language: --language NAME (such as de-DE), else the invariant culture.
		int language = Array.IndexOf(args, "--language");
		CultureInfo culture = language >= 0 ? new CultureInfo(args[language + 1]) : CultureInfo.InvariantCulture;
		CultureInfo.DefaultThreadCurrentCulture = culture;
		CultureInfo.CurrentCulture = culture;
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

		Engine.SceneLoading = PutSceneContent;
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

	/// <summary>
	/// What the scene files hold that the game's code finds by name or by component, with no field
	/// to lead to it: put into each scene while it loads, before its objects wake. A button sends its
	/// message to the scene's controller when it is clicked.
	/// </summary>
	static void PutSceneContent(GameObject root)
	{
		switch (root.name) {
		case "Menu":
			Transform tabs = root.transform.FindChild("m_TabMenu");
			foreach (var screen in new[] { "Map", "Shop", "Proc", "Store", "Note" }) {
				var tab = Child(tabs, "Tab " + screen);
				tab.AddComponent<BoxCollider>();
				var menuTab = tab.AddComponent<MenuTab>();
				SetField(menuTab, "m_Sprite", tab.AddComponent<UISprite>());
				SetField(menuTab, "m_TabName", screen);
			}
			break;
		case "Map":
			Button(root, "m_ButtonCollect", "Button Collect", "OnCollectTap");
			Button(root, "m_ButtonInstant", "Button Instant", "OnInstantTap");
			break;
		case "Confirm":
			Button(root, null, "Button Ok", "OnOkTap");
			break;
		case "ProcMake":
			Button(root, null, "Button Make", "Make");
			Button(root, "m_InstantButton", "Button Instant", "OnInstantTap");
			Button(root, null, "Button Close", "OnCloseTap");
			break;
		case "Setting":
			Child(root.transform, "Share").AddComponent<SettingShareController>();
			break;
		case "ProfileSetting":
			root.AddComponent<ImagePicker>();
			Transform list = root.transform.FindChild("listController");
			for (int i = 1; i <= 10; i++) {
				var item = Child(list, "avatar" + i);
				Child(item.transform, "Texture").AddComponent<UITexture>();
				item.AddComponent<ProfileSettingListItem>();
			}
			break;
		case "NoteMat":
			PagePrefab(root).GetComponent<NoteMatPage>();
			break;
		case "NoteFood":
			PagePrefab(root).GetComponent<NoteFoodPage>();
			break;
		case "NoteProc":
			PagePrefab(root).GetComponent<NoteProcPage>();
			break;
		case "NoteCar":
			PagePrefab(root).GetComponent<NoteCarPage>();
			break;
		}
	}

	static GameObject Child(Transform parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	// The object that a controller's field holds is renamed as the scene names it; with no field,
	// a new object.
	static void Button(GameObject root, string field, string name, string message)
	{
		var go = field == null ? Child(root.transform, name) : root.transform.FindChild(field).gameObject;
		go.name = name;
		var button = go.AddComponent<UIButtonMessage>();
		button.target = root;
		button.functionName = message;
	}

	// The page prefab of the notebook book's PageManager: asked for the book's page, its
	// placeholder holds one.
	static GameObject PagePrefab(GameObject root)
	{
		return root.transform.FindChild("m_PageManager").FindChild("pagePrefab").gameObject;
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
				var tab = Find("Tab " + words[1]);
				if (tab != null) {
					tab.SendMessage("OnPress", true);
				}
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

	// A touch, as NGUI delivers it: the object is pressed and released, then gets the message.
	static void Tap(List<string> words)
	{
		var go = Find(words[1]);
		if (go == null) {
			return;
		}
		if (words[2] != "OnPress") {
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}
		go.SendMessage(words[2], words.Count > 3 ? words[3] : null);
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
			// Plain objects and buttons of the scene that the game shows or hides, such as a badge.
			var shown = new List<string>();
			foreach (Transform child in root.transform) {
				var behaviours = child.GetComponentsInChildren<MonoBehaviour>(true);
				if (child.gameObject.activeSelf && (behaviours.Length == 0 || behaviours[0] is UIButtonMessage)) {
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
