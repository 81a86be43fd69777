/*
 * ScreenScale reports a fixed scale of 1 between logical and physical pixels.
 */
using UnityEngine;

public class ScreenTools
{
	/// <summary>
	/// 論理px当たりの物理px(mCamRectに対する比率)
	/// </summary>
	public static float ScreenScale()
	{
		return 1f;
	}
}
