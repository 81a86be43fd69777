using UnityEngine;
using Ext = SSDataExtention;

using System.Collections.Generic;

/// <summary>
/// Persisted wallet: gold, gems, and the gold taken from the shop that waits to be added to Gold
/// one entry at a time (SelfCommonLogic.TakeOneFromWaitingGold).
/// </summary>
public class SelfCommon {

	// key toán tử
	private const string KEY_GOLD = "gold";
	private const string KEY_GEM = "gem";
	private const string KEY_WAITING_GOLD = "waiting_gold";

	// các biến để lưu trạng thái
	/// <summary>
	/// A new game starts with enough gold for a first upgrade and enough gems for the tutorial's
	/// two instant finishes.
	/// </summary>
	public long Gold = 1000;
	public long Gem = 10;
	public List<int> WaitingGold = new List<int>();

	// constructor
	public SelfCommon() {
	}


	// khôi phục lại trạng thái
	public void FromDict(Dictionary<string, object> dict) {
		Gold = Ext.ToLong(dict[KEY_GOLD]);
		Gem = Ext.ToLong(dict[KEY_GEM]);
		WaitingGold = Ext.ToListInt(dict[KEY_WAITING_GOLD]);
	}


	// đóng gói trạng thái
	public Dictionary<string, object> ToDict() {
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict[KEY_GOLD] = Gold;
		dict[KEY_GEM] = Gem;
		dict[KEY_WAITING_GOLD] = WaitingGold;
		return dict;
	}
}
