/*
 * Converts player settings to and from a string-keyed dictionary. FromDict reads both keys with
 * the indexer, so a missing key throws, and ToDict stores the live bonus list, not a copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved player settings: push toggle and the ids of referral bonuses already claimed.
/// </summary>
public class SelfSetting
{
    private const string KEY_SETTING_PUSH = "setting_push";
    private const string KEY_SETTING_BONUS = "setting_bonus";

    /// <summary>
    /// Push stays on unless FromDict loads a saved value.
    /// </summary>
    public bool IsPush = true;
    public List<string> GotBonuses = new List<string>();

    public SelfSetting()
    {
 
    }

    public void FromDict(Dictionary<String, System.Object> dict)
    {
        IsPush = SSDataExtention.ToBool(dict[KEY_SETTING_PUSH]);
        GotBonuses = SSDataExtention.ToListString(dict[KEY_SETTING_BONUS]);
    }
    public Dictionary<String, System.Object> ToDict()
    {
        Dictionary<String, System.Object> dict = new Dictionary<string, object>();
        dict[KEY_SETTING_PUSH] = IsPush;
        dict[KEY_SETTING_BONUS] = GotBonuses;    
 
        return dict;
    }
}
