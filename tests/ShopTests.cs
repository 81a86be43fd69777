using System;
using System.Globalization;
using Xunit;

/// <summary>
/// The kitchen, the shop, the orders and the cats, played through the Example host from the
/// title of a game whose tutorial is done.
/// </summary>
public class ShopTests
{
	[Fact]
	public void TheKitchenCooksTheTrucksMaterialsAndItsFoodGoesIntoTheTruck()
	{
		// One material of Flat Bread's recipe in the truck, as the map's bag brings it.
		using (var run = GameRun.AfterTutorial("truck_data", Truck("\"1\":1", ""))) {
			string output = run.Play("tap Top OnStartTap", "screen Proc", "tap Processor_001 OnClick", "tap ProcMake Make", "wait 1.5", "show",
				"tap ProcMake OnPlusTap", "tap Confirm OnOkTap", "tap ProcMake Make", "show", "tap Notify OnOkTap",
				"tap ProcMake OnInstantTap", "tap Confirm OnOkTap", "tap ProcMake OnCloseTap", "tap Food1 OnClick", "show",
				"screen Shop", "tap ShopSlot1 OnClick", "show");

			Assert.Matches(@"> show[^>]*Processor_001: Flat Bread 1/1 [89]s[^>]*\[ProcMake\]", output);
			// The first extra slot is free; the material went into the first recipe.
			string afterPlus = After(output, "OnPlusTap");
			Assert.Matches(@"m_LabelGem: 10[^>]*Processor_001: Flat Bread 1/2[^>]*\[Notify\]\s+m_Label: Not enough materials\.", afterPlus);
			string afterTake = After(output, "tap Food1 OnClick");
			Assert.Matches(@"m_LabelGem: 9[^>]*Processor_001: Flat Bread 0/2\s+Food1: Flat Bread 2", afterTake);
			Assert.DoesNotContain("[ProcMake]", afterTake);
			Assert.Matches(@"\[LineUp\]\s+m_LabelQuantity: 1", After(output, "tap ShopSlot1 OnClick"));
		}
	}

	[Fact]
	public void CustomersBuyTheFoodOnSaleAndItsGoldGoesToTheWallet()
	{
		// A truck with two slots selling Flat Bread, ready in six seconds (after the start has
		// loaded its screens; two of slot 1's, then its third two seconds later), and a Fish Rice
		// Bowl in the truck.
		string shop = "{\"level\":2,\"neko_level\":1,\"waiting_gold\":0,\"total_gold\":0,\"list_food\":"
			+ "{\"1\":{\"id\":\"1\",\"remain_time\":[6,0,2]},\"2\":{\"id\":\"1\",\"remain_time\":[6]}}}";
		using (var run = GameRun.AfterTutorial("truck_data", Truck("", "\"4\":1"), "shop_data", shop)) {
			string output = run.Play("tap Top OnStartTap", "wait 7", "show", "tap Customer1 OnClick", "tap Shop OnGoldTap", "show",
				"tap ShopSlot2 OnClick", "tap LineUpFood4 OnTap", "tap Customer2 OnClick", "show", "tap Notify OnOkTap",
				"pause", "wait 3", "resume", "wait 1", "show");

			Assert.Matches(@"> wait 7\s+> show[^>]*ShopSlot1: Flat Bread 3\s+ShopSlot2: Flat Bread 1[^>]*Customer2: Flat Bread 11", output);
			Assert.Matches(@"m_LabelGold: 1,011[^>]*ShopSlot1: Flat Bread 2", After(output, "OnGoldTap"));
			// Slot 2's food was replaced: its customer is refused and no gold comes.
			string afterChange = After(output, "tap Customer2 OnClick");
			Assert.Matches(@"m_LabelGold: 1,011[^>]*ShopSlot2: Fish Rice Bowl 1[^>]*\[Notify\]\s+m_Label: The food here was changed\.", afterChange);
			Assert.DoesNotContain("Customer2:", Shown(afterChange, ""));
			// What sold while the game was away waits as gold, and the notice tells how much.
			string afterResume = After(output, "> resume");
			Assert.Matches(@"m_LabelGold: 22[^>]*\[NotifySold\]\s+m_Label: Your cats sold food for 22 gold!", afterResume);
			Assert.DoesNotContain("ShopSlot1:", afterResume);
		}
	}

	[Fact]
	public void OrdersComeInAreDeliveredOrGivenUpAndBringASpecialOrder()
	{
		// Two orders and a special order with 16 seconds left, two orders finished towards the next
		// special, six Flat Breads in the truck, and the game last seen 10 seconds ago.
		string orders = "{\"order_special\":" + Order("1", ",\"remain_time\":16") + ",\"order_list\":{\"1\":" + Order("1", "")
			+ ",\"2\":" + Order("3", "") + "},\"total_current_finish\":2,\"total_special_finish\":0}";
		string lastSeen = DateTime.Now.AddSeconds(-10).ToString(CultureInfo.InvariantCulture);
		using (var run = GameRun.AfterTutorial("truck_data", Truck("", "\"1\":6"), "order_data", orders, "OrderManager_last_time", lastSeen)) {
			string output = run.Play("tap Top OnStartTap", "tap Shop OnSpecialTap", "show", "wait 6", "show",
				"tap Order1 OnClick", "show", "tap Order OnOkTap", "show", "tap Notify OnOkTap",
				"tap Order2 OnClick", "tap Order OnOkTap", "show", "tap Notify OnOkTap", "wait 15.5", "show",
				"tap SpecialPhone OnOkTap", "tap Shop OnSpecialTap", "tap OrderSpecial OnOkTap", "show", "tap Notify OnOkTap",
				"tap Order2 OnClick", "tap Order OnGiveUpTap", "show", "tap Confirm OnOkTap", "show");

			// The time away brought a third order; the special order counts down, then times out.
			Assert.Matches(@"Order1: Flat Bread 2: 40\s+Order2: Flat Bread 1, Egg Toast 1: 60\s+Order3: [^>]*m_LabelSpecial: Left:0[2-6]s\s[^>]*\[OrderSpecial\]\s+m_LabelQuantity: 6/4\s+m_LabelGet: 150 gold", output);
			string afterTimeOut = Shown(output, "> wait 6");
			Assert.DoesNotContain("m_LabelSpecial", afterTimeOut);
			Assert.DoesNotContain("[OrderSpecial]", afterTimeOut);
			Assert.Matches(@"> tap Order1 OnClick\s+(sound: .*\s+)*> show[^>]*\[Order\]\s+m_LabelQuantity: 6/2\s+m_LabelGet: 40 gold", output);
			string afterDelivery = After(output, "> tap Order OnOkTap");
			Assert.Matches(@"m_LabelGold: 40\s[^>]*\[Notify\]\s+m_Label: Order done!", Shown(afterDelivery, ""));
			Assert.DoesNotContain("Order1:", Shown(afterDelivery, ""));
			Assert.Matches(@"\[Notify\]\s+m_Label: Not enough food for this order\.", Shown(afterDelivery, "> tap Order OnOkTap"));
			// The third finished order rang the phone for a new special order, which pays.
			Assert.Matches(@"m_LabelSpecial: Left:(01:00|5\ds)[^>]*\[SpecialPhone\]\s+m_Label: A special order came in!", Shown(output, "> wait 15.5"));
			Assert.Matches(@"m_LabelGold: 190\s[^>]*\[Notify\]\s+m_Label: Order done!", Shown(output, "> tap OrderSpecial OnOkTap"));
			// Given up after the confirm.
			Assert.Matches(@"\[Confirm\]\s+m_Label: Give up this order\?", Shown(output, "> tap Order OnGiveUpTap"));
			Assert.DoesNotContain("Order2:", Shown(output, "> tap Confirm OnOkTap"));
		}
	}

	[Fact]
	public void TheCatsLevelUpWithTheirWorkAndSpeedUpAtOnce()
	{
		// Miro has sold two Flat Breads and Mike has made two; Flat Breads are on sale (ready in three
		// seconds) and three wait in the kitchen, where a 100-second recipe cooks.
		string truck = "{\"list_mat\":{},\"list_food\":{},\"list_mat_found_neko\":{},\"list_food_made_neko\":{\"1\":2},"
			+ "\"list_food_sold_neko\":{\"1\":2},\"list_mat_found_total\":{},\"list_food_made_total\":{\"1\":2},\"list_food_sold_total\":{\"1\":2}}";
		string shop = "{\"level\":1,\"neko_level\":1,\"waiting_gold\":0,\"total_gold\":0,\"list_food\":{\"1\":{\"id\":\"1\",\"remain_time\":[3,0,0]}}}";
		string proc = "{\"level\":1,\"neko_level\":1,\"list_food\":{\"1\":3},\"list_proc\":{\"1\":"
			+ "{\"id\":\"1\",\"total_food\":3,\"level\":1,\"list_recipe\":[{\"id\":\"1\",\"remain_time\":100}]}}}";
		using (var run = GameRun.AfterTutorial("truck_data", truck, "shop_data", shop, "proc_data", proc)) {
			string output = run.Play("tap Top OnStartTap", "wait 4", "tap Customer1 OnClick", "show", "tap NekoLevelUp OnOkTap",
				"screen Proc", "show", "tap Food1 OnClick", "show", "tap NekoLevelUp OnStatusTap", "show");

			Assert.Matches(@"\[NekoLevelUp\]\s+m_LabelLevelUp: Miro leveled up!\s+m_LabelSpeed: Selling speed: 10", After(output, "tap Customer1 OnClick"));
			Assert.Matches(@"> screen Proc[^>]*> show[^>]*Processor_001: Flat Bread 1/1 9\ds", output);
			// Mike's 10% comes off the recipe already cooking.
			string afterTake = Shown(output, "tap Food1 OnClick");
			Assert.Matches(@"Processor_001: Flat Bread 1/1 8\ds", afterTake);
			Assert.Matches(@"\[NekoLevelUp\]\s+m_LabelLevelUp: Mike leveled up!\s+m_LabelSpeed: Cooking speed: 10", afterTake);
			Assert.Matches(@"\[NekoStatus\][^>]*m_NekoName: Mike[^>]*m_Speed: Cooking speed: 10", After(output, "OnStatusTap"));
		}
	}

	/// <summary>
	/// A truck's saved data holding these materials and foods ("id":quantity, ...).
	/// </summary>
	private static string Truck(string mats, string foods)
	{
		return "{\"list_mat\":{" + mats + "},\"list_food\":{" + foods + "},\"list_mat_found_neko\":{},\"list_food_made_neko\":{},"
			+ "\"list_food_sold_neko\":{},\"list_mat_found_total\":{" + mats + "},\"list_food_made_total\":{" + foods + "},\"list_food_sold_total\":{}}";
	}

	/// <summary>
	/// A saved open order of this master id, with more fields appended.
	/// </summary>
	private static string Order(string id, string more)
	{
		return "{\"id\":\"" + id + "\",\"is_new\":true,\"finish_time\":\"9999-12-31T23:59:59\"" + more + "}";
	}

	private static string After(string output, string text)
	{
		return output.Substring(output.IndexOf(text) + text.Length);
	}

	/// <summary>
	/// What the first show after the command printed.
	/// </summary>
	private static string Shown(string output, string command)
	{
		string shown = After(After(output, command), "> show");
		int end = shown.IndexOf("> ");
		return end < 0 ? shown : shown.Substring(0, end);
	}
}
