using UnityEngine;
using Ext = SSDataExtention;

using System.Collections.Generic;

/// <summary>
/// Persisted state of the timed gift: per-telescope-level gem win counts, seconds until the next
/// gift, and the user shown as the sender.
/// </summary>
public class SelfGift {

	// key toán tử
	private const string KEY_LIST_GEM_COUNT = "list_gem_count";
	private const string KEY_REMAIN_TIME = "remain_time";
	private const string KEY_USER_NAME = "user_name";
	private const string KEY_USER_IMAGE = "user_image";
	
	// các biến để lưu trạng thái
	public List<int> ListGemCount = new List<int>();
	/// <summary>
	/// Counts down while the map ticks; zero means a gift is ready to take.
	/// </summary>
	public int RemainTime = Default.DEFAULT_DELAY_GIFT;
	public string UserName = string.Empty;
	public string UserImage = string.Empty;

	// constructor
	public SelfGift() {
	}


	// khôi phục lại trạng thái
	public void FromDict(Dictionary<string, object> dict) {

		// kiểm tra
		ListGemCount = Ext.ToListInt(dict[KEY_LIST_GEM_COUNT]);
		// Every key must be present, since a missing key throws on the indexer; saves written by
		// ToDict always contain all four.
		RemainTime = Ext.ToInt(dict[KEY_REMAIN_TIME]);
		UserName = dict[KEY_USER_NAME].ToString();
		UserImage = dict[KEY_USER_IMAGE].ToString();
	}
	
	
	// đóng gói trạng thái
	public Dictionary<string, object> ToDict() {
		
		// kiểm tra
		Dictionary<string, object> dict = new Dictionary<string, object>();
		// ListGemCount is indexed by telescope level minus one, so its length must cover the
		// highest level.
		dict[KEY_LIST_GEM_COUNT] = ListGemCount;
		dict[KEY_REMAIN_TIME] = RemainTime;
		dict[KEY_USER_NAME] = UserName;
		dict[KEY_USER_IMAGE] = UserImage;
		return dict;
	}
}
