/*
 * Drives the game through GameRun with scripted commands and checks the printed output against
 * regular expressions. Each test starts from a fresh save (new GameRun) or from a finished
 * tutorial (GameRun.AfterTutorial, optionally given save keys with JSON values). Assertions that
 * concern one step search from that command's echoed "> " line onward, so earlier screens cannot
 * satisfy them.
 */
using Xunit;

/// <summary>
/// Starting, saving, the menu and the popups, played through the Example host.
/// </summary>
public class StartTests
{
	[Fact]
	public void FirstStartPlaysTheStoryThenTheTitleLeadsToTheTutorialMap()
	{
		// A fresh save has not seen the story yet, so the first show lists Story.
		using (var run = new GameRun()) {
			string output = run.Play("show", "tap Story OnSkipTap", "show", "tap Top OnStartTap", "show");

			Assert.Matches(@"> show\s+\[Story\]", output);
			Assert.Matches(@"> tap Story OnSkipTap[^>]*> show\s+\[Top\]", output);
			Assert.Matches(@"> tap Top OnStartTap[^>]*> show\s+\[Menu\][\s\S]*\[Map\][\s\S]*\[Tutorial\]", output);
		}
	}

	[Fact]
	public void AfterTheTutorialTheTitleOpensStraightAwayAndLeadsToTheShop()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.Play("show", "tap Top OnStartTap", "show");

			Assert.Matches(@"> show\s+\[Top\]", output);
			Assert.DoesNotContain("[Story]", output);
			Assert.Matches(@"> tap Top OnStartTap[^>]*> show\s+\[Menu\][\s\S]*\[Shop\]", output);
		}
	}

	[Fact]
	public void ProgressSavedOnPauseComesBackOnTheNextStart()
	{
		// Gold that the shop left waiting is taken into the wallet at the start.
		using (var run = GameRun.AfterTutorial("common_data", "{\"gold\":1000,\"gem\":10,\"waiting_gold\":[50]}")) {
			// The pause is played on its own, so the next Play starts from what the pause saved:
			// 1,000 gold plus 50 waiting shows as 1,050.
			run.PlayUntilKilled("pause");
			string output = run.Play("tap Top OnStartTap", "show");

			Assert.Contains("m_LabelGold: 1,050", output);
		}
	}

	[Fact]
	public void TheMenuStaysOverTheScreensWithTheWalletAndTheNotebookBadge()
	{
		// A notebook whose materials book has something new.
		using (var run = GameRun.AfterTutorial("note_data", "{\"list_new\":[true,false,false,false,false,false],\"list_achievement\":{}}")) {
			string output = run.Play("tap Top OnStartTap", "screen Map", "show");

			Assert.Matches(@"> show\s+\[Menu\]\s+m_LabelGold: 1,000\s+m_LabelGem: 10\s+shown: [^\n]*m_NoteNew", output);
			Assert.Matches(@"> screen Map[^>]*> show[^>]*\[Map\]", output);
			// The shop opened by the start must be gone once the map screen replaces it.
			Assert.DoesNotContain("[Shop]", output.Substring(output.IndexOf("> screen Map")));
		}
	}

	[Fact]
	public void ANoticeClosesOnOkAndAConfirmClosesOnCancelWithoutItsAction()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.Play("tap Top OnStartTap", "screen Map", "tap Notify OnOkTap", "tap Map OnInstantTap", "tap Notify OnOkTap", "show",
				"tap Map OnCollectTap", "tap Map OnInstantTap", "tap Confirm OnCancelTap", "show");

			// Both notices are closed with OK before the show, so no Notify may appear from here
			// on.
			string afterNotify = output.Substring(output.IndexOf("> tap Map OnInstantTap"));
			Assert.Matches(@"> show\s+\[Menu\][^>]*\[Map\]", afterNotify);
			Assert.DoesNotContain("[Notify]", afterNotify);
			// The cancelled confirm leaves the gems at their starting 10, so its action did not
			// run.
			string afterCancel = output.Substring(output.IndexOf("> tap Confirm OnCancelTap"));
			Assert.DoesNotContain("[Confirm]", afterCancel);
			Assert.Contains("m_LabelGem: 10", afterCancel);
			Assert.Contains("m_TimeLabel", afterCancel);
		}
	}
}
