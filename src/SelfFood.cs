/*
 * Keeps one food type as a list of per-unit remaining seconds, where the list length is the
 * quantity and a zero entry is a finished unit. NextSeconds counts the entries down as a queue,
 * FoodToGold and FirstFoodToGold remove finished units from the front only, and FromDict and
 * ToDict map both fields to and from a plain dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelfFood
{
    private const string KEY_ID = "id";
    private const string KEY_REMAIN_TIME = "remain_time";
    public long Quantity { get { return RemainTime.Count; } }
    public string Id;
    public List<int> RemainTime = new List<int>();

    public SelfFood()
    {

    }

    public void FromDict(Dictionary<String, System.Object> dict)
    {
        Id = dict[KEY_ID].ToString();
        RemainTime = SSDataExtention.ToListInt(dict[KEY_REMAIN_TIME]);
    }

    public Dictionary<String, System.Object> ToDict()
    {
        Dictionary<String, System.Object> dict = new Dictionary<string, object>();
        dict[KEY_ID] = Id;
        dict[KEY_REMAIN_TIME] = RemainTime;
        return dict;
    }

    public int FoodToGold()
    {
        int total = 0;
        if (RemainTime.Count == 0)
        {
            return 0;
        }
        // Stops at the first unfinished entry, so [0,0,4,0] returns 2 and leaves [4,0].
        while(RemainTime.Count > 0 && RemainTime[0] == 0)
        {
            RemainTime.RemoveAt(0);
            total++;
        }
        return total;        
    }

    /// <summary>
    /// Counts zero entries anywhere in the list, so [0,4,0] gives 2 while FoodToGold would remove
    /// only 1.
    /// </summary>
    public int CountWaitFood()
    {
        int total = 0;
        for (int i = 0; i < RemainTime.Count; i++)
        {
            if (RemainTime[i] == 0) {
                total++;
            }
        }

        return total;
    }

    public bool FirstFoodToGold()
    {
        if (RemainTime.Count > 0 && RemainTime[0] == 0) {
            RemainTime.RemoveAt(0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Entries run one after another: each gets count minus the original times of the entries
    /// ahead. With [5,3] and count 6, the first gets 6 and clamps to 0, the second gets 1 and
    /// becomes 2, giving [0,2].
    /// </summary>
    public void NextSeconds(int count)
    {   
        int remainTimeCount = RemainTime.Count;
        if (remainTimeCount > 0)
        {
            int totalTime = 0;
            for (int i = 0; i < remainTimeCount; i++)
            {
                int countInRecipe = count - totalTime;
                if (countInRecipe < 0) {
                    break;
                }

                // Added before subtracting so that later shares are based on this entry's original
                // time.
                totalTime += RemainTime[i];
                RemainTime[i] -= countInRecipe;
                if (RemainTime[i] < 0)
                {
                    RemainTime[i] = 0;
                }
            }
        }
    }

    public int TotalRemainTime()
    {
        int total = 0;
        for (int i = 0; i < RemainTime.Count; i++)
        {
            total += RemainTime[i];
        }
        return total;

    }
}
