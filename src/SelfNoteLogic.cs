/*
 * Tracks which note tabs show a "new" badge and which achievement tiers have been claimed, kept in
 * one shared SelfNote that is loaded from PlayerPrefs the first time the class is used. Each Set*
 * method raises a per-tab event when its flag turns on, and raises onHasNoNew once every flag is
 * off. Achievement progress is read live from the map, shop, process and order logic by tag.
 * IsEnoughAchi compares that progress against the tier thresholds, and TakeBonus claims the next
 * tier, awards its gems and saves.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;

public class SelfNoteLogic
{
    private const string KEY_NOTE_DATA = "note_data";

    /// <summary>
    /// Positions in ListNew; each must stay below DEFAULT_COUNT_PLAZA, the size of the list built
    /// on first run.
    /// </summary>
    public const int INDEX_MAT = 0;
    public const int INDEX_FOOD = 1;
    public const int INDEX_PROC = 2;
    public const int INDEX_CAR = 3;
    public const int INDEX_LOG = 4;
    public const int INDEX_ACHI = 5;

    public delegate void OnGetNewItemDelegate();
    public static OnGetNewItemDelegate onGetNewMat;
    public static OnGetNewItemDelegate onGetNewFood;
    public static OnGetNewItemDelegate onGetNewProc;
    public static OnGetNewItemDelegate onGetNewCar;
    public static OnGetNewItemDelegate onGetNewLog;
    public static OnGetNewItemDelegate onGetNewAchi;
    public delegate void OnHasNoNewDelegate();
    public static OnHasNoNewDelegate onHasNoNew;
    public delegate void OnTakeGemFromAchiDelegate(int gem);
    public static OnTakeGemFromAchiDelegate onTakeGemFromAchi;
    public delegate void OnNotEnoughAchiDelegate();
    public static OnNotEnoughAchiDelegate onNotEnoughAchi;

    private static SelfNote m_Note;

    static SelfNoteLogic()
    {
        m_Note = new SelfNote();
        string strNote = PlayerPrefs.GetString(KEY_NOTE_DATA);
        if (!string.IsNullOrEmpty(strNote))
        {
            m_Note.FromDict(Json.Deserialize(strNote) as Dictionary<string, object>);
        }
        else
        {
            // First run: every tab starts without a badge, and every achievement starts at -1,
            // meaning no tier has been claimed yet.
            m_Note.ListNew = new List<bool>();
            for (int index = 0; index < Default.DEFAULT_COUNT_PLAZA; index++)
            {
                m_Note.ListNew.Add(false);
            }

            m_Note.ListAchievement = new Dictionary<string, int>();
            foreach (AchievementData data in Achievement.Data)
            {
                m_Note.ListAchievement.Add(data.Tag, -1);
            }
        }
    }

    public static SelfNote Note
    {
        get { return m_Note; }
    }

    /// <summary>
    /// Returns early when the flag is unchanged, so events fire only on real transitions. The other
    /// five Set* methods behave the same way for their own index.
    /// </summary>
    public static void SetMat(bool isNew)
    {
        if (m_Note.ListNew[INDEX_MAT] == isNew)
            return;
        m_Note.ListNew[INDEX_MAT] = isNew;
        if (isNew)
        {
            if (onGetNewMat != null)
                onGetNewMat();
        }
        else
            CheckNoNew();
    }

    public static void SetFood(bool isNew)
    {
        if (m_Note.ListNew[INDEX_FOOD] == isNew)
            return;
        m_Note.ListNew[INDEX_FOOD] = isNew;
        if (isNew)
        {
            if (onGetNewFood != null)
                onGetNewFood();
        }
        else
            CheckNoNew();
    }

    public static void SetProc(bool isNew)
    {
        if (m_Note.ListNew[INDEX_PROC] == isNew)
            return;
        m_Note.ListNew[INDEX_PROC] = isNew;
        if (isNew)
        {
            if (onGetNewProc != null)
                onGetNewProc();
        }
        else
            CheckNoNew();
    }

    public static void SetCar(bool isNew)
    {
        if (m_Note.ListNew[INDEX_CAR] == isNew)
            return;
        m_Note.ListNew[INDEX_CAR] = isNew;
        if (isNew)
        {
            if (onGetNewCar != null)
                onGetNewCar();
        }
        else
            CheckNoNew();
    }

    public static void SetLog(bool isNew)
    {
        if (m_Note.ListNew[INDEX_LOG] == isNew)
            return;
        m_Note.ListNew[INDEX_LOG] = isNew;
        if (isNew)
        {
            if (onGetNewLog != null)
                onGetNewLog();
        }
        else
            CheckNoNew();
    }

    public static void SetAchi(bool isNew)
    {
        if (m_Note.ListNew[INDEX_ACHI] == isNew)
            return;
        m_Note.ListNew[INDEX_ACHI] = isNew;
        if (isNew)
        {
            if (onGetNewAchi != null)
                onGetNewAchi();
        }
        else
            CheckNoNew();
    }

    private static void CheckNoNew()
    {
        if (IsNoNew() && onHasNoNew != null)
            onHasNoNew();
    }

    /// <summary>
    /// Returns true for an empty list as well.
    /// </summary>
    public static bool IsNoNew()
    {
        bool result = true;
        foreach (bool isNew in m_Note.ListNew)
        {
            if (isNew)
            {
                result = false;
                break;
            }
        }

        return result;
    }

    public const string ACHI_DISTANCE = "Distance";
    public const string ACHI_TOTAL_GOLD = "TotalGold";
    public const string ACHI_KURO_LEVEL = "KuroLevel";
    public const string ACHI_MIRO_LEVEL = "MiroLevel";
    public const string ACHI_MIKE_LEVEL = "MikeLevel";
    public const string ACHI_SPECIAL_ORDER = "SpecialOrder";

    /// <summary>
    /// Unknown tags yield 0. Distance is truncated from TotalKm to a whole number.
    /// </summary>
    public static long GetQuantityByTag(string tag)
    {
        switch (tag)
        {
            case ACHI_DISTANCE:
                return (long)SelfMapLogic.Map.TotalKm;
            case ACHI_TOTAL_GOLD:
                return SelfShopLogic.Shop.TotalGold;
            case ACHI_KURO_LEVEL:
                return SelfMapLogic.Map.NekoLevel;
            case ACHI_MIRO_LEVEL:
                return SelfShopLogic.Shop.NekoLevel;
            case ACHI_MIKE_LEVEL:
                return SelfProcLogic.Procs.NekoLevel;
            case ACHI_SPECIAL_ORDER:
                return SelfOrderLogic.Orders.TotalSpecialFinish;
            default:
                break;
        }

        return 0;
    }

    /// <summary>
    /// ListAchievement[tag] is the last claimed tier index. The loop walks the tiers in order while
    /// their thresholds are met, and returns true at the first met tier above that index. With
    /// thresholds 10, 50, 100, a quantity of 60 and tier 0 claimed, tier 1 qualifies. The
    /// thresholds must be ascending for the early break to be correct.
    /// </summary>
    public static bool IsEnoughAchi(string tag)
    {
        long quantity = GetQuantityByTag(tag);
        AchievementData achi = Achievement.GetDataByTag(tag);
        int index = 0;
        foreach (int require in achi.RequireQuantity)
        {
            if (quantity >= require)
            {
                if (m_Note.ListAchievement[tag] < index)
                {
                    return true;
                }
            }
            else
            {
                break;
            }
            index++;
        }
        return false;
    }

    /// <summary>
    /// Lights the achievement tab badge when an unclaimed tier has been reached; the quantity is
    /// taken from GetQuantityByTag.
    /// </summary>
    public static void SetAchi(string tag, long quantity)
    {
        if (IsEnoughAchi(tag))
        {
            SetAchi(true);
        }
    }

    /// <summary>
    /// Claims exactly one tier per call. The stored index is raised first and then used to look up
    /// Gem, so going from -1 pays Gem[0]. Several reached tiers need several calls.
    /// </summary>
    public static DataError TakeBonus(string tag)
    {
        if (IsEnoughAchi(tag))
        {
            Note.ListAchievement[tag]++;
            AchievementData achi = Achievement.GetDataByTag(tag);
            int gem = achi.Gem[Note.ListAchievement[tag]];
            SelfCommonLogic.UpdateGem(gem);
            if (onTakeGemFromAchi != null)
                onTakeGemFromAchi(gem);

            GameManager.Instance.Save();

            return DataError.NO_ERROR;
        }
        else
        {
            if (onNotEnoughAchi != null)
                onNotEnoughAchi();
        }

        return DataError.NOT_ENOUGH_ACHIEVEMENT;
    }

    public static void Save()
    {
        PlayerPrefs.SetString(KEY_NOTE_DATA, Json.Serialize(m_Note.ToDict()));
    }
}
