using System;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Settings, profile, the bonuses, reminders and ads, played through the Example host; the parts
/// that rest on scene content (the share buttons' controller, the preset avatars) are run here in
/// this process.
/// </summary>
public class SettingsTests
{
	/// <summary>The lines that the game and the stand-ins print while the action runs.</summary>
	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	/// <summary>The scene manager as the first scene holds it, started (it opens its first screen).</summary>
	static void StartSceneManager()
	{
		if (SceneManager.Instance == null) {
			new GameObject("SceneManager").AddComponent<SceneManager>();
		}
		Engine.RunFrame();
	}

	[Fact]
	public void SettingsSwitchesAreKeptHelpStoriesAndTermsOpenAndARecommendedAppPaysOnce()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.Play("tap Top OnStartTap", "tap Menu OnSettingTap",
				"tap Setting OnRankingTap", "tap m_SwitchBGM_Android OnClick", "tap Setting OnRankingTap",
				"tap m_SwitchSE_Android OnClick", "tap Setting OnRankingTap",
				"tap m_SwitchSE_Android OnClick", "tap m_SwitchBGM_Android OnClick", "tap Setting OnRankingTap",
				"tap m_SwitchSE_Android OnClick", "tap m_SwitchFb_Android OnClick",
				"tap Setting OnHelpTap", "tap m_PageManager OnNextButtonClick", "wait 0.3", "show", "tap Help OnCloseTap",
				"tap Setting OnStoryTap", "show", "tap PreStory OnCloseTap",
				"tap Setting OnTermTap", "tap Setting OnTermCloseTap",
				"tap Item_001 OnTap", "tap Item_001 OnTap", "show");

			// A tap sounds its effect; the ranking reaches the phone's Java side.
			Assert.Matches(@"> tap Setting OnRankingTap\s+sound: seBtn\s+java: com\.kayac\.lobi\.sdk\.ranking\.unity\.LobiRankingBridge\.presentRanking\(\)", output);
			// The music switch off stops the track, and taps still sound; the effect switch off
			// silences them; both on again play the track again, and taps sound.
			Assert.Matches(@"> tap m_SwitchBGM_Android OnClick\s+sound: stop bgmMenu\s+> tap Setting OnRankingTap\s+sound: seBtn\s", output);
			Assert.Matches(@"> tap m_SwitchSE_Android OnClick\s+> tap Setting OnRankingTap\s+java: ", output);
			Assert.Matches(@"> tap m_SwitchBGM_Android OnClick\s+sound: play bgmMenu\s+> tap Setting OnRankingTap\s+sound: seBtn\s", output);
			Assert.Contains("facebook: logged in", output);
			Assert.Matches(@"\[Help\]\s+m_LabelCount: 2/6", output);
			Assert.Matches(@"\[PreStory\]\s+m_Label: 1\.Setting Off", output);
			Assert.Contains("web view: show http://terms.example/app_terms_android", output);
			Assert.Contains("web view: hide http://terms.example/app_terms_android", output);
			// Both taps open the store link; only the first pays its 3 gems.
			Assert.Equal(2, Regex.Matches(output, "open url: https://example.com/apps/1").Count);
			Assert.Matches(@"m_LabelGem: 13[^>]*> quit", output);
			var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(run.SaveDir, "PlayerPrefs.json"))).RootElement;
			Assert.Equal(1, prefs.GetProperty("Ints").GetProperty("sound_mute_se").GetInt32());
		}
	}

	[Fact]
	public void TheProfileRefusesABlankNameThenAMissingPicture()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.Play("tap Top OnStartTap", "tap Menu OnSettingTap", "tap Setting OnAvatarTap",
				"tap ProfileSetting OkButtonTap", "type input Tama", "tap ProfileSetting OkButtonTap", "show");

			Assert.Matches(@"OkButtonTap\s+alert: : Please enter a name\. \[ok\]", output);
			Assert.Matches(@"OkButtonTap\s+alert: : Please choose a picture\. \[ok\]", output);
			Assert.Matches(@"\[ProfileSetting\][^>]*> quit", output);
		}
	}

	[Fact]
	public void APickedAvatarAndATypedNameAreSentToTheRankingServiceAndTheProfileCloses()
	{
		StartSceneManager();
		if (RankingManager.instance == null) {
			new GameObject("RankingManager").AddComponent<RankingManager>();
		}
		SceneManager.Instance.PopUp("ProfileSetting");
		var profile = GameObject.Find("ProfileSetting").GetComponent<ProfileSettingController>();
		// A preset avatar is scene content: one item with its "Texture" child, put under the list
		// and numbered as the list's Awake numbers the items that the scene holds.
		var item = new GameObject("avatar1");
		new GameObject("Texture").AddComponent<UITexture>().transform.parent = item.transform;
		item.transform.parent = profile.listController.transform;
		item.AddComponent<ProfileSettingListItem>().Set(profile.listController, 0);
		Engine.RunFrame();

		item.SendMessage("OnClick");
		profile.input.value = "Tama";
		profile.gameObject.SendMessage("OkButtonTap");
		for (int i = 0; i < 5; i++) {
			Engine.RunFrame();
		}
		MM.Order saved = null;
		RankingManager.instance.Request(data => saved = data.result.self_order, null);
		Engine.RunFrame();

		Assert.Equal("Tama", saved.name);
		// The preset picture is copied out of the data folder, and the copy is sent.
		Assert.Equal(Application.persistentDataPath + "avatar.png", saved.icon);
		Assert.False(SceneManager.Instance.IsSceneActive("ProfileSetting"));
	}

	[Fact]
	public void TheSettingsShareButtonsLogInPostAndPayTheShareBonusOnceADay()
	{
		StartSceneManager();
		// The share buttons' controller is scene content of Setting: here it is put on an object
		// of its own, beside the first scene's SchemeManager, which pays the bonus and then marks
		// it on the share icons of the map (a screen the player has opened before; it needs the
		// first scene's TweetManager).
		new GameObject("SchemeManager").AddComponent<SchemeManager>();
		if (TweetManager.Instance == null) {
			new GameObject("TweetManager").AddComponent<TweetManager>();
		}
		var share = new GameObject("SettingShare");
		share.AddComponent<SettingShareController>();
		Application.LoadLevelAdditive(SceneName.MAP);
		Engine.RunFrame();
		long gems = SelfCommonLogic.Common.Gem;

		string first = Printed(() => {
			share.SendMessage("OnFbClick");
			share.SendMessage("OnTwClick");
		});
		Assert.Equal(gems + 2, SelfCommonLogic.Common.Gem);
		string again = Printed(() => {
			share.SendMessage("OnFbClick");
			share.SendMessage("OnTwClick");
			share.SendMessage("OnLineClick");
		});
		string icons = GameObject.Find("sprFacebookButton").GetComponent<UISprite>().spriteName + " " + GameObject.Find("sprTwitterButton").GetComponent<UISprite>().spriteName;
		// The map stays out of the other tests run in this process.
		GameObject.DestroyImmediate(GameObject.Find(SceneName.MAP));

		Assert.Matches(@"^facebook: logged in\s+facebook: share dialog posted: .*description=Our cats run a food truck!", first);
		Assert.Matches(@"twitter: logged in[\s\S]*twitter: posted with a \d+ byte image: Our cats run a food truck!", first);
		// Logged in already: the second shares post at once, and pay nothing on the same day.
		Assert.DoesNotContain("logged in", again);
		Assert.Matches(@"facebook: share dialog posted:[\s\S]*twitter: posted with", again);
		Assert.Equal(gems + 2, SelfCommonLogic.Common.Gem);
		Assert.Equal("btn-facebook btn-twitter", icons);
		Assert.Contains("open url: http://line.naver.jp/R/msg/text/?Our%20cats%20run%20a%20food%20truck%21%20%23CatFoodTruck%20https%3A%2F%2Fexample.com%2Fapp", again);
		Assert.DoesNotContain("exception", first + again);
	}

	[Fact]
	public void AnotherAppsLinkPaysItsBonusOnceThenShowsTheRefusal()
	{
		using (var run = GameRun.AfterTutorial()) {
			string[] everyday = { "pause", "tap SchemeManager SetScheme kochineko", "tap SchemeManager SetHost everyday",
				"tap SchemeManager SetPath /5", "tap SchemeManager SetFragment otherapp", "resume", "wait 0.3", "show", "tap Notify OnOkTap" };
			string[] onetime = { "pause", "tap SchemeManager SetScheme kochineko", "tap SchemeManager SetHost onetime",
				"tap SchemeManager SetPath /50", "tap SchemeManager SetFragment otherapp", "resume", "wait 0.3", "show" };
			var commands = new System.Collections.Generic.List<string> { "tap Top OnStartTap" };
			commands.AddRange(everyday);
			commands.AddRange(everyday);
			commands.AddRange(onetime);
			string[] shows = Regex.Split(run.Play(commands.ToArray()), "> show");

			Assert.Matches(@"m_LabelGem: 15[\s\S]*\[Notify\]\s+m_Label: 5にゃんコインゲット", shows[1]);
			Assert.Matches(@"m_LabelGem: 15[\s\S]*\[Notify\]\s+m_Label: このボーナスは1日1度までです。", shows[2]);
			// The one-time bonus is capped at 20.
			Assert.Matches(@"m_LabelGem: 35[\s\S]*\[Notify\]\s+m_Label: 20にゃんコインゲット", shows[3]);
		}
	}

	[Fact]
	public void RemindersAreScheduledForWhatIsUnderWayOpenTheirScreenAndStopWhenTurnedOff()
	{
		// A save of a player who has started cooking (a recipe with 600 s to go) and selling (two
		// foods of 300 s each); the bag is not filling.
		using (var run = GameRun.AfterTutorial(
			"proc_data", "{\"level\":1,\"neko_level\":1,\"list_food\":{},\"list_proc\":{\"1\":{\"id\":\"1\",\"total_food\":0,\"level\":1,\"list_recipe\":[{\"id\":\"1\",\"remain_time\":600}]}}}",
			"shop_data", "{\"level\":1,\"neko_level\":1,\"waiting_gold\":0,\"total_gold\":0,\"list_food\":{\"1\":{\"id\":\"1\",\"remain_time\":[300,300]}}}")) {
			string output = run.Play("tap Top OnStartTap", "screen Map", "pause", "reminder 1", "resume", "show",
				"tap Menu OnSettingTap", "tap m_SwitchPush_Android OnClick", "pause");

			Assert.Matches(@"> pause\s+reminder scheduled #\d+ in (600|59\d)s: All the food is cooked\.\s+reminder scheduled #\d+ in (600|59\d)s: All the food is sold\.\s+reminder scheduled #20 ", output);
			Assert.DoesNotContain("The bag is full", output);
			Assert.Matches(@"> resume\s+reminders cancelled\s+> show[^>]*\[Proc\]", output);
			Assert.Matches(@"m_SwitchPush_Android OnClick\s+> pause\s+> quit", output);
		}
	}

	[Fact]
	public void TheIconAdIsAddedOnceAndHiddenWhileSomethingCoversTheSettings()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.Play("tap Top OnStartTap", "tap Menu OnSettingTap", "tap Setting OnHelpTap", "tap Help OnCloseTap",
				"tap Setting OnCloseTap", "show", "tap Menu OnSettingTap");

			Assert.Matches(@"OnSettingTap\s+(sound: .*\s+)*ad: icon ad \S+ added at [^>]*> tap Setting OnHelpTap\s+(sound: .*\s+)*ad: icon ad 0 hidden", output);
			Assert.Matches(@"> tap Help OnCloseTap\s+(sound: .*\s+)*ad: icon ad 0 shown\s+> tap Setting OnCloseTap\s+(sound: .*\s+)*ad: icon ad 0 hidden", output);
			Assert.DoesNotContain("[Setting]", output);
			Assert.Matches(@"show[^>]*> tap Menu OnSettingTap\s+(sound: .*\s+)*ad: icon ad 0 shown", output);
		}
	}
}
