using UnityEngine;
using Ext = SSDataExtention;

using System.Collections.Generic;

/// <summary>
/// Stored map position with X and Y saved as JSON numbers.
/// </summary>
public class SelfLoc {

	// key toán tử
	private const string KEY_X = "x";
	private const string KEY_Y = "y";
	
	// các biến để lưu trạng thái
	public float X = 0f;
	public float Y = 0f;
	

	// constructor
	public SelfLoc(float x, float y) {
		X = x;
		Y = y;
		// Whole values get a tiny offset so they are never serialised as integers; FromDict then
		// always reads a fractional number.
		if (X % 1 == 0) {
			X += 0.000001f;
		}
		if (Y % 1 == 0) {
			Y += 0.000001f;
		}
	}
	public SelfLoc() {
		
	}

	
	// khôi phục lại trạng thái
	public void FromDict(Dictionary<string, object> dict) {
		X = Ext.ToFloat(dict[KEY_X]);
		Y = Ext.ToFloat(dict[KEY_Y]);
	}

	// đóng gói trạng thái
	public Dictionary<string, object> ToDict() {

		// kiểm tra
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict[KEY_X] = X;
		dict[KEY_Y] = Y;
		return dict;
	}

	/// <summary>
	/// Straight-line distance in the same units as X and Y, e.g. (0,0) to (3,4) gives 5.
	/// </summary>
	public static float operator -(SelfLoc l1, SelfLoc l2) {

		return Mathf.Sqrt(Mathf.Pow(l1.X - l2.X, 2) + Mathf.Pow(l1.Y - l2.Y, 2));
	}
}
