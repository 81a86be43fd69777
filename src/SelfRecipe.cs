/*
 * Holds one queued recipe's id and remaining seconds, with a countdown that clamps at zero. Only
 * the id and the seconds are saved; the callbacks are not.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//Save data
public class SelfRecipe
{
    private const string KEY_ID = "id";
    private const string KEY_REMAIN_TIME = "remain_time";
    public string Id;
    public int RemainTime;

    public delegate void OnUpdateTime();
    public OnUpdateTime onUpdateTime;
    public delegate void OnDone();
    public OnDone onDone;

    public SelfRecipe()
    {

    }

    public void FromDict(Dictionary<String, System.Object> dict)
    {
        Id = dict[KEY_ID].ToString();
        RemainTime = SSDataExtention.ToInt(dict[KEY_REMAIN_TIME]);
    }

    public Dictionary<String, System.Object> ToDict()
    {
        Dictionary<String, System.Object> dict = new Dictionary<string, object>();
        dict[KEY_ID] = Id;
        dict[KEY_REMAIN_TIME] = RemainTime;
        return dict;
    }

    public bool IsDone()
    {
        return RemainTime == 0;
    }

    /// <summary>
    /// Does nothing once RemainTime is 0, so onDone fires at most once per run down to zero, and
    /// onUpdateTime fires only while time remains. For example, RemainTime 5 with count 8 clamps to
    /// 0 and fires onDone.
    /// </summary>
    public void NextSeconds(int count)
    {
        if (RemainTime > 0)
        {
            RemainTime -= count;
            if (RemainTime < 0) {
                RemainTime = 0;
            }
            if (RemainTime > 0 && onUpdateTime != null)
            {
                onUpdateTime();
            }
            if (RemainTime == 0 && onDone != null)
            {
                onDone();
            }
        }
    }
}
