/*
 * Holds the map-side save state: bag, telescope and neko levels, fever and distance counters,
 * current city and location, material counts, per-city visit counts, saved locations, pending
 * materials and the gift record. ToDict builds a string-keyed dictionary, nesting each SelfLoc,
 * SelfMat and SelfGift as its own dictionary. FromDict reads every one of those keys back with the
 * indexer, so a key missing from saved data throws. Capacity reads the bag size for BagLevel from
 * StoreBag.
 */
using UnityEngine;
using Ext = SSDataExtention;

using System.Collections.Generic;

public class SelfMap {

	// key toán tử
	private const string KEY_BAG_LEVEL = "bag_level";
	private const string KEY_TELESCOPE_LEVEL = "telescope_level";
	private const string KEY_NEKO_LEVEL = "neko_level";
	
	private const string KEY_LIST_WAITING_MAT = "list_waiting_mat";
	private const string KEY_LIST_MAT = "list_mat";
	private const string KEY_LIST_LOC = "list_loc";
	private const string KEY_LIST_CITY = "list_city";
	
	private const string KEY_CURRENT_CITY = "current_city";
	private const string KEY_CURRENT_LOC = "current_loc";
	private const string KEY_CURRENT_FEVER = "current_fever";
	private const string KEY_TOTAL_KM = "total_km";

	private const string KEY_GIFT = "gift";

	
	// các biến để lưu trạng thái
	public int BagLevel = Default.DEFAULT_BAG_LEVEL;
	public int TelescopeLevel = Default.DEFAULT_TELESCOPE_LEVEL;
	public int NekoLevel = Default.DEFAULT_NEKO_MAP_LEVEL;
	/// <summary>
	/// Both start at 0.001 rather than zero, and StartFever in SelfMapLogic resets CurrentFever to
	/// the same value.
	/// </summary>
	public float CurrentFever = 0.001f;
	public float TotalKm = 0.001f;

	public string CurrentCity = string.Empty;
	/// <summary>
	/// Stays null until a location is set; ToDict then writes a null entry for it.
	/// </summary>
	public SelfLoc CurrentLoc = null;

	public Dictionary<string, int> ListMat = new Dictionary<string, int>();
	public Dictionary<string, SelfLoc> ListLoc = new Dictionary<string, SelfLoc>();
	public Dictionary<string, int> ListCity = new Dictionary<string, int>();

	/// <summary>
	/// Time passing in SelfMapLogic.Next is spent on the front entries first. Each entry's
	/// RemainTime is the gap after the previous entry, built by CreateMaterials from differences
	/// between sorted time points.
	/// </summary>
	public List<SelfMat> ListWaitingMat = new List<SelfMat>();

	public SelfGift Gifts = new SelfGift();

	// constructor
	public SelfMap() {
	}


	// khôi phục lại trạng thái
	public void FromDict(Dictionary<string, object> dict) {

		// kiểm tra
		BagLevel = Ext.ToInt(dict[KEY_BAG_LEVEL]);
		TelescopeLevel = Ext.ToInt(dict[KEY_TELESCOPE_LEVEL]);
		NekoLevel = Ext.ToInt(dict[KEY_NEKO_LEVEL]);

		ListMat = Ext.ToDictInt((Dictionary<string, object>)dict[KEY_LIST_MAT]);
		ListCity = Ext.ToDictInt((Dictionary<string, object>)dict[KEY_LIST_CITY]);

		CurrentCity = dict[KEY_CURRENT_CITY].ToString();
		CurrentFever = Ext.ToFloat(dict[KEY_CURRENT_FEVER]);
		TotalKm = Ext.ToFloat(dict[KEY_TOTAL_KM]);
		// A null entry leaves CurrentLoc as it was, which is null on a new map.
		if (dict[KEY_CURRENT_LOC] != null) {
			CurrentLoc = new SelfLoc();
			CurrentLoc.FromDict((Dictionary<string, object>)dict[KEY_CURRENT_LOC]);
		}

		// Loaded materials are appended to the existing list, and locations are added to ListLoc,
		// so both keep whatever the object already holds.
		List<object> matJsons = (List<object>)dict[KEY_LIST_WAITING_MAT];
		foreach (object matJson in matJsons) {
			SelfMat newMat = new SelfMat();
			newMat.FromDict((Dictionary<string, object>)matJson);
			ListWaitingMat.Add(newMat);
		}

		Dictionary<string, object> locDict = (Dictionary<string, object>)dict[KEY_LIST_LOC];
		foreach (KeyValuePair<string, object> kv in locDict) {
			SelfLoc newLoc = new SelfLoc();
			newLoc.FromDict((Dictionary<string, object>)kv.Value);
			ListLoc.Add(kv.Key, newLoc);
		}

		Gifts.FromDict((Dictionary<string, object>)dict[KEY_GIFT]);
	}
	
	
	// đóng gói trạng thái
	public Dictionary<string, object> ToDict() {
		
		// kiểm tra
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict[KEY_BAG_LEVEL] = BagLevel;
		dict[KEY_TELESCOPE_LEVEL] = TelescopeLevel;
		dict[KEY_NEKO_LEVEL] = NekoLevel;
		dict[KEY_LIST_MAT] = ListMat;
		dict[KEY_LIST_CITY] = ListCity;
		dict[KEY_CURRENT_CITY] = CurrentCity;
		dict[KEY_CURRENT_FEVER] = CurrentFever;
		dict[KEY_TOTAL_KM] = TotalKm;
		if (CurrentLoc != null) {
			dict[KEY_CURRENT_LOC] = CurrentLoc.ToDict();
		}
		else {
			// The key is still written so that the FromDict indexer finds it when reading back.
			dict[KEY_CURRENT_LOC] = null;
		}

		// list materials
		List<object> matJsons = new List<object>();
		foreach (SelfMat mat in ListWaitingMat) {
			matJsons.Add(mat.ToDict());
		}
		dict[KEY_LIST_WAITING_MAT] = matJsons;

		Dictionary<string, object> locDict = new Dictionary<string, object>();
		foreach (KeyValuePair<string, SelfLoc> kv in ListLoc) {
			locDict.Add(kv.Key, kv.Value.ToDict());
		}
		dict[KEY_LIST_LOC] = locDict;

		dict[KEY_GIFT] = Gifts.ToDict();
		return dict;
	}


	// sức chứa tối đa của hệ thống
	public int Capacity {
		get { return StoreBag.GetBagSizeByLevel(BagLevel); }
	}
	
	public int TimeFull {
		get { return StoreBag.GetBagSizeByLevel(BagLevel); }
	}
}
