using UnityEngine;
using MiniJSON;
using System;
using System.Collections.Generic;

public class SelfMoveLogic
{
	private const string KEY_MOVE_DATA = "move_data";

	/// <summary>
	/// The single instance every method reads and changes. It is created before loading, so an
	/// empty PlayerPrefs entry leaves the defaults of a new SelfMove.
	/// </summary>
	private static SelfMove m_Moving;

	public delegate void OnFinishDelegate();
	public static OnFinishDelegate onFinish;

	static SelfMoveLogic()
	{
		m_Moving = new SelfMove();
		string strMove = PlayerPrefs.GetString(KEY_MOVE_DATA);
		if (!string.IsNullOrEmpty(strMove))
		{
			m_Moving.FromDict(MiniJsonExtension.dictionaryFromJson(strMove));
		}
	}

	public static SelfMove Moving
	{
		get { return m_Moving; }
	}

	public static void SetMoving()
	{
		Set(MoveType.Moving);
        GoogleAnalytics.SendEvent(
            Localization.instance.Get("action"),
            Localization.instance.Get("ga_move"),
            string.Empty,
            0
        );
	}

	public static void SetFever()
	{
		// A fever becomes special when FeverCount+1 is a multiple of
		// DEFAULT_DELAY_TO_FEVER_SPECIAL+1, skipping count 0. With a delay of 3, counts 3, 7 and
		// 11 give a special fever. Both branches increment FeverCount, so the cycle advances on
		// every fever.
		if (Moving.FeverCount != 0 &&
			(Moving.FeverCount + 1) % (Default.DEFAULT_DELAY_TO_FEVER_SPECIAL + 1) == 0)
		{
			Set(MoveType.FeverSpecial);
			RandomCountrySpecial();
		}
		else
		{
			Set(MoveType.Fever);
			RandomCountry();
		}
        GoogleAnalytics.SendEvent(
            Localization.instance.Get("action"),
             Localization.instance.Get("ga_fever"),
            string.Empty,
            0
        );
    }

    /// <summary>
    /// Picks a random country not yet in MovedCountries. Once every country has been visited, the
    /// list is cleared and the pick is made from all of them, so each country comes up once per
    /// round. The pick is recorded, made current, and FeverCount is raised.
    /// </summary>
    private static CountryData RandomCountry()
    {
        List<CountryData> ListCountry = Country.Data;
        List<CountryData> ListTemp = new List<CountryData>();
        // The lists are compared only by count, so MovedCountries must hold only ids from
        // Country.Data, with no repeats.
        if (Moving.MovedCountries.Count == ListCountry.Count)
        {
            Moving.MovedCountries.Clear();
            ListTemp = ListCountry;
        }
        else
        {
            foreach (CountryData data in ListCountry)
            {
                if (!Moving.MovedCountries.Contains(data.Id))
                {
                    ListTemp.Add(data);
                }
            }
        }
        int select = UnityEngine.Random.Range(0, ListTemp.Count);
        Moving.MovedCountries.Add(ListTemp[select].Id);

		Moving.CurrentCountryId = ListTemp[select].Id;
		Moving.FeverCount++;

        return ListTemp[select];
    }

    /// <summary>
    /// Uses a fixed country id and leaves MovedCountries alone, so a special fever does not use up
    /// a slot in the random round.
    /// </summary>
    private static void RandomCountrySpecial()
	{
		Moving.CurrentCountryId = "1";
		Moving.FeverCount++;
	}

	private static void OnFinish(string name)
	{
		if (onFinish != null)
		{
			onFinish();
		}
	}

	/// <summary>
	/// Resets all three area flags, so a new move starts with map, shop and process on normal
	/// timing. FinishTime is StartTime plus the type's Time in seconds, so a Time of 600 ends the
	/// move ten minutes after it starts.
	/// </summary>
	private static void Set(string type)
	{
		MoveData dataMove = Move.GetDataByType(type);

		m_Moving.Type = type;
		m_Moving.MapMoved = false;
		m_Moving.ShopMoved = false;
		m_Moving.ProcMoved = false;
		m_Moving.StartTime = DateTime.Now;
		m_Moving.FinishTime = DateTime.Now.AddSeconds(dataMove.Time);
	}

	/// <summary>
	/// The flag guard makes this a no-op when already normal, so remain times are never converted
	/// twice in the same direction. The five sibling methods below follow the same pattern.
	/// </summary>
	public static void SetMapToNormal()
	{
		if (!m_Moving.MapMoved)
			return;

		m_Moving.MapMoved = false;
		SelfMapLogic.ChangeAllRemainTimeToNormal();
	}

	public static void SetNormalToMap()
	{
		if (m_Moving.MapMoved)
			return;

		m_Moving.MapMoved = true;
		SelfMapLogic.ChangeAllRemainTimeToMoving();
	}

	public static void SetShopToNormal()
	{
		if (!m_Moving.ShopMoved)
			return;

		m_Moving.ShopMoved = false;
		SelfShopLogic.ChangeAllRemainTimeToNormal();
	}

	public static void SetNormalToShop()
	{
		if (m_Moving.ShopMoved)
			return;

		m_Moving.ShopMoved = true;
		SelfShopLogic.ChangeAllRemainTimeToMoving();
	}

	public static void SetProcToNormal()
	{
		if (!m_Moving.ProcMoved)
			return;

		m_Moving.ProcMoved = false;
		SelfProcLogic.ChangeAllRemainTimeToNormal();
	}

	public static void SetNormalToProc()
	{
		if (m_Moving.ProcMoved)
			return;

		m_Moving.ProcMoved = true;
		SelfProcLogic.ChangeAllRemainTimeToMoving();
	}

	public static MoveData GetMoveData()
	{
		return Move.GetDataByType(m_Moving.Type);
	}

	/// <summary>
	/// Both ends of the window are inclusive.
	/// </summary>
	public static bool IsMovingNow()
	{
		DateTime cur = DateTime.Now;
		if (cur >= m_Moving.StartTime && cur <= m_Moving.FinishTime)
		{
			return true;
		}

		return false;
	}

    /// <summary>
    /// Changes only the type, not the time window, so IsMovingNow can still return true while
    /// IsFeverNow becomes false.
    /// </summary>
    public static void SetMovingToNormal()
	{
		Moving.Type = MoveType.Normal;
	}

	public static bool IsFeverNow()
	{
		return IsMovingNow() && IsFeverType();
	}

	public static bool IsFeverType()
	{
		return Moving.Type == MoveType.Fever
			|| Moving.Type == MoveType.FeverSpecial;
	}

	public static bool IsFeverNormal()
	{
		return Moving.Type == MoveType.Fever;
	}

	public static bool IsFeverSpecial()
	{
		return Moving.Type == MoveType.FeverSpecial;
	}

	public static void Save()
	{
		PlayerPrefs.SetString(KEY_MOVE_DATA, Json.Serialize(m_Moving.ToDict()));
	}
}
