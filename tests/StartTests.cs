using Xunit;

/// <summary>
/// Starting, saving, the menu and the popups, played through the Example host.
/// </summary>
public class StartTests
{
	[Fact]
	public void FirstStartPlaysTheStoryThenTheTitleLeadsToTheTutorialMap()
	{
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
}
