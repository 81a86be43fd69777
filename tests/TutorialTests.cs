using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial of the first play: through the Example host as far as the game's own objects
/// reach, and walked to its end here in this process, where the test puts in the scene content
/// that the waits name (buttons, tabs), as the scenes would hold it.
/// </summary>
public class TutorialTests
{
	[Fact]
	public void TheFirstPlayOpensTheMapWithTheTutorialWhoseStepsFollowThePlayerWhoKeepsPlaying()
	{
		using (var run = new GameRun()) {
			string output = run.Play("tap Story OnSkipTap", "tap Top OnStartTap", "show",
				"tap Map OnKuroTap", "tap Tutorial OnNextTap", "tap NekoStatus OnOkTap", "tap Tutorial OnNextTap", "show",
				"tap Tutorial OnNextTap", "tap Map OnCollectTap", "tap Map OnInstantTap", "tap Confirm OnOkTap", "show",
				"tap Tutorial OnNextTap", "screen Proc", "tap Processor_001 OnClick", "show");
			string[] shows = output.Split("> show");

			Assert.Matches(@"\[Map\][^>]*\[Tutorial\]\s+m_Label: Welcome! We are three cats with a food truck\.", shows[1]);
			// The cat's status covered the talk, so the first tap could not reach it; the second one
			// pages on, and the status popup was closed by its own button.
			Assert.Matches(@"\[Tutorial\]\s+m_Label: First we need materials\. Tap Collect to send out the bag\.", shows[2]);
			Assert.DoesNotContain("[NekoStatus]", shows[2]);
			// The bag filled for a gem: the game moves the walk on to the guide after the wait for
			// "Button Collect" (scene content, not here) and the confirm's "Button Ok".
			Assert.Matches(@"m_LabelGem: 9[^>]*\[Tutorial\]\s+m_Label: The bag is full! Tap the materials to collect them all\.", shows[3]);
			// The next step waits for the scene's "Mat"; the kitchen opens all the same.
			Assert.Matches(@"\[Proc\]\s+Processor_001: Flat Bread 0/1[^>]*\[ProcMake\]\s+m_TimeLabel", shows[4]);
			Assert.DoesNotContain("[Tutorial]", shows[4]);
			Assert.DoesNotContain("exception", output);
		}
	}

	[Fact]
	public void TheGamesStateListIsWalkedToTheEndWhichMarksTheTutorialPlayedAndOpensTheProfileOnce()
	{
		// The objects that other tests of this process left are started first.
		Engine.RunFrame();
		var before = new List<GameObject>(Engine.RootObjects);
		PlayerPrefs.DeleteAll();
		// The first scene's objects that the walk reaches, in the example's order.
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("SceneManager").AddComponent<SceneManager>();
		new GameObject("MapManager").AddComponent<MapManager>();
		new GameObject("ProcManager").AddComponent<ProcManager>();
		new GameObject("TweetManager").AddComponent<TweetManager>();
		new GameObject("SoundManager").AddComponent<SoundManager>();
		new GameObject("SSTutorialManager").AddComponent<SSTutorialManager>();
		new GameObject("RankingManager").AddComponent<RankingManager>();
		new GameObject("SSMapView").AddComponent<SSMapView>();
		int finished = 0;
		SSTutorialManager.Instance.onFinishAllStates += group => finished++;
		// A new game's empty bag, and one material of the first recipe in the truck, so that the
		// kitchen cooks whatever the bag brings.
		SelfMapLogic.Map.ListWaitingMat.Clear();
		SelfMapLogic.Map.ListMat.Clear();
		SelfTruckLogic.AddMat("1", 1, false);
		Engine.RunFrame();
		var talks = new List<string>();
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try {
			// The story skipped, the title's start.
			SceneManager.Instance.Screen(SceneName.TOP);
			Send(SceneName.TOP, "OnStartTap");
			Content(SceneName.MAP, "Button Collect", "Button Instant", "Mat", "Bag Animation");
			Content(SceneName.MENU, "Tab Proc", "Tab Shop");

			Read(talks, 2);
			Touch("Button Collect", () => Send(SceneName.MAP, "OnCollectTap"));
			Read(talks, 1);
			Touch("Button Instant", () => Send(SceneName.MAP, "OnInstantTap"));
			Content(SceneName.CONFIRM, "Button Ok");
			// The confirm's wait moves on when the game fills the bag.
			Touch("Button Ok", () => Send(SceneName.CONFIRM, "OnOkTap"));
			Read(talks, 1);
			// The wait for the bag's materials: the game moves on when they are all in the truck.
			Assert.NotNull(GameObject.Find("Mat").GetComponent<WaitCollectAll>());
			Engine.RunFrame();
			Assert.Equal("Bag Animation", GameObject.Find("Tutorial Arrow").transform.parent.name);
			foreach (MapMat mat in GameObject.Find(SceneName.MAP).GetComponentsInChildren<MapMat>()) {
				mat.SendMessage("OnClick");
			}
			RunUntil(() => SSTutorialManager.Instance.CurrentState is GuideStateData);
			Read(talks, 1);
			Touch("Tab Proc", () => SceneManager.Instance.Screen(SceneName.PROC));
			Content(SceneName.PROC, "Food", "Container Food");
			Read(talks, 1);
			Touch("Processor_001", null);
			Content(SceneName.PROC_MAKE, "Button Make", "Button Instant", "Button Close");
			Read(talks, 1);
			Touch("Button Make", () => Send(SceneName.PROC_MAKE, "Make"));
			Read(talks, 1);
			Touch("Button Instant", () => Send(SceneName.PROC_MAKE, "OnInstantTap"));
			// The confirm's wait moves on when the food is cooked.
			Touch("Button Ok", () => Send(SceneName.CONFIRM, "OnOkTap"));
			Read(talks, 1);
			Touch("Button Close", () => Send(SceneName.PROC_MAKE, "OnCloseTap"));
			Read(talks, 1);
			// The wait for the kitchen's food: the game moves on when it is all in the truck.
			Assert.NotNull(GameObject.Find("Food").GetComponent<WaitCollectAllFood>());
			while (GameObject.Find("Food1") != null) {
				Send("Food1", "OnClick");
				Engine.RunFrame();
			}
			Read(talks, 1);
			Touch("Tab Shop", () => SceneManager.Instance.Screen(SceneName.SHOP));
			Read(talks, 1);
			Touch("ShopSlot1", null);
			Read(talks, 1);
			Touch("LineUpFood1", () => Send("LineUpFood1", "OnTap"));
			Read(talks, 2);

			Assert.Equal(1, finished);
			Assert.Null(SSTutorialManager.Instance.CurrentState);
			Assert.False(SceneManager.Instance.IsTutorial);
			Assert.True(GameManager.Instance.PlayedTutorial);
			Assert.True(SceneManager.Instance.IsSceneActive(SceneName.PROFILE_SETTING));
			SceneManager.Instance.Close();
			Engine.RunFrame();
			Assert.False(SceneManager.Instance.IsSceneActive(SceneName.PROFILE_SETTING));
			Assert.False(SceneManager.Instance.IsSceneActive(SceneName.TUTORIAL));
			Assert.Equal("Flat Bread 3", GameObject.Find("ShopSlot1").GetComponent<UILabel>().text);
		} finally {
			Console.SetOut(console);
			foreach (GameObject root in Engine.RootObjects) {
				if (!before.Contains(root)) {
					UnityEngine.Object.DestroyImmediate(root);
				}
			}
		}
		var expected = new List<string>();
		foreach (string key in new[] { "m1", "m2", "m3", "m4", "m5", "p1", "p2", "p3", "p4", "p5", "p6", "s1", "s2", "s3", "s4" }) {
			expected.Add(Localization.instance.Get(key));
		}
		Assert.Equal(expected, talks);
		Assert.DoesNotContain("exception", printed.ToString());

		// The next start of the game, from what the walk saved: the title leads to the shop.
		using (var run = new GameRun()) {
			Directory.CreateDirectory(run.SaveDir);
			File.Copy(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), Path.Combine(run.SaveDir, "PlayerPrefs.json"));
			string output = run.Play("tap Top OnStartTap", "show");

			Assert.Matches(@"> show\s+\[Menu\][^>]*\[Shop\]", output);
			Assert.DoesNotContain("[Tutorial]", output);
			Assert.DoesNotContain("[ProfileSetting]", output);
		}
	}

	static void Send(string objectName, string message)
	{
		GameObject.Find(objectName).SendMessage(message);
	}

	/// <summary>Scene content of the open scene: plain objects of these names under its root.</summary>
	static void Content(string sceneName, params string[] names)
	{
		Transform root = GameObject.Find(sceneName).transform;
		foreach (string name in names) {
			if (root.FindChild(name) == null) {
				new GameObject(name).transform.parent = root;
			}
		}
		Engine.RunFrame();
	}

	/// <summary>The current guide's talks as the tutorial popup shows them, each tapped on.</summary>
	static void Read(List<string> talks, int count)
	{
		for (int i = 0; i < count; i++) {
			Engine.RunFrame();
			GameObject popup = GameObject.Find(SceneName.TUTORIAL);
			talks.Add(popup.GetComponentInChildren<UILabel>().text);
			popup.SendMessage("OnNextTap");
		}
		Engine.RunFrame();
	}

	/// <summary>
	/// A touch on the object that the current wait is on: NGUI's press and click reach the wait,
	/// then the object does what the scene's button does.
	/// </summary>
	static void Touch(string objectName, Action button)
	{
		GameObject target = GameObject.Find(objectName);
		Assert.NotNull(target.GetComponent<WaitState>());
		target.SendMessage("OnPress", true);
		target.SendMessage("OnPress", false);
		target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		if (button != null) {
			button();
		}
		Engine.RunFrame();
	}

	static void RunUntil(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < 3) {
			Thread.Sleep(20);
			Engine.RunFrame();
		}
		Assert.True(done());
	}
}
