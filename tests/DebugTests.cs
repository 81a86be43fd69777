using Xunit;

/// <summary>
/// The developer's debug panels (the example adds them with --debug), their buttons clicked with
/// `click CAPTION` (`#N`: the Nth button bearing a caption that several panels share).
/// </summary>
public class DebugTests
{
	[Fact]
	public void GoldAndGemButtonsFillTheWallet()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.PlayWith("--debug", "tap Top OnStartTap", "click GOLD + 1000000", "click Gem + 1", "show");

			Assert.Matches(@"> show\s+\[Menu\]\s+m_LabelGold: 1,001,000\s+m_LabelGem: 11", output);
		}
	}

	[Fact]
	public void MovingAndFeverButtonsSendTheTruckOffAsTheMapShows()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.PlayWith("--debug", "tap Top OnStartTap", "click MOVING", "screen Map", "show",
				"click FEVER", "screen Shop", "screen Map", "show");

			string moving = output.Substring(output.IndexOf("> click MOVING"), output.IndexOf("> click FEVER") - output.IndexOf("> click MOVING"));
			Assert.Matches(@"m_LabelTweet: (First time in|New town, new customers in)", moving);
			string fever = output.Substring(output.IndexOf("> click FEVER"));
			Assert.Matches(@"m_LabelTweet: (Off to|Cooking for new friends in) (Italy|Japan|France|India|Mexico)", fever);
			Assert.Matches(@"m_Label: Left:[0-9]+s", fever);
		}
	}

	[Fact]
	public void GoProcOpensTheKitchenButNotWhileTheTruckAnimeRuns()
	{
		using (var run = GameRun.AfterTutorial()) {
			// A place to check in at: opening the map then sends the truck there, with its anime.
			string output = run.PlayWith("--debug", "tap Top OnStartTap", "click Go Proc", "show",
				"gps 35.68 139.76 \"Tokyo\" \"Chiyoda 1\"", "screen Map", "click Go Proc", "show");

			string first = output.Substring(0, output.IndexOf("> gps"));
			Assert.Matches(@"> show[^>]*\[Proc\]", first);
			Assert.DoesNotContain("[Shop]", first.Substring(first.IndexOf("> show")));
			string duringAnime = output.Substring(output.LastIndexOf("> show"));
			Assert.Contains("[Anime]", duringAnime);
			Assert.DoesNotContain("[Proc]", duringAnime);
		}
	}

	[Fact]
	public void MaterialButtonsLevelKuroUpOnTheMap()
	{
		using (var run = GameRun.AfterTutorial()) {
			// No place from the phone: the map tells so first.
			string output = run.PlayWith("--debug", "tap Top OnStartTap", "screen Map", "tap Notify OnOkTap",
				"click MAT1 +10", "show", "tap NekoLevelUp OnOkTap",
				"click Up", "click Add 10 Mat of 2", "click Down", "click Add 10 Mat of 1", "show");

			string first = output.Substring(output.IndexOf("> click MAT1"), output.IndexOf("> tap NekoLevelUp") - output.IndexOf("> click MAT1"));
			Assert.Matches(@"shown: m_NoteNew", first);
			Assert.Matches(@"\[NekoLevelUp\]\s+m_LabelLevelUp: Kuro leveled up!\s+m_LabelSpeed: [^\n]+\s+m_LabelQuantity: 5/5", first);
			// Level 3 asks for ten of material 1 and five of material 2.
			string second = output.Substring(output.IndexOf("> click Up"));
			Assert.Matches(@"\[NekoLevelUp\]\s+m_LabelLevelUp: Kuro leveled up![^>]*m_LabelQuantity: 10/10[^>]*m_LabelQuantity: 5/5", second);
		}
	}

	[Fact]
	public void TestDataSavesAProcessorRecordThatTheNextStartLoads()
	{
		// After the tutorial: a first play wipes the save at the start.
		using (var run = GameRun.AfterTutorial()) {
			string saved = run.PlayWith("--debug", "click Button 1");
			string loaded = run.PlayWith("--debug", "click Button 2");

			Assert.Contains("log: Save Proc: {", saved);
			Assert.Contains("\"list_recipe\":[{\"id\":\"1\",\"remain_time\":7},{\"id\":\"2\",\"remain_time\":15}]", saved);
			Assert.Matches(@"log: Load proc: \{[^\n]*""remain_time"":7[^\n]*\s+log: 7\s", loaded);
		}
	}
}
