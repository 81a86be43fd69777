/*
 * Keeps the truck's stock of materials and food as id-to-count maps, saved as JSON in PlayerPrefs,
 * along with per-level and lifetime counters of materials found and food made and sold. SelfTruck
 * holds the eight maps and converts them to and from a dictionary with fixed keys. SelfTruckLogic
 * owns one static instance, loaded on first use. Each add or sale feeds the counters, and each
 * neko counter is checked against the next map, processor or shop level's needs. When every need
 * is met, the counter is cleared, remaining times are rescaled, the level rises and an event
 * fires.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Plain data holder for eight id-to-count maps: current materials and food, per-level progress
/// counters and lifetime totals.
/// </summary>
public class SelfTruck
{
    private const string KEY_LIST_MAT = "list_mat";
    private const string KEY_LIST_FOOD = "list_food";
    private const string KEY_LIST_MAT_FOUND_NEKO = "list_mat_found_neko";
    private const string KEY_LIST_FOOD_MADE_NEKO = "list_food_made_neko";
    private const string KEY_LIST_FOOD_SOLD_NEKO = "list_food_sold_neko";
    private const string KEY_LIST_MAT_FOUND_TOTAL = "list_mat_found_total";
    private const string KEY_LIST_FOOD_MADE_TOTAL = "list_food_made_total";
    private const string KEY_LIST_FOOD_SOLD_TOTAL = "list_food_sold_total";
	
	public Dictionary<string, long> ListMat = new Dictionary<string, long>();
    public Dictionary<string, long> ListFood = new Dictionary<string, long>();
    public Dictionary<string, long> ListMatFoundNeko = new Dictionary<string, long>();
    public Dictionary<string, long> ListFoodMadeNeko = new Dictionary<string, long>();
    public Dictionary<string, long> ListFoodSoldNeko = new Dictionary<string, long>();
	public Dictionary<string, long> ListMatFoundTotal = new Dictionary<string, long>();
    public Dictionary<string, long> ListFoodMadeTotal = new Dictionary<string, long>();
    public Dictionary<string, long> ListFoodSoldTotal = new Dictionary<string, long>();

    /// <summary>
    /// Every key must be present, since a missing one throws KeyNotFoundException, and each value
    /// must be a nested dictionary for ToDictLong to convert.
    /// </summary>
    public void FromDict(Dictionary<string, object> dict)
    {
        ListMat = ((Dictionary<string, object>)dict[KEY_LIST_MAT]).ToDictLong();
        ListFood = ((Dictionary<string, object>)dict[KEY_LIST_FOOD]).ToDictLong();
        ListMatFoundNeko = ((Dictionary<string, object>)dict[KEY_LIST_MAT_FOUND_NEKO]).ToDictLong();
        ListFoodMadeNeko = ((Dictionary<string, object>)dict[KEY_LIST_FOOD_MADE_NEKO]).ToDictLong();
        ListFoodSoldNeko = ((Dictionary<string, object>)dict[KEY_LIST_FOOD_SOLD_NEKO]).ToDictLong();
        ListMatFoundTotal = ((Dictionary<string, object>)dict[KEY_LIST_MAT_FOUND_TOTAL]).ToDictLong();
        ListFoodMadeTotal = ((Dictionary<string, object>)dict[KEY_LIST_FOOD_MADE_TOTAL]).ToDictLong();
        ListFoodSoldTotal = ((Dictionary<string, object>)dict[KEY_LIST_FOOD_SOLD_TOTAL]).ToDictLong();
    }

    /// <summary>
    /// Puts the live maps into the result, so serializing it captures the current counts.
    /// </summary>
    public Dictionary<string, object> ToDict()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        
        dict[KEY_LIST_MAT] = ListMat;
        dict[KEY_LIST_FOOD] = ListFood;
        dict[KEY_LIST_MAT_FOUND_NEKO] = ListMatFoundNeko;
        dict[KEY_LIST_FOOD_MADE_NEKO] = ListFoodMadeNeko;
        dict[KEY_LIST_FOOD_SOLD_NEKO] = ListFoodSoldNeko;
        dict[KEY_LIST_MAT_FOUND_TOTAL] = ListMatFoundTotal;
        dict[KEY_LIST_FOOD_MADE_TOTAL] = ListFoodMadeTotal;
        dict[KEY_LIST_FOOD_SOLD_TOTAL] = ListFoodSoldTotal;
        
        return dict;
    }
}

/// <summary>
/// Static owner of the single SelfTruck, which the static constructor loads from PlayerPrefs on
/// first use of the class.
/// </summary>
public class SelfTruckLogic
{
	private const string KEY_TRUCK_DATA = "truck_data";
	
    /// <summary>
    /// Raised after the map, shop or processor neko level rises.
    /// </summary>
    public delegate void OnNekoLevelUpDelegate();
    public static OnNekoLevelUpDelegate onNekoMapLevelUp;
    public static OnNekoLevelUpDelegate onNekoShopLevelUp;
    public static OnNekoLevelUpDelegate onNekoProcLevelUp;

    public delegate void OnFoodChangedDelegate();
    public static OnFoodChangedDelegate onFoodChanged;

    private static SelfTruck m_Truck;
    public static SelfTruck Truck { get { return m_Truck; } }

    static SelfTruckLogic()
    {
        m_Truck = new SelfTruck();
        string s = PlayerPrefs.GetString(KEY_TRUCK_DATA);
        if (!string.IsNullOrEmpty(s))
            m_Truck.FromDict(s.dictionaryFromJson());
    }

    /// <summary>
    /// With isCount false the material is stored without touching the found counters; always
    /// returns NO_ERROR.
    /// </summary>
    public static DataError AddMat(string matId, int quantity, bool isCount = true)
    {
        m_Truck.ListMat.AddValue(matId, quantity);
        if (isCount)
            AddMatTotal(matId, quantity);

        return DataError.NO_ERROR;
    }

    public static DataError RemoveMat(string matId, int quantity)
    {
        return m_Truck.ListMat.RemoveValue(matId, quantity);
    }

    /// <summary>
    /// Same as AddMat for food, feeding the made counters, and it always raises onFoodChanged.
    /// </summary>
    public static DataError AddFood(string foodId, int quantity, bool isCount = true)
    {
        m_Truck.ListFood.AddValue(foodId, quantity);
        if (isCount)
            AddFoodMadeTotal(foodId, quantity);

        if (onFoodChanged != null)
            onFoodChanged();

        return DataError.NO_ERROR;
    }

    /// <summary>
    /// onFoodChanged fires only when RemoveValue reports NO_ERROR.
    /// </summary>
    public static DataError RemoveFood(string foodId, int quantity)
    {

        DataError error = m_Truck.ListFood.RemoveValue(foodId, quantity);
        if (error == DataError.NO_ERROR && onFoodChanged != null)
            onFoodChanged();

        return error;
    }

    public static long MatQuantity(string matId)
    {
        return m_Truck.ListMat.Quantity(matId);
    }

    public static long FoodQuantity(string foodId)
    {
        return m_Truck.ListFood.Quantity(foodId);
    }

    /// <summary>
    /// Sum of all material counts; TotalFoodQuantity does the same for food.
    /// </summary>
    public static long TotalMatQuantity()
    {
        long q = 0;
        foreach (KeyValuePair<string, long> kv in m_Truck.ListMat)            
            q = q + kv.Value;
            
        return q;
    }

    public static long TotalFoodQuantity()
    {
        long q = 0;
        foreach (KeyValuePair<string, long> kv in m_Truck.ListFood)
            q = q + kv.Value;
            
        return q;
    }

    /// <summary>
    /// Adds to the per-level and lifetime found counters; a true result from the lifetime AddValue
    /// sets the material note.
    /// </summary>
    public static void AddMatTotal(string matId, int quantity)
    {
        m_Truck.ListMatFoundNeko.AddValue(matId, quantity);

        bool newMat = m_Truck.ListMatFoundTotal.AddValue(matId, quantity);
        if (newMat)
            SelfNoteLogic.SetMat(true);

        #region Check mat to level up
        // Every required id must reach its quantity in the per-level counter. For example, needing
        // A 5 and B 3 with counts A 5 and B 2 fails on B, and one more B passes. An empty
        // requirement list passes at once.
        if (!SelfMapLogic.IsNekoMaxLevel())
        {
            NekoMapData nMap = SelfMapLogic.GetNextLevelNekoData();
            bool levelUp = true;
            // RequireMatId and RequireMatQuantity are read as parallel lists by index.
            for (int i = 0, count = nMap.RequireMatId.Count; i < count; i++)
            {	
                long q = m_Truck.ListMatFoundNeko.Quantity(nMap.RequireMatId[i]);
                if (q < nMap.RequireMatQuantity[i])
                {
                    levelUp = false;
                    break;
                }
            }

            // The counter is cleared so progress toward the following level starts at zero.
            // Remaining times are rescaled before NekoLevel rises, the order
            // SelfShopLogic.ChangeAllRemainTimeNekoLevelUp needs in order to read both the current
            // and the next level.
            if (levelUp)
            {
                m_Truck.ListMatFoundNeko.Clear();
                SelfMapLogic.ChangeAllRemainTimeNekoLevelUp();
                SelfMapLogic.Map.NekoLevel++;
                
                SelfNoteLogic.SetAchi(SelfNoteLogic.ACHI_KURO_LEVEL, SelfMapLogic.Map.NekoLevel);
                
                if (onNekoMapLevelUp != null)
                    onNekoMapLevelUp();
            }
        }
        #endregion
    }

    /// <summary>
    /// Mirrors AddMatTotal for food made, checked against the processor's next-level needs.
    /// </summary>
    public static void AddFoodMadeTotal(string foodId, int quantity)
    {
        m_Truck.ListFoodMadeNeko.AddValue(foodId, quantity);

        bool newFood = m_Truck.ListFoodMadeTotal.AddValue(foodId, quantity);
        if (newFood)
            SelfNoteLogic.SetFood(true);

        #region Check food can level up
        if (!SelfProcLogic.IsNekoMaxLevel())
        {
            NekoProcData nProc = SelfProcLogic.GetNextLevelNekoData();
            bool levelUp = true;
            for (int i = 0, count = nProc.RequireFoodId.Count; i < count; i++)
            {
                long q = m_Truck.ListFoodMadeNeko.Quantity(nProc.RequireFoodId[i]);
                if (q < nProc.RequireFoodQuantity[i])
                {
                    levelUp = false;
                    break;
                }
            }

            if (levelUp)
            {
                m_Truck.ListFoodMadeNeko.Clear();
                SelfProcLogic.ChangeAllRemainTimeNekoLevelUp();
                SelfProcLogic.Procs.NekoLevel++;

                SelfNoteLogic.SetAchi(SelfNoteLogic.ACHI_MIKE_LEVEL, SelfProcLogic.Procs.NekoLevel);
                
                if (onNekoProcLevelUp != null)
                    onNekoProcLevelUp();
            }
        }
        #endregion
    }

    /// <summary>
    /// Called for every sale through SelfShopLogic and counts toward the shop's next neko level;
    /// unlike the other two counters, it sets no new-item note.
    /// </summary>
    public static void AddFoodSoldTotal(string foodId, int quantity)
    {
        m_Truck.ListFoodSoldNeko.AddValue(foodId, quantity);
        m_Truck.ListFoodSoldTotal.AddValue(foodId, quantity);

        if (!SelfShopLogic.IsNekoMaxLevel())
        {
            NekoShopData nShop = SelfShopLogic.GetNextLevelNekoData();
            bool levelUp = true;
            for (int i = 0, count = nShop.RequireFoodId.Count; i < count; i++)
            {
                long q = m_Truck.ListFoodSoldNeko.Quantity(nShop.RequireFoodId[i]);
                if (q < nShop.RequireFoodQuantity[i])
                {
                    levelUp = false;
                    break;
                }
            }

            if (levelUp)
            {
                m_Truck.ListFoodSoldNeko.Clear();
                SelfShopLogic.ChangeAllRemainTimeNekoLevelUp();
                SelfShopLogic.Shop.NekoLevel++;

                SelfNoteLogic.SetAchi(SelfNoteLogic.ACHI_MIRO_LEVEL, SelfShopLogic.Shop.NekoLevel);
                
                if (onNekoShopLevelUp != null)
                    onNekoShopLevelUp();
            }
        }
    }

    /// <summary>
    /// Writes the truck as JSON to PlayerPrefs.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetString(KEY_TRUCK_DATA, Json.Serialize(m_Truck.ToDict()));
    }
}
