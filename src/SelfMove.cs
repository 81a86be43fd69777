/*
 * Defines the move state names and the saved movement record: move type, start and finish times of
 * a timed move, per-screen moved flags, fever count, current country and visited countries. ToDict
 * and FromDict use the same keys. FromDict reads each one with the indexer, so all of them must be
 * present in saved data.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Globalization;
using Ext = SSDataExtention;

/// <summary>
/// These strings are stored as-is in SelfMove.Type and written to saved data unchanged.
/// </summary>
public class MoveType {
	public const string Normal = "Normal";
	public const string Moving = "Moving";
	public const string Fever = "Fever";
	public const string FeverSpecial = "FeverSpecial";
}

public class SelfMove {

	// key toán tử
	private const string KEY_MOVE_TYPE = "move_type";
	private const string KEY_START_TIME = "move_start_time";
	private const string KEY_FINISH_TIME = "move_finish_time";
	private const string KEY_MAP_MOVED = "map_moved";
	private const string KEY_SHOP_MOVED = "shop_moved";
	private const string KEY_PROC_MOVED = "proc_moved";
	private const string KEY_MOVED_COUNTRIES = "moved_countries";
	private const string KEY_FEVER_COUNT = "fever_count";
	private const string KEY_CURRENT_COUNTRY_ID = "current_country_id";
	
	// các biến để lưu trạng thái
	public string Type = MoveType.Normal;

	public bool MapMoved = false;
	public bool ShopMoved = false;
	public bool ProcMoved = false;
	public long FeverCount = 0;

	/// <summary>
	/// During fever, SelfMapLogic.GetCurrentKm scales the time left in this span to the maximum
	/// fever. With 120 seconds from start to finish and 30 left, it returns a quarter of the
	/// maximum.
	/// </summary>
	public System.DateTime StartTime;
	public System.DateTime FinishTime;
	public string CurrentCountryId = string.Empty;
	public List<string> MovedCountries = new List<string>();

	// constructor
	public SelfMove() {
	}


	// khôi phục lại trạng thái
	public void FromDict(Dictionary<string, object> dict) {
		
		// kiểm tra
		Type = dict[KEY_MOVE_TYPE].ToString();
		// Reads back the invariant-culture strings that ToDict writes.
		StartTime = Ext.ToDateTime(dict[KEY_START_TIME]);
		FinishTime = Ext.ToDateTime(dict[KEY_FINISH_TIME]);
		MapMoved = Ext.ToBool(dict[KEY_MAP_MOVED]);
		ShopMoved = Ext.ToBool(dict[KEY_SHOP_MOVED]);
		ProcMoved = Ext.ToBool(dict[KEY_PROC_MOVED]);
		MovedCountries = Ext.ToListString(dict[KEY_MOVED_COUNTRIES]);
		FeverCount = Ext.ToLong(dict[KEY_FEVER_COUNT]);
		CurrentCountryId = dict[KEY_CURRENT_COUNTRY_ID].ToString();

	}
	
	
	// đóng gói trạng thái
	public Dictionary<string, object> ToDict() {
		
		// kiểm tra
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict[KEY_MOVE_TYPE] = Type;
		// Dates are written in the invariant culture, so a change of the phone's language still
		// reads them back.
		dict[KEY_START_TIME] = StartTime.ToString(CultureInfo.InvariantCulture);
		dict[KEY_FINISH_TIME] = FinishTime.ToString(CultureInfo.InvariantCulture);
		dict[KEY_MAP_MOVED] = MapMoved;
		dict[KEY_SHOP_MOVED] = ShopMoved;
		dict[KEY_PROC_MOVED] = ProcMoved;
		dict[KEY_MOVED_COUNTRIES] = MovedCountries;
		dict[KEY_FEVER_COUNT] = FeverCount;
		dict[KEY_CURRENT_COUNTRY_ID] = CurrentCountryId;
		return dict;
	}
}
