using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// The store's upgrades, the gem store and the notebook, played through the Example host; the
/// part that a test in its own process cannot reach (the billing stand-in's owned purchase) is
/// run here in this process.
/// </summary>
public class StoreTests
{
	/// <summary>
	/// A run after the tutorial whose save also holds the given logic data: each property is a
	/// key of the save and its value the object that the logic class keeps there as JSON.
	/// </summary>
	static GameRun AfterTutorialWith(object data)
	{
		var run = GameRun.AfterTutorial();
		var strings = new Dictionary<string, string>();
		foreach (var property in data.GetType().GetProperties()) {
			strings[property.Name] = JsonSerializer.Serialize(property.GetValue(data));
		}
		var prefs = new { Ints = new { is_first_play = 0, played_tutorial = 1 }, Strings = strings };
		File.WriteAllText(Path.Combine(run.SaveDir, "PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
		return run;
	}

	[Fact]
	public void UpgradesAreBoughtWithGoldAndTheMapPlaysThem()
	{
		// A new game's 1,000 gold: bag 200, processor 200, then the car (600) that needs both.
		using (var run = GameRun.AfterTutorial()) {
			string output = run.Play("tap Top OnStartTap", "screen Store", "show",
				"tap Store OnBagTap", "tap Confirm OnOkTap", "show",
				"screen Store", "tap Store OnProcTap", "tap Confirm OnOkTap", "show",
				"tap Store OnCarTap", "tap Confirm OnOkTap", "wait 1.5", "show", "tap Story OnSkipTap");

			Assert.Matches(@"\[Store\]\s+m_LabelBag: Level 1 to 2: 200 gold\s+m_LabelTelescope: Level 1 to 2: 300 gold\s+m_LabelCar: Level 1 to 2: 600 gold\s+m_LabelProc: Level 1 to 2: 200 gold", output);
			// The map opens playing the bag's upgrade and holds its automatic check-in.
			Assert.Matches(@"animation: m_BagAnimation plays Shake\s+> show\s+\[Menu\]\s+m_LabelGold: 800[^>]*\[Map\][^>\[]*> screen Store", output);
			Assert.Matches(@"m_LabelGold: 600[^>]*m_LabelBag: Level 2 to 3: 500 gold[^>]*m_LabelProc: Level 2 to 3: 500 gold", output);
			// The car's upgrade also opens the story pages it unlocks; level 2 asks for a review.
			Assert.Matches(@"animation: m_MapCar plays Shake[^>]*> wait 1.5\s+(sound: .*\s+)*> show\s+\[Menu\]\s+m_LabelGold: 0[^>]*\[Map\][^>]*\[Story\]", output);
			Assert.Matches(@"> tap Story OnSkipTap\s+(sound: .*\s+)*review prompt: Cat Food Truck", output);
		}
	}

	[Fact]
	public void EachRefusedUpgradeIsToldWithItsNoticeAndCostsNothing()
	{
		// Saved progress: every processor bought, 200 gold left.
		var save = new {
			common_data = new { gold = 200, gem = 10, waiting_gold = new int[0] },
			proc_data = new { level = 4, neko_level = 1, list_food = new { }, list_proc = new { } },
		};
		using (var run = AfterTutorialWith(save)) {
			string output = run.Play("tap Top OnStartTap", "screen Store",
				"tap Store OnProcTap", "tap Confirm OnOkTap", "show", "tap Notify OnOkTap",
				"tap Store OnTelescopeTap", "tap Confirm OnOkTap", "show", "tap Notify OnOkTap",
				"tap Store OnCarTap", "tap Confirm OnOkTap", "show");

			Assert.Contains("m_LabelProc: Sold out", output);
			Assert.Matches(@"m_LabelGold: 200[^>]*\[Notify\]\s+m_Label: You have all the processors\.", output);
			Assert.Matches(@"m_LabelGold: 200[^>]*\[Notify\]\s+m_Label: Not enough gold\.", output);
			Assert.Matches(@"m_LabelGold: 200[^>]*\[Notify\]\s+m_Label: Upgrade the bag, telescope and processors first\.", output);
			Assert.DoesNotContain("[Map]", output);
		}
	}

	[Fact]
	public void TheGemStoreListsTheProductsAndAnUnpaidPurchaseAddsNoGems()
	{
		using (var run = GameRun.AfterTutorial()) {
			string output = run.Play("tap Top OnStartTap", "tap Menu OnGemBuyTap", "show", "tap Item_001 OnBuyClick", "show");

			Assert.Matches(@"\[GemStore\]\s+m_LabelGem: Gems x10\s+m_LabelPrice: \S+\s+m_LabelGem: Gems x30\s+m_LabelPrice: \S+(\s+m_LabelGem: Gems x\d+\s+m_LabelPrice: \S+){3}\s+> tap", output);
			Assert.Matches(@"> tap Item_001 OnBuyClick\s+billing: purchase of gem_pack_02 failed[^>]*> show\s+\[Menu\]\s+m_LabelGold: 1,000\s+m_LabelGem: 10\s", output);
		}
	}

	[Fact]
	public void AnInventoryQueryGrantsAPendingPurchaseOnceAndAFailedOneClosesTheStoreWithTheNetworkNotice()
	{
		if (GameManager.Instance == null) {
			new GameObject("GameManager").AddComponent<GameManager>();
		}
		// Paid in an earlier run but not granted yet: marked pending, and owned at the store.
		PlayerPrefs.SetString("gem_pack_02", GemStoreList.PENDING);
		long gems = SelfCommonLogic.Common.Gem;
		for (int i = 0; i < 2; i++) {
			GoogleIAB.SetOwnedPurchaseForTest("gem_pack_02");
			BillingLoader.Instance.Request();
		}
		Assert.Equal(gems + 30, SelfCommonLogic.Common.Gem);

		new GameObject("SceneManager").AddComponent<SceneManager>();
		BillingLoader.Instance.productList = null;
		BillingLoader.billingSupported = false;
		SceneManager.Instance.PopUp(SceneName.GEM_STORE);
		BillingLoader.billingSupported = true;

		Assert.False(SceneManager.Instance.IsSceneActive(SceneName.GEM_STORE));
		Assert.Equal("Could not connect. Please try again later.", GameObject.Find(SceneName.NOTIFY).GetComponentInChildren<UILabel>().text);
	}

	[Fact]
	public void TheNotebookOpensEachBookClearingItsMarkAndPaysAReachedGoalOnce()
	{
		// Saved progress: two cities visited, 600 gold earned (goal: 500), three books marked new.
		var save = new {
			map_data = new {
				bag_level = 1, telescope_level = 1, neko_level = 1, list_mat = new { }, list_city = new { Tokyo = 3, Osaka = 1 },
				current_city = "Tokyo", current_fever = 0, total_km = 0, current_loc = (object)null, list_waiting_mat = new int[0],
				list_loc = new { }, gift = new { list_gem_count = new[] { 0, 0, 0 }, remain_time = 600, user_name = "", user_image = "" },
			},
			shop_data = new { level = 1, neko_level = 1, waiting_gold = 0, total_gold = 600, list_food = new { } },
			// Only the second material has been found.
			truck_data = new {
				list_mat = new { }, list_food = new { }, list_mat_found_neko = new { }, list_food_made_neko = new { }, list_food_sold_neko = new { },
				list_mat_found_total = new Dictionary<string, int> { { "2", 1 } }, list_food_made_total = new { }, list_food_sold_total = new { },
			},
			note_data = new {
				list_new = new[] { true, false, false, false, true, true },
				list_achievement = new { Distance = -1, TotalGold = -1, KuroLevel = -1, MiroLevel = -1, MikeLevel = -1, SpecialOrder = -1 },
			},
		};
		using (var run = AfterTutorialWith(save)) {
			string output = run.Play("tap Top OnStartTap", "screen Note", "show",
				"tap Note OnBookTap 0", "tap m_PageManager OnNextButtonClick", "wait 0.3", "show",
				"tap Note OnBookTap 4", "show", "tap Note OnBookTap 5", "show",
				"tap Item_001 OnTap", "show", "tap Notify OnOkTap", "tap Item_001 OnTap", "show");

			Assert.Matches(@"> screen Note[^>]*> show\s+\[Menu\][^\[]*shown: m_NoteNew[^>]*\[Note\]\s+shown: m_NewMat, m_NewLog, m_NewAchi\s", output);
			// An unfound material is not named; five materials, four to a page: the second page is the last.
			Assert.Matches(@"\[Note\]\s+shown: m_NewLog, m_NewAchi\s+\[NoteMat\]\s+m_LabelName: \?\?\?\s+m_LabelDescription: \?+\s+m_LabelName: Egg\s[^>]*m_LabelCount: 2/2", output);
			Assert.Matches(@"\[NoteLog\]\s+m_LabelCity: Tokyo\s+m_LabelCount: 3\s+m_LabelCity: Osaka\s+m_LabelCount: 1", output);
			// The last mark cleared: the menu's badge goes too.
			Assert.Matches(@"> tap Note OnBookTap 5\s+(sound: .*\s+)*> show\s+\[Menu\][^\[]*shown: m_AnimShop[^>]*\[Note\]\s+\[NoteAchi\][^>]*m_LabelDescription: Earn 500 gold in the shop\.\s+m_LabelMyQuantity: Earned: 600 gold", output);
			Assert.Matches(@"m_LabelGem: 11[^>]*m_LabelDescription: Earn 5000 gold[^>]*\[Notify\]\s+m_Label: You got 1 gems!", output);
			Assert.Matches(@"> tap Notify OnOkTap\s+(sound: .*\s+)*> tap Item_001 OnTap\s+(sound: .*\s+)*> show\s+\[Menu\]\s+m_LabelGold: 1,000\s+m_LabelGem: 11\s", output);
		}
	}

}
