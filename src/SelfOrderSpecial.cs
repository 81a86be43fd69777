/*
 * Extends a slot order with a RemainTime countdown, saved under its own key next to the base
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelfOrderSpecial : SelfOrder
{
    private const string KEY_REMAIN_TIME = "remain_time";

    public int RemainTime;

	public override void FromDict(Dictionary<string, object> dict)
	{
		base.FromDict(dict);
        RemainTime = SSDataExtention.ToInt(dict[KEY_REMAIN_TIME]);
	}

	public override Dictionary<string, object> ToDict()
	{
		Dictionary<string, object> dict = base.ToDict();
        dict[KEY_REMAIN_TIME] = RemainTime;
        return dict;
	}
}
