using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The map's jobs played through the Example host: the bag, instant fill, check-in and trips, the
/// map view, gifts and the map's other taps. Each starts after the tutorial and opens the map with
/// its menu tab. With no position set the opening check-in fails and its notice is closed first.
/// </summary>
public class MapTests
{
	static readonly string[] OPEN_MAP = { "tap Top OnStartTap", "screen Map", "tap Notify OnOkTap" };

	[Fact]
	public void CollectingCountsDownAndCancelStopsIt()
	{
		using (var run = GameRun.AfterTutorial()) {
			var output = run.Play(Commands(OPEN_MAP, "tap Map OnInstantTap", "show", "tap Notify OnOkTap",
				"tap Map OnCollectTap", "wait 1.1", "show", "wait 1", "show", "tap Map OnCancelTap", "show"));
			var shows = Shows(output);

			Assert.Contains("m_Label: The bag is not being filled now.", shows[0]);
			int first = TimeLabel(shows[1]), second = TimeLabel(shows[2]);
			Assert.InRange(first, 27, 30);
			Assert.True(second < first, "the time label counts down");
			Assert.DoesNotContain("Button Collect", shows[1]);
			Assert.Matches(@"shown: .*m_ButtonCancel", shows[1]);
			// Cancel stops the round; a material that came already waits in the bag to be taken.
			Assert.DoesNotContain("m_TimeLabel", shows[3]);
			Assert.DoesNotContain("m_ButtonCancel", shows[3]);
			Assert.Equal(0, Saved(run, "map_data").GetProperty("list_waiting_mat").GetArrayLength());
		}
	}

	[Fact]
	public void AMaterialArrivesAsAMatObjectAndATapMovesItIntoTheTruck()
	{
		// A bag that the player set collecting earlier, with one material still to come in 3 s.
		var map = NewMap();
		map["list_waiting_mat"] = new[] { new Dictionary<string, object> { { "id", "-1" }, { "remain_time", 3 } } };
		using (var run = FromSave("map_data", map)) {
			var output = run.Play(Commands(OPEN_MAP, "show", "wait 3.5",
				"tap Mat1 OnClick", "tap Mat2 OnClick", "wait 1.3", "show"));
			var shows = Shows(output);

			// The telescope at level 1 finds materials 1 and 2: one of the two objects is there.
			Assert.InRange(TimeLabel(shows[0]), 1, 3);
			var missing = Regex.Matches(output, @"error: no object Mat(\d)");
			Assert.Single(missing);
			string taken = missing[0].Groups[1].Value == "1" ? "2" : "1";
			Assert.Matches(@"shown: .*Button Collect", shows[1]);
			Assert.Equal(1, Saved(run, "truck_data").GetProperty("list_mat").GetProperty(taken).GetInt32());
			Assert.Equal(0, Total(Saved(run, "map_data").GetProperty("list_mat")));
		}
	}

	[Fact]
	public void InstantFillAsksTheGemPriceAndFillsTheBagForGems()
	{
		using (var run = GameRun.AfterTutorial()) {
			var output = run.Play(Commands(OPEN_MAP, "tap Map OnCollectTap", "tap Map OnInstantTap", "show",
				"tap Confirm OnOkTap", "wait 0.2", "show"));
			var shows = Shows(output);

			Assert.Contains("m_Label: Finish now for 1 gems?", shows[0]);
			Assert.Contains("m_LabelGem: 9", shows[1]);
			Assert.DoesNotContain("m_TimeLabel", shows[1]);
			Assert.DoesNotContain("Button Collect", shows[1]);
			// The level-1 bag holds five materials.
			Assert.Equal(5, Total(Saved(run, "map_data").GetProperty("list_mat")));
			Assert.Equal(9, Saved(run, "common_data").GetProperty("gem").GetInt32());
		}
	}

	[Fact]
	public void InstantFillWithTooFewGemsOffersTheGemStore()
	{
		// A player who has spent every gem.
		var common = new Dictionary<string, object> { { "gold", 1000 }, { "gem", 0 }, { "waiting_gold", new int[0] } };
		using (var run = FromSave("common_data", common)) {
			var output = run.Play(Commands(OPEN_MAP, "tap Map OnCollectTap", "tap Map OnInstantTap",
				"tap Confirm OnOkTap", "wait 0.2", "show", "tap Confirm OnOkTap", "wait 0.2", "show"));
			var shows = Shows(output);

			Assert.Contains("[Confirm]\n  m_Label: Not enough gems.", shows[0]);
			Assert.Contains("[GemStore]", shows[1]);
			Assert.Contains("m_TimeLabel", shows[1]);
			Assert.Contains("m_LabelGem: 0", shows[1]);
		}
	}

	[Fact]
	public void CheckInsFillTheFeverMeterPlayTheMovingAnimationAndRecordTheCity()
	{
		using (var run = GameRun.AfterTutorial()) {
			// Opening the map checks in at Tokyo (a first check-in counts 3 km); 0.02 degree north
			// is 2 km more; 0.005 degree further is too close to count as moving.
			var output = run.Play("gps 35.68 139.76 Tokyo \"1-1 Chiyoda\"", "tap Top OnStartTap", "screen Map", "wait 3.5",
				"gps 35.70 139.76 Kawaguchi \"2-2 Honcho\"", "tap Map OnCheckInTap", "screen Shop", "wait 0.3", "show", "wait 3.5", "show",
				"gps 35.705 139.76 Warabi \"3-3 Chuo\"", "tap Map OnCheckInTap", "wait 0.3", "show");
			var shows = Shows(output);
			var map = Saved(run, "map_data");

			// The menu's tabs are not there while the animation plays, so it is not cut short.
			Assert.Contains("[Anime]", shows[0]);
			Assert.Contains("[Map]\n  m_CityLabel: Kawaguchi", shows[1]);
			Assert.DoesNotContain("[Shop]", shows[1]);
			Assert.Matches(@"m_LabelTweet: .*Kawaguchi", shows[1]);
			Assert.Matches(@"\[Menu\][^\[]*shown: .*m_NoteNew", shows[1]);
			Assert.Contains("m_Label: You have not moved far enough.", shows[2]);
			Assert.Equal(5.5, map.GetProperty("current_fever").GetDouble(), 1);
			Assert.Equal("Kawaguchi", map.GetProperty("current_city").GetString());
			Assert.Equal("{\"Tokyo\":1,\"Kawaguchi\":1}", map.GetProperty("list_city").GetRawText());
		}
	}

	[Fact]
	public void AFullMeterStartsATripToACountryAndEveryThirdToTheSpecialOne()
	{
		// A player back at the place of the check-in that filled the meter, before the first trip
		// and before the third.
		foreach (long trips in new long[] { 0, 2 }) {
			var map = NewMap();
			map["current_fever"] = 10.001;
			map["current_city"] = "Tokyo";
			map["list_city"] = new Dictionary<string, int> { { "Tokyo", 1 } };
			map["current_loc"] = new Dictionary<string, double> { { "x", 35.68 }, { "y", 139.76 } };
			using (var run = FromSave("map_data", map, "move_data", Move("Normal", -60, trips))) {
				var output = run.PlayWith("--language en-US", "gps 35.68 139.76 Tokyo \"1-1 Chiyoda\"", "tap Top OnStartTap", "screen Map", "show",
					"tap Map OnFeverTap", "wait 0.3", "show", "wait 3.5", "show");
				var shows = Shows(output);

				Assert.Matches(@"shown: .*m_ButtonFever", shows[0]);
				Assert.Contains("[Anime]", shows[1]);
				Assert.Matches(@"m_Label: Left:5\ds", shows[2]);
				Assert.DoesNotContain("[Notify]", output);
				if (trips == 0) {
					Assert.Matches(@"m_LabelTweet: (Off to|Cooking for new friends in) (Italy|Japan|France|India|Mexico)", shows[2]);
					Assert.Matches(@"shown: .*m_Rainbow", shows[2]);
					// The trip goes on after the phone's language changes.
					Assert.Matches(@"m_Label: Left:\d\ds", run.PlayWith("--language de-DE", "tap Top OnStartTap", "screen Map", "show"));
				} else {
					Assert.Contains("m_CityLabel: Cat Island", shows[2]);
					Assert.Matches(@"m_LabelTweet: (Cat Island!|Everyone here is a cat)", shows[2]);
				}
			}
		}
	}

	[Fact]
	public void ATripSpeedsTheBagUpAndItsEndPlaysTheBackAnimation()
	{
		// A trip to Japan that ends 4 s after the start.
		using (var run = FromSave("move_data", Move("Fever", 4, 1, "2"))) {
			var commands = new List<string>(Commands(OPEN_MAP, "tap Map OnCollectTap", "show"));
			for (int i = 0; i < 8; i++) {
				commands.Add("wait 1");
				commands.Add("show");
			}
			var shows = Shows(run.Play(commands.ToArray()));
			string last = shows[shows.Count - 1];

			// The level-1 bag takes 30 s; a trip finds materials 40% faster.
			Assert.Matches(@"m_Label: Left:0\ds", shows[0]);
			Assert.Equal(18, TimeLabel(shows[0]));
			Assert.Matches(@"m_LabelTweet: .*Japan", shows[0]);
			Assert.Contains(shows, s => s.Contains("[Anime]"));
			Assert.DoesNotContain("Left:", last);
			Assert.Matches(@"shown: .*m_ButtonCheckIn", last);
			Assert.DoesNotContain("Japan", last);
			// The time left is stretched back to the normal pace.
			Assert.True(TimeLabel(last) > TimeLabel(shows.FindLast(s => s.Contains("Left:"))), last);
		}
	}

	[Fact]
	public void CheckInFetchesTheTilesAndKeepsTheMergedMapAndAServerDownTimesOut()
	{
		using (var run = GameRun.AfterTutorial()) {
			var output = run.Play("gps 35.68 139.76 Tokyo \"1-1 Chiyoda\"", "tap Top OnStartTap", "screen Map", "wait 3.5");

			Assert.Contains("log: LanvaRex key received", output);
			// Two rows of three 256-pixel tiles, kept as a PNG under persistentDataPath.
			var merged = File.ReadAllBytes(Path.Combine(run.SaveDir, "MapMerge"));
			Assert.Equal(768, BigEndian(merged, 16));
			Assert.Equal(512, BigEndian(merged, 20));
			Assert.True(File.Exists(Path.Combine(run.SaveDir, "temp_map.png")), "OnLoadMapSuccess kept the map view");

			var down = run.PlayWith("--map-server-down", "gps 35.68 139.76 Tokyo \"1-1 Chiyoda\"", "tap Top OnStartTap",
				"screen Map", "wait 10.5", "show");

			Assert.Contains("error: GetAccessKey have error", down);
			Assert.Contains("[Notify]\n  m_Label: Time is up.", Shows(down)[0]);
		}
	}

	[Fact]
	public void TheGiftComesWhenItsTimerRunsOutAndATapTakesThePrize()
	{
		// The gift is due 2 s after the start.
		using (var run = FromSave("map_data", NewMap(2))) {
			var output = run.Play(Commands(OPEN_MAP, "tap Map OnGiftTap", "show", "wait 3", "tap Map OnGiftTap", "show"));
			var shows = Shows(output);
			var map = Saved(run, "map_data");
			var common = Saved(run, "common_data");

			Assert.DoesNotContain("[Notify]", shows[0]);
			var prize = Regex.Match(shows[1], @"\[Notify\]\n  m_Label: You got (?:(\d+) gems|(\d+) gold|(\w+) x(\d+))!");
			Assert.True(prize.Success, shows[1]);
			if (prize.Groups[1].Success) {
				Assert.Equal(10 + int.Parse(prize.Groups[1].Value), common.GetProperty("gem").GetInt32());
			} else if (prize.Groups[2].Success) {
				Assert.Equal(1000 + int.Parse(prize.Groups[2].Value), common.GetProperty("gold").GetInt32());
			} else {
				Assert.Equal(int.Parse(prize.Groups[4].Value), Total(Saved(run, "truck_data").GetProperty("list_mat")));
			}
			// The next gift is due in a minute (a second may have ticked before the quit).
			Assert.InRange(map.GetProperty("gift").GetProperty("remain_time").GetInt32(), 59, 60);
			Assert.NotEqual("", map.GetProperty("gift").GetProperty("user_name").GetString());
		}
	}

	[Fact]
	public void TheTweetKuroAndGameFeatTapsHideTheTweetShowKuroAndOpenTheAdWall()
	{
		using (var run = GameRun.AfterTutorial()) {
			var output = run.Play(Commands(OPEN_MAP, "show", "tap Map OnTweetTap", "show",
				"tap Map OnGameFeatTap", "tap Map OnKuroTap", "wait 0.2", "show"));
			var shows = Shows(output);

			Assert.Matches(@"\[Map\][^\[]*shown: .*m_Tweet,", shows[0]);
			Assert.DoesNotMatch(@"\[Map\][^\[]*shown: .*m_Tweet,", shows[1]);
			Assert.Contains("ad: wall ad shown", output);
			Assert.Contains("[NekoStatus]", shows[2]);
			Assert.Contains("m_NekoName: Kuro", shows[2]);
		}
	}

	static string[] Commands(string[] first, params string[] then)
	{
		var all = new List<string>(first);
		all.AddRange(then);
		return all.ToArray();
	}

	// What each `show` printed, in order.
	static List<string> Shows(string output)
	{
		var shows = new List<string>();
		foreach (Match m in Regex.Matches(output, @"^> show\n((?:(?!> ).*\n)*)", RegexOptions.Multiline)) {
			shows.Add(m.Groups[1].Value);
		}
		return shows;
	}

	// The bag's time label in seconds ("00:28" is 28).
	static int TimeLabel(string show)
	{
		var m = Regex.Match(show, @"m_TimeLabel: (\d\d):(\d\d)");
		Assert.True(m.Success, show);
		return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
	}

	static int BigEndian(byte[] bytes, int at)
	{
		return (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];
	}

	static int Total(JsonElement counts)
	{
		int total = 0;
		foreach (var count in counts.EnumerateObject()) {
			total += count.Value.GetInt32();
		}
		return total;
	}

	// A saved value: the logic classes keep JSON strings under keys such as "map_data".
	static JsonElement Saved(GameRun run, string key)
	{
		var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(run.SaveDir, "PlayerPrefs.json")));
		return JsonDocument.Parse(prefs.RootElement.GetProperty("Strings").GetProperty(key).GetString()).RootElement;
	}

	// A save after the tutorial that holds the given logic data (key, value, key, value...).
	static GameRun FromSave(params object[] data)
	{
		var run = GameRun.AfterTutorial();
		var strings = new Dictionary<string, string>();
		for (int i = 0; i < data.Length; i += 2) {
			strings[(string)data[i]] = JsonSerializer.Serialize(data[i + 1]);
		}
		var prefs = new Dictionary<string, object> {
			{ "Ints", new Dictionary<string, int> { { "is_first_play", 0 }, { "played_tutorial", 1 } } },
			{ "Strings", strings },
		};
		File.WriteAllText(Path.Combine(run.SaveDir, "PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
		return run;
	}

	// The map of a new game (SelfMap.ToDict's keys).
	static Dictionary<string, object> NewMap(int giftRemainTime = 60)
	{
		return new Dictionary<string, object> {
			{ "bag_level", 1 }, { "telescope_level", 1 }, { "neko_level", 1 },
			{ "list_mat", new Dictionary<string, int>() }, { "list_city", new Dictionary<string, int>() },
			{ "current_city", "" }, { "current_fever", 0 }, { "total_km", 0 }, { "current_loc", null },
			{ "list_waiting_mat", new object[0] }, { "list_loc", new Dictionary<string, object>() },
			{ "gift", new Dictionary<string, object> { { "list_gem_count", new[] { 0, 0, 0 } }, { "remain_time", giftRemainTime }, { "user_name", "" }, { "user_image", "" } } },
		};
	}

	// A move of the given type that began a minute before its end, secondsLeft from now (SelfMove.ToDict's keys).
	// A move under way has had its ticks, which set the map, shop and proc to its pace.
	static Dictionary<string, object> Move(string type, int secondsLeft, long feverCount, string country = "")
	{
		DateTime finish = DateTime.Now.AddSeconds(secondsLeft);
		bool underWay = secondsLeft > 0;
		return new Dictionary<string, object> {
			{ "move_type", type },
			{ "move_start_time", finish.AddSeconds(-60).ToString(CultureInfo.InvariantCulture) },
			{ "move_finish_time", finish.ToString(CultureInfo.InvariantCulture) },
			{ "map_moved", underWay }, { "shop_moved", underWay }, { "proc_moved", underWay },
			{ "moved_countries", country == "" ? new string[0] : new[] { country } },
			{ "fever_count", feverCount }, { "current_country_id", country },
		};
	}
}
