using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, run in this process on the game's static logic. The save
/// folder is a fresh temporary one, so the logic starts from a new game.
/// </summary>
public class LogicTests
{
	[ModuleInitializer]
	internal static void UseTemporarySave()
	{
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "game-logic-" + Guid.NewGuid().ToString("N")));
	}

	[Fact]
	public void TimeIsCaughtUpAcrossTheMoveWindowAtEachPartsSpeed()
	{
		// A trip (Moving: finding 20% faster) from t0 to t0+5s, caught up from t0-5s to t0+10s.
		DateTime t0 = DateTime.Now;
		SelfMoveLogic.Moving.Type = MoveType.Moving;
		SelfMoveLogic.Moving.StartTime = t0;
		SelfMoveLogic.Moving.FinishTime = t0.AddSeconds(5);
		SelfMoveLogic.Moving.MapMoved = false;
		SelfMapLogic.Map.ListWaitingMat.Clear();
		SelfMapLogic.Map.ListWaitingMat.Add(new SelfMat("-1", 20));

		SelfMapLogic.NextSeconds(t0.AddSeconds(-5), t0.AddSeconds(10));

		// 20 - 5 = 15 before; 15 * 0.8 = 12, - 5 = 7 during; 7 / 0.8 = 9 (rounded), - 5 = 4 after.
		Assert.Equal(4, SelfMapLogic.TotalRemainTime());
		Assert.False(SelfMoveLogic.Moving.MapMoved);
	}

	[Fact]
	public void NoGemIsDrawnPastTheGemLimit()
	{
		if (GameManager.Instance == null) {
			new GameObject("GameManager").AddComponent<GameManager>();
		}
		GiftData gift = Gift.GetDataByLevel(SelfMapLogic.Map.TelescopeLevel);
		SelfMapLogic.Map.Gifts.ListGemCount[SelfMapLogic.Map.TelescopeLevel - 1] = gift.MaxGemCount;
		long gems = SelfCommonLogic.Common.Gem;

		for (int i = 0; i < 50; i++) {
			SelfMapLogic.Map.Gifts.RemainTime = 0;
			string id;
			int quantity;
			Assert.Equal(DataError.NO_ERROR, SelfMapLogic.TakeGift(out id, out quantity));
			Assert.NotEqual(Default.DEFAULT_GEM_ID, id);
		}
		Assert.Equal(gems, SelfCommonLogic.Common.Gem);
		Assert.Equal(DataError.GIFT_STILL_NOT_COME, SelfMapLogic.TakeGift(out _, out _));
	}

	[Fact]
	public void AFinishedOrderIsNotDeliveredAgainWhileItWaitsToLeaveItsSlot()
	{
		if (GameManager.Instance == null) {
			new GameObject("GameManager").AddComponent<GameManager>();
		}
		SelfOrderLogic.Orders.ListOrder["1"] = new SelfOrder { Id = "1", FinishTime = Global.MaxDateTime };
		OrderData order = Order.GetById("1");
		SelfTruckLogic.AddFood(order.FoodId[0], order.FoodQuantity[0] * 2);
		long food = SelfTruckLogic.FoodQuantity(order.FoodId[0]);

		Assert.Equal(DataError.NO_ERROR, SelfOrderLogic.FinishOrder("1"));
		Assert.Equal(DataError.ORDER_NOT_EXIST, SelfOrderLogic.FinishOrder("1"));
		Assert.Equal(food - order.FoodQuantity[0], SelfTruckLogic.FoodQuantity(order.FoodId[0]));
	}
}
