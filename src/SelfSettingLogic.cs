/*
 * Loads settings once from PlayerPrefs JSON and exposes the push and recommend-bonus state through
 * static calls; Save writes the state back under the same key.
 */
using System;
using UnityEngine;

public class SelfSettingLogic
{    
    private const string KEY_SETTING_DATA = "setting_data";
    private static SelfSetting m_Setting;
    public static SelfSetting Setting { get { return m_Setting; } }
    static SelfSettingLogic()
    {
        m_Setting = new SelfSetting();
        var str = PlayerPrefs.GetString(KEY_SETTING_DATA);
        if (!string.IsNullOrEmpty(str))
        {
            m_Setting.FromDict(str.dictionaryFromJson());
        }
    }

    public static bool IsPush()
    {
        return m_Setting.IsPush;
    }

    /// <summary>
    /// The argument is inverted: SetPush(true) turns push off.
    /// </summary>
    public static void SetPush(bool isOff)
    {
        m_Setting.IsPush = !isOff;
    }

    public static bool IsGotBonus(string id)
    {
        return m_Setting.GotBonuses.Contains(id);
    }

    /// <summary>
    /// An id already in GotBonuses returns GOT_RECOMMEND_BONUS_ALREADY. Otherwise the Recommend
    /// row's gems are added, the id is recorded so that later calls are rejected, and the game
    /// saves.
    /// </summary>
    public static DataError GetBonus(string id)
    {
        if (m_Setting.GotBonuses.Contains(id))
        {
            return DataError.GOT_RECOMMEND_BONUS_ALREADY;
        }
        var recommend = Recommend.GetDataById(id);
        var ret = SelfCommonLogic.UpdateGem(recommend.Gem);
        m_Setting.GotBonuses.Add(id);
        GameManager.Instance.Save();
        return DataError.NO_ERROR;
    }

    public static void Save()
    {
        PlayerPrefs.SetString(KEY_SETTING_DATA, MiniJSON.Json.Serialize(m_Setting.ToDict()));
    }

    
    
}
