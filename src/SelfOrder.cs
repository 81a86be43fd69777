/*
 * Stores one order in a slot: its catalogue id, whether the player has opened it yet, and its
 * FinishTime, then converts them to and from a dictionary. FinishTime is written with the
 * invariant culture, so a saved value reads back the same whatever the device locale.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class SelfOrder
{
    private const string KEY_ID = "id";
    private const string KEY_IS_NEW = "is_new";
    private const string KEY_FINISH_TIME = "finish_time";

    public string Id;
    /// <summary>
    /// Cleared by SelectOrder or SelectSpecial when the player views the order.
    /// </summary>
    public bool IsNew = true;
    /// <summary>
    /// Global.MaxDateTime marks an order that is still open; any other value is the moment it was
    /// finished or deleted.
    /// </summary>
    public DateTime FinishTime;

	public virtual void FromDict(Dictionary<string, object> dict)
	{
		Id = dict[KEY_ID].ToString();
        IsNew = SSDataExtention.ToBool(dict[KEY_IS_NEW]);
        FinishTime = SSDataExtention.ToDateTime(dict[KEY_FINISH_TIME]);
	}

	public virtual Dictionary<string, object> ToDict()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict[KEY_ID] = Id;
		dict[KEY_IS_NEW] = IsNew;
        dict[KEY_FINISH_TIME] = FinishTime.ToString(CultureInfo.InvariantCulture);
        return dict;
	}
}
