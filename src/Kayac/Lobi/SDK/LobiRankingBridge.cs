namespace Kayac.Lobi.SDK
{
	using UnityEngine;
	
	/// <summary>
	/// ランキングを表示するためのブリッジ。
	/// </summary>
	public class LobiRankingBridge
	{
		/// <summary>
		/// ランキングを開く
		/// </summary>
		public static void PresentRanking()
		{
			#if UNITY_ANDROID && !UNITY_EDITOR
				AndroidJavaClass revolverBridge = new AndroidJavaClass("com.kayac.lobi.sdk.ranking.unity.LobiRankingBridge");			
				revolverBridge.CallStatic("presentRanking");
			#endif
		}
	}
}
