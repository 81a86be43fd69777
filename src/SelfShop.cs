/*
 * Holds the shop's saved state: car level, cat level, waiting gold, total gold and per-food
 * entries, and converts it to and from a string-keyed dictionary. FromDict reads every key with
 * the dictionary indexer, so a missing key throws, and ToDict writes the same key names back. The
 * three limit properties read the StoreCar row for CarLevel on each access, so raising CarLevel
 * changes them at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelfShop
{
    /// <summary>
    /// The car level is saved under the key "level", not a car-specific name.
    /// </summary>
    private const string KEY_LEVEL = "level";
    private const string KEY_NEKO_LEVEL = "neko_level";
    private const string KEY_LIST_FOOD = "list_food";
    private const string KEY_WAITING_GOLD = "waiting_gold";
    private const string KEY_TOTAL_GOLD = "total_gold";

    public int CarLevel = Default.DEFAULT_CAR_LEVEL;
    public int NekoLevel = Default.DEFAULT_NEKO_SHOP_LEVEL;

    public int WaitingGold;
    /// <summary>
    /// TotalGold is a long and is read with ToLong, while WaitingGold is read as an int.
    /// </summary>
    public long TotalGold;

    /// <summary>
    /// Entries may be null; null values are kept through loading and saving.
    /// </summary>
    public Dictionary<string, SelfFood> ListFood = new Dictionary<string, SelfFood>(); 

    public SelfShop()
    {
         
    }

    public void FromDict(Dictionary<String, System.Object> dict)
    {
        CarLevel = SSDataExtention.ToInt(dict[KEY_LEVEL]);
        NekoLevel = SSDataExtention.ToInt(dict[KEY_NEKO_LEVEL]);
        WaitingGold = SSDataExtention.ToInt(dict[KEY_WAITING_GOLD]);
        TotalGold = SSDataExtention.ToLong(dict[KEY_TOTAL_GOLD]);
        var dictlist = (Dictionary<String, System.Object>)dict[KEY_LIST_FOOD];
        // Entries are added with Add, so FromDict throws on a key already in ListFood and expects
        // a fresh instance.
        foreach (var item in dictlist)
        {
            SelfFood food = null;
            if(item.Value != null) {
                food = new SelfFood();
                food.FromDict((Dictionary<String, System.Object>)item.Value); 
            }            
            ListFood.Add(item.Key, food);
        }
    }

    public Dictionary<String, System.Object> ToDict()
    {        
        Dictionary<String, System.Object> dict = new Dictionary<string, object>();
        dict[KEY_LEVEL] = CarLevel;
        dict[KEY_NEKO_LEVEL] = NekoLevel;
        dict[KEY_WAITING_GOLD] = WaitingGold;
        dict[KEY_TOTAL_GOLD] = TotalGold;
        var dictlist = new Dictionary<String, System.Object>();
        foreach (var item in ListFood)
        {
            if (item.Value != null) {
                dictlist.Add(item.Key, item.Value.ToDict());
            } else {
                dictlist.Add(item.Key, null); 
            }            
        }
        dict[KEY_LIST_FOOD] = dictlist;
        return dict;
    }

    /// <summary>
    /// Truck limits come from the StoreCar row for the current car level.
    /// </summary>
    public int MaxQuantity
    {
        get {
            return StoreCar.GetDataByLevel(CarLevel).ShopMax;
        }        
    }

    /// <summary>
    /// Like MaxQuantity, this looks up the StoreCar row again on every read.
    /// </summary>
    public int MaxSlot
    {
        get
        {
            return StoreCar.GetDataByLevel(CarLevel).ShopSlot;
        }
    }

    public float PriceUp
    {
        get
        {
            return StoreCar.GetDataByLevel(CarLevel).ShopPriceUp;
        }
    }
    
}
