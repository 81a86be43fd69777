using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Settings, profile, sharing, the bonuses, reminders and ads, played through the Example host.
/// </summary>
public class SettingsTests
{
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
	public void APresetAvatarAndATypedNameReachTheRankingServiceAndTheReopenedProfile()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.Play("tap Top OnStartTap", "tap Menu OnSettingTap", "tap Setting OnAvatarTap",
				"type input Tama", "tap avatar3 OnClick", "tap ProfileSetting OkButtonTap", "wait 0.5", "show",
				"tap Setting OnAvatarTap", "wait 0.5");

			// The preset picture is copied out of the data folder into the save folder, and the copy is sent.
			Assert.Matches(@"OkButtonTap\s+log: Read size of upload image\s+log: Width: 64[^>]*> wait 0.5\s+log: Avatar from stream: avatar updated", output);
			Assert.DoesNotContain("[ProfileSetting]", output);
			Assert.Matches(@"> tap Setting OnAvatarTap\s+[^>]*log: Tama\s+log: Load icon from: " + Regex.Escape(Path.Combine(run.SaveDir, "avatar.png")) + @"\s+> wait", output);
		}
	}

	[Fact]
	public void TheShareButtonsPayAGemEachOnceADayAndLineOpensItsLink()
	{
		using (var run = GameRun.AfterTutorial()) {
			// The map, opened before, marks the shares on its icons.
			string output = run.Play("tap Top OnStartTap", "screen Map", "tap Notify OnOkTap", "tap Menu OnSettingTap",
				"tap Share OnFbClick", "tap Share OnTwClick", "tap Notify OnOkTap", "show",
				"tap Share OnFbClick", "tap Share OnTwClick", "tap Share OnLineClick", "show");
			string[] shows = Regex.Split(output, "> show");

			Assert.Matches(@"OnFbClick\s+facebook: logged in\s+facebook: share dialog posted: .*description=Our cats run a food truck!", shows[0]);
			Assert.Matches(@"twitter: logged in[\s\S]*twitter: posted with a \d+ byte image: Our cats run a food truck!", shows[0]);
			Assert.Contains("m_LabelGem: 12", shows[1]);
			// Logged in already: the second shares post at once, and pay nothing on the same day.
			Assert.DoesNotContain("logged in", shows[1]);
			Assert.Matches(@"facebook: share dialog posted:[\s\S]*twitter: posted with", shows[1]);
			Assert.Contains("m_LabelGem: 12", shows[2]);
			Assert.Contains("open url: http://line.naver.jp/R/msg/text/?Our%20cats%20run%20a%20food%20truck%21%20%23CatFoodTruck%20https%3A%2F%2Fexample.com%2Fapp", shows[1]);
			Assert.DoesNotContain("exception", output);
		}
	}

	[Fact]
	public void AnotherAppsLinkPaysItsBonusOnceThenShowsTheRefusal()
	{
		using (var run = GameRun.AfterTutorial()) {
			// The game's own URL scheme, as the other app's link names it.
			string scheme = (string)typeof(SchemeManager).GetField("SCHEME", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			string[] everyday = { "pause", "tap SchemeManager SetScheme " + scheme, "tap SchemeManager SetHost everyday",
				"tap SchemeManager SetPath /5", "tap SchemeManager SetFragment otherapp", "resume", "wait 0.3", "show", "tap Notify OnOkTap" };
			string[] onetime = { "pause", "tap SchemeManager SetScheme " + scheme, "tap SchemeManager SetHost onetime",
				"tap SchemeManager SetPath /50", "tap SchemeManager SetFragment otherapp", "resume", "wait 0.3", "show" };
			var commands = new System.Collections.Generic.List<string> { "tap Top OnStartTap" };
			commands.AddRange(everyday);
			commands.AddRange(everyday);
			commands.AddRange(onetime);
			// A link naming another app is refused too: anyone can write the name.
			commands.Add("tap Notify OnOkTap");
			string[] onetimeFromAnother = (string[])onetime.Clone();
			onetimeFromAnother[4] = "tap SchemeManager SetFragment anotherapp";
			commands.AddRange(onetimeFromAnother);
			string[] shows = Regex.Split(run.Play(commands.ToArray()), "> show");

			Assert.Matches(@"m_LabelGem: 15[\s\S]*\[Notify\]\s+m_Label: 5にゃんコインゲット", shows[1]);
			Assert.Matches(@"m_LabelGem: 15[\s\S]*\[Notify\]\s+m_Label: このボーナスは1日1度までです。", shows[2]);
			// The one-time bonus is capped at 20.
			Assert.Matches(@"m_LabelGem: 35[\s\S]*\[Notify\]\s+m_Label: 20にゃんコインゲット", shows[3]);
			Assert.Matches(@"m_LabelGem: 35[\s\S]*\[Notify\]\s+m_Label: このボーナスは1度しかもらえませんよ。", shows[4]);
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
