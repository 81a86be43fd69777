using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The tutorial of the first play, played through the Example host from a fresh save on its
/// intended path: each talk read, then the button, tab or item that it points at tapped.
/// </summary>
public class TutorialTests
{
	[Fact]
	public void ANewPlayerIsWalkedThroughGatheringCookingAndSellingToTheProfile()
	{
		var commands = new List<string> { "tap Story OnSkipTap", "tap Top OnStartTap" };
		Read(commands, 2);
		commands.Add("tap \"Button Collect\" OnClick");
		Read(commands, 1);
		commands.AddRange(new[] { "tap \"Button Instant\" OnClick", "tap \"Button Ok\" OnClick", "wait 0.3" });
		Read(commands, 1);
		// The bag's five materials, of kinds 1 and 2, each flown into the truck before the next tap.
		for (int i = 0; i < 5; i++) {
			commands.AddRange(new[] { "tap Mat1 OnClick", "tap Mat2 OnClick", "wait 1.3" });
		}
		Read(commands, 1);
		commands.Add("screen Proc");
		Read(commands, 1);
		commands.Add("tap Processor_001 OnClick");
		Read(commands, 1);
		commands.Add("tap \"Button Make\" OnClick");
		Read(commands, 1);
		commands.AddRange(new[] { "tap \"Button Instant\" OnClick", "tap \"Button Ok\" OnClick", "wait 0.3" });
		Read(commands, 1);
		commands.Add("tap \"Button Close\" OnClick");
		Read(commands, 1);
		commands.AddRange(new[] { "tap Food1 OnClick", "tap Food1 OnClick", "tap Food1 OnClick", "wait 0.3" });
		Read(commands, 1);
		commands.Add("screen Shop");
		Read(commands, 1);
		commands.Add("tap ShopSlot1 OnClick");
		Read(commands, 1);
		commands.Add("tap LineUpFood1 OnTap");
		Read(commands, 2);
		commands.Add("show");

		using (var run = new GameRun()) {
			string output = run.Play(commands.ToArray());

			var talks = new List<string>();
			foreach (Match talk in Regex.Matches(output, @"\[Tutorial\]\s+m_Label: (.*)")) {
				talks.Add(talk.Groups[1].Value);
			}
			var expected = new List<string>();
			foreach (string key in new[] { "m1", "m2", "m3", "m4", "m5", "p1", "p2", "p3", "p4", "p5", "p6", "s1", "s2", "s3", "s4" }) {
				expected.Add(Localization.instance.Get(key));
			}
			Assert.Equal(expected, talks);
			Assert.Matches(@"> show\s+\[Menu\][^>]*\[Shop\]\s+ShopSlot1: Flat Bread 3[^>\[]*\[ProfileSetting\][^>]*> quit", output);
			var ints = JsonDocument.Parse(File.ReadAllText(Path.Combine(run.SaveDir, "PlayerPrefs.json"))).RootElement.GetProperty("Ints");
			Assert.Equal(1, ints.GetProperty("played_tutorial").GetInt32());
			Assert.Equal(1, ints.GetProperty("showed_avatar_popup").GetInt32());
			Assert.DoesNotContain("exception", output);
		}
	}

	/// <summary>The talks of a guide, each looked at and tapped on.</summary>
	static void Read(List<string> commands, int count)
	{
		for (int i = 0; i < count; i++) {
			commands.Add("show");
			commands.Add("tap Tutorial OnNextTap");
		}
	}
}
