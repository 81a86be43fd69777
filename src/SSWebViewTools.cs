/*
 * Turns UI layout measured in logical units into screen pixel margins, scaling by the logical and
 * real sizes that SSRootScale reports. RealMargin fits margins around a sprite, and
 * RealMarginVisibleFullWidth centres the visible width and reserves room for a footer.
 */
using UnityEngine;

public class SSWebViewTools 
{
	/// <summary>
	/// 引数"sprite"の上下左右の余白のpx値(横画面用)
	/// </summary>
	/// <param name="rootScale">ルートのスケール</param>
	/// <param name="sprite">余白を取りたいスプライト</param>
	/// <param name="left">左側の余白(出力値)</param>
	/// <param name="top">上側の余白(出力値)</param>
	/// <param name="right">右側の余白(出力値)</param>
	/// <param name="bottom">下側の余白(出力値)</param>
	public static void RealMargin(
		SSRootScale rootScale,
		UISprite sprite,
		out int left,
		out int top,
		out int right,
		out int bottom
		)
	{
		// The horizontal margins assume the sprite is centred: an 800-wide sprite on 1000 logical
		// units gives a ratio of 0.8, so each side is 10% of the real width.
		float ratio = sprite.width / rootScale.FullLogicWidth();
		left = Mathf.RoundToInt( (1f - ratio) / 2f * rootScale.FullRealWidth() );
		right = left;

		float originY = sprite.transform.localPosition.y;
		float logicHeight = rootScale.LogicHeight();
		// A positive localPosition.y moves the sprite up, which shrinks the top margin and grows
		// the bottom one by the same amount.
		float topMargin = ( logicHeight - sprite.height ) / 2f - originY;
		float bottomMargin = ( logicHeight - sprite.height ) / 2f + originY;
		top = Mathf.RoundToInt( topMargin / logicHeight * (float)rootScale.FullRealHeight() );
		bottom = Mathf.RoundToInt( bottomMargin / logicHeight * (float)rootScale.FullRealHeight() );
	}

	public static void RealMarginVisibleFullWidth(
		SSRootScale rootScale,
		int footerHeight,
		out int left,
		out int right,
		out int bottom
		)
	{
		int margin = Mathf.RoundToInt( ( Screen.width - rootScale.VisibleRealWidth() ) / 2f );
		int bottomMargin = Mathf.RoundToInt( footerHeight * (float)Screen.height / rootScale.LogicHeight() );
		
		left = margin;
		right = margin;
		bottom = bottomMargin;
	}
}
