/*
 * Grants gem bonuses from two sources: launches through the kochineko URL scheme and completed
 * Facebook or Twitter shares. The setters store the URL scheme, host, path and fragment in static
 * fields. After the app resumes, CheckOpenFromOtherApp reads those fields, takes the first number
 * in the path as the amount and the host as the bonus type, and passes them to HandleBonus.
 * HandleBonus clamps the amount, checks a day stamp in PlayerPrefs keyed by type plus source, pays
 * and saves gems, then clears the stored URL parts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Text.RegularExpressions;
using Prime31;

public class SchemeManager : MonoBehaviour
{
		private const string LAST_TIME_GET_BONUS = "last_get_";

		/// <summary>
		/// Format string whose {0} receives the clamped bonus amount for the success popup.
		/// </summary>
		private const string BONUS_TEXT = "{0}にゃんコインゲット！！！";

		private const string CAN_NOT_GET_TODAY_ONETIME = "このボーナスは1度しかもらえませんよ。";

		private const string CAN_NOT_GET_TODAY_EVERYDAY = "このボーナスは1日1度までです。";

		private const string SHARE_FB_KEY = "fb_share";

		private const string SHARE_TW_KEY = "tw_share";

		private const string BONUS_TYPE_ONE_TIME = "onetime";

		private const string BONUS_TYPE_EVERYDAY = "everyday";

		/// <summary>
		/// Upper bound applied in HandleBonus, so a path of /50 pays 20.
		/// </summary>
		private const int MAX_BONUS = 20;

		private const string SCHEME = "kochineko";

		/// <summary>
		/// Static so that values stored through an instance setter are visible to the static
		/// CheckOpenFromOtherApp.
		/// </summary>
		private static string _parameterScheme;

		private static string _parameterHost;

		private static string _parameterPath;

		private static string _parameterFragment;

		public void SetScheme (string scheme)
		{
				_parameterScheme = scheme;
		}

		public void SetHost (string host)
		{
				_parameterHost = host;
		}

		public void SetPath (string path)
		{
				_parameterPath = path;
		}

		public void SetFragment (string fragment)
		{
				_parameterFragment = fragment;
		}

		public static void CheckOpenFromOtherApp ()
		{
				// No bonus is handled before the tutorial has been played, and the stored URL
				// parts stay in place for a later check.
				if (!GameManager.Instance.PlayedTutorial) {
						return;
				}
        
				if (!string.IsNullOrEmpty (_parameterScheme) && _parameterScheme == SCHEME) {
						int _bonusNumber = 0;
						number = new System.Text.StringBuilder (_parameterPath);
						// Only the first run of digits counts: a path /12/3 gives 12. When no
						// digits match, TryParse fails and leaves the amount at 0.
						int.TryParse (System.Text.RegularExpressions.Regex.Match (number.ToString (), @"\d+").Value, out _bonusNumber);
						bonusType = new System.Text.StringBuilder (_parameterHost);
						appName = new System.Text.StringBuilder (_parameterFragment);
						// An empty fragment skips the bonus and does not clear the stored URL
						// parts.
						if (!string.IsNullOrEmpty (appName.ToString ())) {
								// Any app can write the fragment, so the limits are kept for the scheme as a whole.
								string sourceAppBundleId = SCHEME;
								HandleBonus (sourceAppBundleId, bonusType.ToString (), _bonusNumber, appName.ToString (), true);
						}
				}
		}


		public static void _unityLog (string str)
		{
				Debug.Log (str);
		}

		/// <summary>
		/// Scratch builders used by CheckOpenFromOtherApp and replaced on each HandleBonus call;
		/// inside HandleBonus, the parameters named bonusType and appName hide these fields.
		/// </summary>
		private static StringBuilder bonusType = new StringBuilder (32);

		private static StringBuilder number = new StringBuilder (16);

		private static StringBuilder appName = new StringBuilder (256);

		IEnumerator WaitAndCall (float time, Action callback)
		{
				yield return new WaitForSeconds (time);
				if (callback != null) {
						callback ();
				}
		}

		/// <summary>
		/// When the app resumes, the check runs 0.2 seconds later through a coroutine on this
		/// component.
		/// </summary>
		void OnApplicationPause (bool isPause)
		{
				if (!isPause) {
						StartCoroutine (WaitAndCall (0.2f, () => {
								CheckOpenFromOtherApp ();
						}));
				}
		}

		/// <summary>
		/// With the scheme emptied, later CheckOpenFromOtherApp calls pay nothing until the setters
		/// store a new scheme.
		/// </summary>
		private static void RefreshSchemeState ()
		{
				_parameterHost = string.Empty;
				_parameterPath = string.Empty;
				_parameterFragment = string.Empty;
				_parameterScheme = string.Empty;
		}

		private static void ReAllocString ()
		{
				bonusType = new StringBuilder (32);
				number = new StringBuilder (16);
				appName = new StringBuilder (256);
		}

		/// <summary>
		/// Clamps the amount to 0..MAX_BONUS, so -3 becomes 0 and 25 becomes 20. The PlayerPrefs
		/// key is the type followed by the source, such as everydayfb_share. Types other than
		/// everyday and onetime pay nothing but still clear the URL state.
		/// </summary>
		public static void HandleBonus (string sourceAppBundleId, string bonusType, int _bonusNumber, string appName, bool showPopupIfFailed)
		{
				int _bonus = _bonusNumber;
				if (_bonus < 0) {
						_bonus = 0;
				}

				if (_bonus > MAX_BONUS) {
						_bonus = MAX_BONUS;
				}

				_unityLog ("Source app bundle id: " + sourceAppBundleId);
				_unityLog ("Bonus type: " + bonusType);
				_unityLog ("App name: " + appName);

				ReAllocString ();
				// Everyday bonus is paid when the stored day of year differs from today's: stored
				// 45 with today 45 refuses, while today 46 pays and stores 46. The default -1
				// never equals a day of year, so the first claim pays.
				if (bonusType == BONUS_TYPE_EVERYDAY) {

						int time = PlayerPrefs.GetInt (bonusType + sourceAppBundleId, -1);
						if (DateTime.Now.DayOfYear != time) {
								PopUp.Notify (string.Format (BONUS_TEXT, _bonus), "img-note-jem-get");
								SelfCommonLogic.UpdateGem (_bonus);
								SelfCommonLogic.Save ();
								_unityLog ("***********Save Pref EVERY: " + sourceAppBundleId + ", " + DateTime.Now.DayOfYear.ToString ());
								// The stamp is written with SetInt only; this method does not call
								// PlayerPrefs.Save itself.
								PlayerPrefs.SetInt (bonusType + sourceAppBundleId, DateTime.Now.DayOfYear);

						} else {
								if (showPopupIfFailed) {
										PopUp.Notify (CAN_NOT_GET_TODAY_EVERYDAY, "img-error");
								}
						}

				} else {
						// Onetime bonus is blocked by any stored value, not just a particular day;
						// the day written only marks it as taken.
						if (bonusType == BONUS_TYPE_ONE_TIME) {
								int time = PlayerPrefs.GetInt (bonusType + sourceAppBundleId, -1);

								if (time == -1) {
										PopUp.Notify (string.Format (BONUS_TEXT, _bonus), "img-note-jem-get");
										SelfCommonLogic.UpdateGem (_bonus);
										SelfCommonLogic.Save ();
										_unityLog ("***********Save Pref ONCE: " + sourceAppBundleId + ", " + DateTime.Now.DayOfYear.ToString ());
										PlayerPrefs.SetInt (bonusType + sourceAppBundleId, DateTime.Now.DayOfYear);

								} else {
										if (showPopupIfFailed) {
												PopUp.Notify (CAN_NOT_GET_TODAY_ONETIME, "img-error");
										}
								}
						}
				}
				RefreshSchemeState ();

		}

		/// <summary>
		/// Share results arrive through these plugin events, and every success route calls
		/// HandleBonus with the everyday type, an amount of 1 and no failure popup.
		/// </summary>
		private void Start ()
		{
				FacebookManager.shareDialogSucceededEvent -= facebookShareComplete;
				TwitterManager.requestDidFinishEvent -= twitterShareComplete;

				FacebookManager.shareDialogSucceededEvent += new Action<Dictionary<string, object>> (facebookShareComplete);
				FacebookManager.dialogCompletedWithUrlEvent += new Action<string> (ComposerCallBack);
				TwitterManager.requestDidFinishEvent += new Action<object> (twitterShareComplete);
		}

		private void facebookShareComplete (Dictionary<string, object> dict)
		{

				// Only a completion gesture of post counts as a share, but the share icon is
				// refreshed in either case.
				if (dict ["completionGesture"].ToString () == "post") {
						HandleBonus (SHARE_FB_KEY, BONUS_TYPE_EVERYDAY, 1, string.Empty, false);
				}
				MapSceneController.Instance.SetShareIcon ();
		}

		private void twitterShareComplete (object obj)
		{
				// Any finished Twitter request is treated as a completed share and pays under the
				// tw_share daily key.
				HandleBonus (SHARE_TW_KEY, BONUS_TYPE_EVERYDAY, 1, string.Empty, false);
				MapSceneController.Instance.SetShareIcon ();
		}

		private void shareDialogFailed (P31Error err)
		{
				PopUp.Notify ("Failed." + err.message, "img-error");
		}

		private void ComposerCallBack (string str)
		{
				// A returned URL containing post_id counts as a posted share and uses the same
				// fb_share daily key as the share dialog.
				if (str.Contains ("post_id")) {
						HandleBonus (SHARE_FB_KEY, BONUS_TYPE_EVERYDAY, 1, string.Empty, false);
				}
				MapSceneController.Instance.SetShareIcon ();
		}

		/// <summary>
		/// Reads the key that HandleBonus writes for fb_share, so true means today's Facebook share
		/// bonus has not been paid yet.
		/// </summary>
		public static bool FacebookShareBonusAvailable ()
		{
				int time = PlayerPrefs.GetInt (BONUS_TYPE_EVERYDAY + SHARE_FB_KEY, -1);
				if (DateTime.Now.DayOfYear != time) {
						return true;
				}
				return false;
		}

		/// <summary>
		/// Same check under the tw_share key.
		/// </summary>
		public static bool TwitterShareBonusAvailable ()
		{
				int time = PlayerPrefs.GetInt (BONUS_TYPE_EVERYDAY + SHARE_TW_KEY, -1);
				if (DateTime.Now.DayOfYear != time) {
						return true;
				}
				return false;
		}
		
}
