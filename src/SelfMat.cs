using UnityEngine;

using System.Collections.Generic;
using Ext = SSDataExtention;

/// <summary>
/// One material still being gathered, or loaded from a save; RemainTime is its remaining gap in
/// seconds.
/// </summary>
public class SelfMat {

	// key toán tử
	private const string KEY_ID = "id";
	private const string KEY_REMAIN_TIME = "remain_time";
	
	// các biến để lưu trạng thái
	public string Id;
	public int RemainTime = 0;


	// constructor
	public SelfMat(string id, int remainTime) {
		Id = id;
		RemainTime = remainTime;
	}
	public SelfMat() {
		
	}
	
	
	// khôi phục lại trạng thái
	public void FromDict(Dictionary<string, object> dict) {
		Id = dict[KEY_ID].ToString();
		RemainTime = Ext.ToInt(dict[KEY_REMAIN_TIME]);
	}
	
	
	// đóng gói trạng thái
	public Dictionary<string, object> ToDict() {
		
		// kiểm tra
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict[KEY_ID] = Id;
		dict[KEY_REMAIN_TIME] = RemainTime;
		return dict;
	}



	// giảm số giây, trả lại số giây đã dùng
	public int NextSeconds(int count) {

		// trả lại giá trị
		int returnCount = 0;
		if (RemainTime >= count) {
			RemainTime -= count;
			returnCount = count;
		}
		else {
			returnCount = RemainTime;
			RemainTime = 0;
		}
		return returnCount;
	}
}
