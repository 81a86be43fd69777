/*
 * Wraps an Adfurikun ad component behind static methods. Awake stores this component as the one
 * shared instance, and the wall, icon and interstitial calls then go through it. Most of these
 * calls do nothing when no instance or component is set. Showing an interstitial turns the scene
 * manager's top shield on, and the three handler methods below turn it off again.
 */
using UnityEngine;
using System.Collections;

public class AdManager : MonoBehaviour {

	const string ADFURIKUN_ICON_APPID = "YOUR_ADFURIKUN_ICON_APP_ID";

	[SerializeField] private AdfurikunUtility adfurikun;

	private static AdManager _instance;
	/// <summary>
	/// Counts the icon ads added since the last Awake, which resets it to zero.
	/// </summary>
	private static int _iconAdCount;

	public static int IconAdCount { get { return _iconAdCount; } }

	void Awake () {
		_instance = this;
		_iconAdCount = 0;
	}

	public static void ShowWallAd () {
		if (_instance != null && _instance.adfurikun != null) {
			_instance.adfurikun.showWallAd (_instance.adfurikun.gameObject);
		}
	}

	public static void AddIconAd (float x, float y, float scale = 1) {
		if (_instance != null && _instance.adfurikun != null) {
			// Width and height scale together, so a scale of 0.5 requests an 800 by 150 ad.
			_instance.adfurikun.addCustomSizeAd (ADFURIKUN_ICON_APPID, x, y, 1600 * scale, 300 * scale); 
			_iconAdCount ++;
		}
	}
	
	public static void ShowIconAd () {
		if (_instance != null && _instance.adfurikun != null) {
			_instance.adfurikun.showCustomSizeAd (0);
		}
	}
	
	public static void HideIconAd () {
		if (_instance != null && _instance.adfurikun != null) {
			_instance.adfurikun.hideCustomSizeAd (0);
		}
	}

	public static void ShowIntersAd () {
		// The shield stays on until one of the three handlers below runs.
		_instance.adfurikun.showIntersAd (_instance.gameObject);
		SSSceneManager.Instance.ShieldTopOn();
	}

	public void AdfurikunIntersAdClose () {
		SSSceneManager.Instance.ShieldTopOff();
	}

	public void AdfurikunIntersAdCustomClose () {
		SSSceneManager.Instance.ShieldTopOff();
	}

	public void AdfurikunIntersAdNotDisplayed () {
		SSSceneManager.Instance.ShieldTopOff();
	}

	public static void WaitThenShowIntersAd () {
		// Uses a fixed two-second delay, and the coroutine runs on the shared instance.
		_instance.StartWaitAndShowIntersAd(2);
	}

	public void StartWaitAndShowIntersAd (float time) {
		StartCoroutine(WaitAndShowIntersAd(time));
	}

	public IEnumerator WaitAndShowIntersAd (float time) {
		yield return new WaitForSeconds(time);
		ShowIntersAd();
	}
}
