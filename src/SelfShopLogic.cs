/*
 * Runs the shop, where each numbered slot holds one batch of food on sale. A one-second tick
 * announces customers, and a multi-second catch-up tick auto-sells whatever food is ready. State
 * is one static SelfShop, loaded from PlayerPrefs JSON on first use and written back by Save, plus
 * an unsaved count of customers waiting per slot. BringToSell moves food from the truck into a
 * slot, giving each unit a random sell time. SellNow serves one customer and GetBack returns
 * leftovers to the truck. Sales collect in WaitingGold until TakeGold moves that gold on, and
 * static events let the UI follow customers, sales and the shop starting or selling out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class SelfShopLogic
{
    /// <summary>
    /// Size of the waiting-customer array, so slot ids must be the numbers 1 through 10.
    /// </summary>
    private const int MAX_SLOT_ABLE = 10;
    private const string KEY_SHOP_DATA = "shop_data";

    /// <summary>
    /// Raised from OnSoldFood for every sale, whether served by SellNow or auto-sold in a catch-up
    /// tick.
    /// </summary>
    public delegate void OnSoldFoodDelegate(string slotId, string foodId, int quantity);
    public static OnSoldFoodDelegate onSoldFood;

    /// <summary>
    /// Raised once per multi-second tick with the totals sold and earned, and only when something
    /// sold.
    /// </summary>
    public delegate void OnSoldFoodNotifyDelegate(int quantity, int gold);
    public static OnSoldFoodNotifyDelegate onSoldFoodNotify;

    /// <summary>
    /// Raised once per new customer during one-second ticks, with the unit price at that moment,
    /// which a caller can pass back to SellNow.
    /// </summary>
    public delegate void OnWaitCustomerDelegate(string slotId, string foodId, int gold);
    public static OnWaitCustomerDelegate onWaitCustomer;

    /// <summary>
    /// Raised by BringToSell when every slot was empty before it placed food.
    /// </summary>
    public delegate void OnStartSellDelegate();
    public static OnStartSellDelegate onStartSell;

    /// <summary>
    /// Raised when a sale or tick leaves no slot holding food.
    /// </summary>
    public delegate void OnSoldOutDelegate();
    public static OnSoldOutDelegate onSoldOut;

    private static SelfShop m_Shop;
    /// <summary>
    /// Customers announced per slot and not yet served, indexed by slot number minus one; it is not
    /// saved, so it starts at zero each run.
    /// </summary>
    private static int[] m_WaitingCustomers;
    public static SelfShop Shop { get { return m_Shop; } }

    /// <summary>
    /// Runs on first use of the class: loads the saved shop if there is one, then fills in a slot
    /// for each car level missing from it.
    /// </summary>
    static SelfShopLogic()
    {
        m_WaitingCustomers = new int[MAX_SLOT_ABLE];

        m_Shop = new SelfShop();
        string s = PlayerPrefs.GetString(KEY_SHOP_DATA);
        if (!string.IsNullOrEmpty(s))
            m_Shop.FromDict(s.dictionaryFromJson());
        AutoAddSlotByLevel();
    }

    /// <summary>
    /// Adds empty slots "1" up to CarLevel without touching existing ones; for CarLevel 3 it
    /// ensures keys "1", "2" and "3".
    /// </summary>
    public static void AutoAddSlotByLevel()
    {
        for (int i = 0; i < m_Shop.CarLevel; i++)
        {
            string slotId = (i + 1).ToString();
            if (!m_Shop.ListFood.ContainsKey(slotId))
            {
                m_Shop.ListFood.Add(slotId, null);
            }
        }
    }

    /// <summary>
    /// Hands the elapsed interval to SelfBaseLogic, which calls Next with the count of seconds to
    /// apply.
    /// </summary>
    public static void NextSeconds(DateTime last, DateTime cur)
    {
        SelfBaseLogic.NextSeconds(last, cur, new SelfBaseLogic.NextDelegate(Next));
    }

    /// <summary>
    /// Maps one remaining time to its replacement; used by ChangeAllRemainTime.
    /// </summary>
    public delegate int TimeChangeDelegate(int time);

    /// <summary>
    /// Applies count seconds to every filled slot. With count 1 it only announces customers for
    /// units CountWaitFood reports beyond those already counted. With count above 1 it clears those
    /// counts and sells every waiting unit at once. A count of 0 only advances the food.
    /// </summary>
    private static void Next(int count, bool isMoving = false)
    {
        if (isMoving)
        {
            SelfMoveLogic.SetNormalToShop();
        }
        else
        {
            SelfMoveLogic.SetShopToNormal();
        }

        int totalFoodSold = 0;
        int totalGoldGot = 0;
        List<string> needRemove = new List<string>();

        foreach (KeyValuePair<string, SelfFood> kv in m_Shop.ListFood)
        {					
            SelfFood food = kv.Value;
            if (food == null)
                continue;
			
            food.NextSeconds(count);
			
            // In a catch-up tick earlier announcements are dropped, so customerWait below equals
            // CountWaitFood().
            if (count > 1)
                ResetWaitingCustomer(kv.Key);
			
            // Example: CountWaitFood 3 with 1 customer already counted gives 2 new customers in a
            // one-second tick.
            int customerWait = food.CountWaitFood() - GetWaitingCustomer(kv.Key);
            if (count == 1)
            {
                for (int i = 0; i < customerWait; i++)
                {
                    AddWaitingCustomer(kv.Key);

                    FoodData foodData = Food.GetById(food.Id);
                    int foodPrice = Price(foodData, isMoving);

                    if (onWaitCustomer != null)
                        onWaitCustomer(kv.Key, food.Id, foodPrice);
                }

                continue;
            }

            // FoodToGold returns the number of units sold; gold is that times the current unit
            // price and goes to WaitingGold, not straight to the player.
            if (count > 1 && customerWait > 0)
            {
                int foodSold = food.FoodToGold();
                FoodData foodData = Food.GetById(food.Id);
                int gold = foodSold * Price(foodData, isMoving);
                m_Shop.WaitingGold += gold;
                OnSoldFood(kv.Key, food.Id, foodSold, gold);
                totalFoodSold += foodSold;
                totalGoldGot += gold;
                if (food.Quantity == 0)
                    needRemove.Add(kv.Key);
            }
        }
		
        // Emptied slots are nulled after the loop rather than inside it, because the loop is
        // enumerating ListFood; the keys stay.
        foreach (string slotId in needRemove)
            m_Shop.ListFood[slotId] = null;
		
        // Sold out fires only if this tick emptied a slot and no slot now holds food.
        if (needRemove.Count != 0 && IsNothingSell() && onSoldOut != null)
            onSoldOut();
		
        if (totalFoodSold > 0 && count > 1 && onSoldFoodNotify != null)
            onSoldFoodNotify(totalFoodSold, totalGoldGot);
    }

    /// <summary>
    /// Highest story index unlocked at the current car level, StoryUnlock minus one, so a level
    /// whose StoryUnlock is 5 allows indexes up to 4.
    /// </summary>
    public static int MaxStoryIndex()
    {
        StoreCarData data = StoreCar.GetDataByLevel(m_Shop.CarLevel);
        return data.StoryUnlock - 1;
    }

    /// <summary>
    /// First story index of the current car level: 0 at level 1, otherwise the previous level's
    /// StoryUnlock, one past that level's highest index.
    /// </summary>
    public static int MaxStoryIndexPrev()
    {
        if (m_Shop.CarLevel == 1) return 0;
        StoreCarData data = StoreCar.GetDataByLevel(m_Shop.CarLevel - 1);
        return data.StoryUnlock;
    }

    /// <summary>
    /// Same as MaxStoryIndex() for an explicit level.
    /// </summary>
    public static int MaxStoryIndex(int level)
    {
        StoreCarData data = StoreCar.GetDataByLevel(level);
        return data.StoryUnlock - 1;
    }

    /// <summary>
    /// Same as MaxStoryIndexPrev() for an explicit level; level 1 gives 0 without a table lookup.
    /// </summary>
    public static int MaxStoryIndexPrev(int level)
    {	
		if (level == 1) return 0;
		
        StoreCarData data = StoreCar.GetDataByLevel(level - 1);
        return data.StoryUnlock;
    }

    /// <summary>
    /// Checks the max level, then the next level's bag, telescope and processor requirements, then
    /// charges that level's gold through UpdateGold. The level, slots, note and save change only
    /// when the charge reports NO_ERROR; otherwise its error is returned.
    /// </summary>
    public static DataError LevelCarUp()
    {
        if (IsCarLevelMax())
            return DataError.CAR_MAX_ALREADY;

        StoreCarData data = StoreCar.GetDataByLevel(m_Shop.CarLevel + 1);
        if (SelfMapLogic.Map.BagLevel < data.RequireLevelBag ||
            SelfMapLogic.Map.TelescopeLevel < data.RequireLevelTelescope ||
            SelfProcLogic.Procs.ProcLevel < data.RequireLevelProcessor)
            return DataError.CAR_REQUIRE_NOT_MATCH;

        DataError error = SelfCommonLogic.UpdateGold(-1 * data.Gold);
        if (error == DataError.NO_ERROR)
        {
            // The level is raised before AutoAddSlotByLevel so the new slot appears; going from 2
            // to 3 adds slot "3".
            m_Shop.CarLevel++;
            AutoAddSlotByLevel();
            SelfNoteLogic.SetCar(true);
            GameManager.Instance.Save();
        }
        return error;
    }

    public static bool IsCarLevelMax()
    {
        return m_Shop.CarLevel == StoreCar.GetMaxLevel();
    }

    /// <summary>
    /// Slot ids parse to a 1-based slot number: a non-numeric id throws FormatException, and one
    /// outside 1..10 throws IndexOutOfRangeException.
    /// </summary>
    private static int GetWaitingCustomer(string slotId)
    {
        return m_WaitingCustomers[int.Parse(slotId) - 1];
    }

    private static void AddWaitingCustomer(string slotId)
    {
        ++m_WaitingCustomers[int.Parse(slotId) - 1];
    }

    /// <summary>
    /// Lowers the slot's waiting count by one; SellNow calls it after each sale.
    /// </summary>
    public static void RemoveWaitingCustomer(string slotId)
    {
        --m_WaitingCustomers[int.Parse(slotId) - 1];
    }

    private static void ResetWaitingCustomer(string slotId)
    {
        m_WaitingCustomers[int.Parse(slotId) - 1] = 0;
    }

    /// <summary>
    /// Unit price is PriceSell × (1 + car ShopPriceUp + moving FoodPriceUp), rounded, so 100 with
    /// 0.2 and 0.1 gives 130. The moving bonus is read only when isMoving is true.
    /// </summary>
    public static int Price(FoodData foodData, bool isMoving)
    {
        StoreCarData carData = StoreCar.GetDataByLevel(m_Shop.CarLevel);

        float priceUpMoving = 0f;
        if (isMoving)
        {
            MoveData moveData = SelfMoveLogic.GetMoveData();
            priceUpMoving = moveData.FoodPriceUp;
        }

        return Mathf.RoundToInt(
            foodData.PriceSell +
            (foodData.PriceSell * carData.ShopPriceUp) +
            (foodData.PriceSell * priceUpMoving)
        );
    }

    /// <summary>
    /// Serves one customer. The slot must still hold foodId and have a unit available through
    /// FirstFoodToGold. The gold is added as given, not recomputed, and the slot's waiting count
    /// drops by one. An unknown slot id throws KeyNotFoundException from the lookup.
    /// </summary>
    public static DataError SellNow(string slotId, string foodId, int gold)
    {
        SelfFood food = m_Shop.ListFood[slotId];
        if (food == null)
            return DataError.NO_FOOD_NOW;

        if (food.Id != foodId)
            return DataError.FOOD_BE_CHANGED;

        bool hasFood = food.FirstFoodToGold();
        if (!hasFood)
            return DataError.NO_WAIT_FOOD;

        m_Shop.WaitingGold += gold;
        RemoveWaitingCustomer(slotId);

        OnSoldFood(slotId, foodId, 1, gold);

        // A slot whose last unit sold is cleared so IsNothingSell counts it as empty.
        if (food.Quantity == 0)
            m_Shop.ListFood[slotId] = null;

        if (IsNothingSell() && onSoldOut != null)
            onSoldOut();

        return DataError.NO_ERROR;
    }

    public static void AddToWaitingGold(int gold)
    {
        m_Shop.WaitingGold += gold;
    }

    /// <summary>
    /// Bookkeeping shared by every sale: adds to the truck's sold counters, which can raise the
    /// shop's neko level, then updates total gold, the submitted score and the total-gold
    /// achievement before notifying listeners.
    /// </summary>
    private static void OnSoldFood(string slotId, string foodId, int quantity, int gold)
    {
        SelfTruckLogic.AddFoodSoldTotal(foodId, quantity);

        Shop.TotalGold += gold;
        SSSendScore.Instance.UpdateScore(Shop.TotalGold);

        SelfNoteLogic.SetAchi(SelfNoteLogic.ACHI_TOTAL_GOLD, Shop.TotalGold);

        if (onSoldFood != null)
            onSoldFood(slotId, foodId, quantity);
    }

    /// <summary>
    /// Moves up to gold from the shop's WaitingGold to SelfCommonLogic's; asking for 50 with 30
    /// waiting moves 30 and leaves 0. Returns NO_GOLD when nothing would move.
    /// </summary>
    public static DataError TakeGold(int gold)
    {
        int gold2Take = gold;
        if (m_Shop.WaitingGold < gold)
            gold2Take = m_Shop.WaitingGold;

        if (gold2Take == 0)
            return DataError.NO_GOLD;

        m_Shop.WaitingGold -= gold2Take;

        SelfCommonLogic.AddToWaitingGold(gold2Take);
        return DataError.NO_ERROR;
    }

    /// <summary>
    /// Returns NO_GOLD when WaitingGold is already 0.
    /// </summary>
    public static DataError TakeAllGold()
    {
        return TakeGold(m_Shop.WaitingGold);
    }

    /// <summary>
    /// True when every slot is null, including when there are no slots at all.
    /// </summary>
    public static bool IsNothingSell()
    {
        bool nothingSell = true;
        foreach (KeyValuePair<string, SelfFood> kv in m_Shop.ListFood)
        {
            if (kv.Value != null)
            {
                nothingSell = false;
                break;
            }
        }

        return nothingSell;
    }

    /// <summary>
    /// Replaces whatever the slot holds. The old food goes back to the truck first, so leftovers of
    /// the same food count toward the new batch. If the truck then has none of foodId, the slot is
    /// left empty and HAS_NOT_FOOD is returned.
    /// </summary>
    public static DataError BringToSell(string foodId, string slotId)
    {
        // Taken before the slot changes so onStartSell reflects whether the shop was idle.
        bool nothingSell = IsNothingSell();
		
        if (m_Shop.ListFood[slotId] != null)
        {
            GetBack(slotId);
        }

        long foodQuantity = SelfTruckLogic.FoodQuantity(foodId);
        if (foodQuantity == 0)
            return DataError.HAS_NOT_FOOD;

        // At most MaxQuantity units go on sale; with 7 in the truck and a maximum of 5, five units
        // are placed and two stay in the truck.
        long sale = foodQuantity < m_Shop.MaxQuantity ? foodQuantity : m_Shop.MaxQuantity;

        SelfFood food = new SelfFood();
        food.Id = foodId;

        FoodData foodData = Food.GetById(foodId);
        // Each unit gets its own random sell time.
        for (int i = 0; i < sale; i++)
        {
            int sellTime = GetSellTime(foodData);
            food.RemainTime.Add(sellTime);
        }

        SelfTruckLogic.RemoveFood(foodId, (int)sale);
        m_Shop.ListFood[slotId] = food;

        // A new batch starts with no announced customers.
        ResetWaitingCustomer(slotId);

        if (nothingSell && onStartSell != null)
            onStartSell();

        return DataError.NO_ERROR;
    }

    /// <summary>
    /// Scales the food's sell-time range by 1 minus the neko and moving reductions, floored at
    /// Global.MIN_SPEED_REMAIN; the moving part counts only while moving. Example: range 10 to 20,
    /// neko 0.25 and not moving give multi 0.75, with bounds round(7.5)=8 and round(15.75)=16, so
    /// the time falls from 8 to 15.
    /// </summary>
    private static int GetSellTime(FoodData food)
    {
        float nekoP;
        float moveP;
        GetProbability(out nekoP, out moveP);

        if (!SelfMoveLogic.IsMovingNow())
            moveP = 0.0f;

        float multi = 1.0f - nekoP - moveP;
        if (multi < Global.MIN_SPEED_REMAIN)
            multi = Global.MIN_SPEED_REMAIN;

        int rangeFrom = Mathf.RoundToInt(food.TimeSellFrom * multi);
        // Random.Range on ints excludes the upper bound, so TimeSellTo + 1 keeps TimeSellTo
        // reachable when multi is 1.
        int rangeTo = Mathf.RoundToInt((food.TimeSellTo + 1) * multi);
        return UnityEngine.Random.Range(rangeFrom, rangeTo);
    }

    /// <summary>
    /// Returns the slot's remaining units to the truck without counting them as made, then empties
    /// the slot.
    /// </summary>
    public static DataError GetBack(string slotId)
    {
        SelfFood food = m_Shop.ListFood[slotId];
        if (food == null)
            return DataError.GET_BACK_FOOD_ALREADY;

        SelfTruckLogic.AddFood(food.Id, (int)food.Quantity, false);
        m_Shop.ListFood[slotId] = null;
        return DataError.NO_ERROR;
    }

    public static NekoShopData GetLevelNekoData()
    {
        return NekoShop.GetDataByLevel(m_Shop.NekoLevel);
    }

    public static NekoShopData GetNextLevelNekoData()
    {
        return NekoShop.GetDataByLevel(m_Shop.NekoLevel + 1);
    }

    public static bool IsNekoMaxLevel()
    {
        return m_Shop.NekoLevel == NekoShop.GetMaxLevel();
    }

    /// <summary>
    /// Picks a random customer among those listed for the food.
    /// </summary>
    public static CustomerData GetRandomCustomerIdByFood(string foodId)
    {
        List<CustomerData> cData = Customer.GetDataByFoodId(foodId);
        return cData.RandomOfList<CustomerData>();
    }

    /// <summary>
    /// Reads Fever or FeverSpecial country data to pick a fever customer; any other move type gives
    /// null.
    /// </summary>
    public static string GetRandomCustomerFeverByCountryId(string countryId, string moveType = MoveType.Fever)
    {
        if (moveType == MoveType.Fever)
        {
            CountryData data = Country.GetDataById(countryId);
            return data.FeverCustomerId.RandomOfList<string>();
        }
        else if (moveType == MoveType.FeverSpecial)
        {
            CountrySpecialData data = CountrySpecial.GetDataById(countryId);
            return data.FeverCustomerId.RandomOfList<string>();
        }
        return null;
    }

    public static int CurrentNekoSpeed()
    {
        NekoShopData data = NekoShop.GetDataByLevel(Shop.NekoLevel);
        // Fraction to percent with 0.001 added against rounding. A value of 0.25 gives 25.
        return Mathf.RoundToInt((data.FoodSellTimeDown + 0.001f) * 100);
    }

    /// <summary>
    /// Returns the longest remaining time among slots, not a sum, or 0 if no slot holds food.
    /// </summary>
    public static int TotalRemainTime()
    {
        int totalRemainTime = 0;
        foreach (KeyValuePair<string, SelfFood> kv in Shop.ListFood)
            if (kv.Value != null)
            {
                int time = kv.Value.TotalRemainTime();
                if (time > totalRemainTime)
                    totalRemainTime = time;
            }

        return totalRemainTime;
    }

    /// <summary>
    /// Reports the neko level's sell-time reduction and the current move data's, which is 0 when
    /// there is no move data; its signature lets SelfBaseLogic take it as a callback.
    /// </summary>
    private static void GetProbability(out float nekoP, out float moveP)
    {
        NekoShopData nekoData = NekoShop.GetDataByLevel(m_Shop.NekoLevel);
        float moveUp = 0.0f;
        MoveData moveData = SelfMoveLogic.GetMoveData();
        if (moveData != null)
            moveUp = moveData.FoodSellTimeDown;

        nekoP = nekoData.FoodSellTimeDown;
        moveP = moveUp;
    }

    /// <summary>
    /// Reads the next level's reduction while m_Shop.NekoLevel is still the current one, so it must
    /// run before the level is raised, as AddFoodSoldTotal does.
    /// </summary>
    public static void ChangeAllRemainTimeNekoLevelUp()
    {
        NekoShopData nextLevel = NekoShop.GetDataByLevel(m_Shop.NekoLevel + 1);
        float newNekoP = nextLevel.FoodSellTimeDown;

        ChangeAllRemainTime((int time) =>
        {
            return SelfBaseLogic.ToNekoLevelUp(time, newNekoP, GetProbability);
        });
    }

    public static void ChangeAllRemainTimeToNormal()
    {
        ChangeAllRemainTime((int time) =>
        {
            return SelfBaseLogic.MovingToNormal(time, GetProbability);
        });
    }

    public static void ChangeAllRemainTimeToMoving()
    {
        ChangeAllRemainTime((int time) =>
        {
            return SelfBaseLogic.NormalToMoving(time, GetProbability);
        });
    }

    /// <summary>
    /// Rewrites each unit's remaining time in place in every filled slot; an index loop is used
    /// because foreach cannot assign list elements.
    /// </summary>
    public static void ChangeAllRemainTime(TimeChangeDelegate timeChange)
    {
        foreach (KeyValuePair<string, SelfFood> kv in m_Shop.ListFood)
            if (kv.Value != null)
            {
                int count = kv.Value.RemainTime.Count;
                for (int i = 0; i < count; i++)
                {
                    kv.Value.RemainTime[i] = timeChange(kv.Value.RemainTime[i]);
                }
            }
    }

    /// <summary>
    /// Writes the shop as JSON to PlayerPrefs; waiting customers are kept apart from m_Shop and are
    /// not included.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetString(KEY_SHOP_DATA, Json.Serialize(m_Shop.ToDict()));
    }
}
