/*
 * Runs a settings screen with sound, music, push and two social-login switches, a list of
 * recommended apps, a terms web view and an icon ad. Start subscribes the switchers and the
 * Prime31 login events, and OnDisable removes them. SetSoundAndPush redraws every switch from
 * SoundManager, SelfSettingLogic and login state, and it runs on set, on resume and after login
 * results. OnShow rebuilds the recommend list and places or reshows the ad. Tapping an item tries
 * to claim its bonus and then opens the installed app or its URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingController : SSController {

	// recommend scroll view

	[SerializeField]
	private GameObject m_RecommendItemPrefab;

	[SerializeField]
	private UIGrid m_RecommendContainer;


	// others

	[SerializeField]
	private UISwitcher m_SwitchSE;
	[SerializeField]
	private UISwitcher m_SwitchBGM;
	[SerializeField]
	private UISwitcher m_SwitchPush;



	[SerializeField]
	private UISwitcher m_SwitchSE_Android;
	[SerializeField]
	private UISwitcher m_SwitchBGM_Android;
	[SerializeField]
	private UISwitcher m_SwitchPush_Android;
	[SerializeField]
	private UISwitcher m_SwitchFb_Android;
	[SerializeField]
	private UISwitcher m_SwitchTw_Android;

	[SerializeField]
	private GameObject switchersIOS;
	[SerializeField]
	private GameObject switchersAndroid;

	[SerializeField]
	private SSRootScale m_RootScale;

	[SerializeField]
	private Transform m_IconViewAnchor;

	[SerializeField]
	private UniWebView m_WebView;

	[SerializeField]
	private GameObject m_TermWindow;

	[SerializeField]
	private UISprite m_WebViewFrame;


	[SerializeField]
	private Transform m_AdAnchor;

	[SerializeField]
	private Camera m_Camera;


	[SerializeField]
	private Transform webViewAnchorLeft;
	[SerializeField]
	private Transform webViewAnchorRight;
	[SerializeField]
	private Transform webViewAnchorTop;
	[SerializeField]
	private Transform webViewAnchorBot;


	/// <summary>
	/// Holds the items CreateItem makes, so SetRecommendList can destroy them before it builds the
	/// list again.
	/// </summary>
	private List<RecommendItem> m_List = new List<RecommendItem>();


	// MonoBehaviour

	public override void Awake()
	{
		BgmType = Bgm.PLAY;
		BgmName = BGM.SETTING;
		IsCache = false;

		// Only the Android group is shown, but SetSoundAndPush still calls Switch on the iOS
		// switchers, so those fields must still be assigned.
		switchersIOS.SetActive(false); 
		switchersAndroid.SetActive(true); 
	}


	public override void Start()
	{
		base.Start();
		// Each subscription here has a matching removal in OnDisable, so a disabled screen gets no
		// callbacks.
		m_SwitchSE_Android.onChanged += OnSEChanged;
		m_SwitchBGM_Android.onChanged += OnBGMChanged;
		m_SwitchPush_Android.onChanged += OnPushChanged;
		m_SwitchFb_Android.onChanged += OnFbChanged;
		m_SwitchTw_Android.onChanged += OnTwChanged;

		// A session opening, a Facebook login failure, and a Twitter login success or failure all
		// redraw the switches. A switch that started a login then shows the real result.
		Prime31.FacebookManager.sessionOpenedEvent += SetSoundAndPush;
		Prime31.FacebookManager.loginFailedEvent += FacebookLoginError;

		Prime31.TwitterManager.loginSucceededEvent += TwitterAfterLogin;
		Prime31.TwitterManager.loginFailedEvent += TwitterAfterLogin;

		m_TermWindow.SetActive(false);
	}


	public override void OnSet(object data)
	{
		SetSoundAndPush();
	}


	private void OnDisable()
	{
		m_SwitchSE_Android.onChanged -= OnSEChanged;
		m_SwitchBGM_Android.onChanged -= OnBGMChanged;
		m_SwitchPush_Android.onChanged -= OnPushChanged;
		m_SwitchFb_Android.onChanged -= OnFbChanged;
		m_SwitchTw_Android.onChanged -= OnTwChanged;

		Prime31.FacebookManager.sessionOpenedEvent -= SetSoundAndPush;						
		Prime31.FacebookManager.loginFailedEvent -= FacebookLoginError;

		Prime31.TwitterManager.loginSucceededEvent -= TwitterAfterLogin;
		Prime31.TwitterManager.loginFailedEvent -= TwitterAfterLogin;

	}


	private void OnApplicationPause(bool pauseStatus)
	{
		SetSoundAndPush();
	}


	private void FacebookLoginError(Prime31.P31Error err)
	{
		SetSoundAndPush();
	}

	private void TwitterAfterLogin(string log)
	{
		SetSoundAndPush();
	}


	public override void OnShow()
	{

		SetRecommendList();

		float scale = 1f;

		Vector3 screenPos = m_Camera.WorldToScreenPoint(m_AdAnchor.position);
		// Turns logic units into real pixels. For example, a full real width of 1080, a logic
		// width of 720 and a screen scale of 1 give 1.5.
		scale = (float)m_RootScale.FullRealWidth() / (float)m_RootScale.FullLogicWidth() / ScreenTools.ScreenScale();

		// Adds a 40-unit offset to the anchor, scales it, then shifts by half the gap between the
		// full and visible widths. An anchor x of 100 at scale 1.5, with a full width of 1200 and
		// a visible width of 1080, gives 140 × 1.5 + 600 − 540 = 270.
		int x = Mathf.RoundToInt((m_IconViewAnchor.localPosition.x + 40) * scale + (m_RootScale.FullRealWidth() / 2) - (m_RootScale.VisibleRealWidth() / 2));
		// The sign is flipped, so a local y of 50 at scale 1.5 becomes −75.
		int y = Mathf.RoundToInt(m_IconViewAnchor.localPosition.y * scale)*-1;

		// The ad is created only while none exists; later visits show the existing one again.
		if (AdManager.IconAdCount == 0)
		{
			AdManager.AddIconAd(
				x, y,
				1.18f);
		}
		else
		{
			AdManager.ShowIconAd();
		}
	}

	public override void OnFocusBack()
	{
		AdManager.ShowIconAd();
	}
	public override void OnFocusLost()
	{
		AdManager.HideIconAd();
	}
	public override void OnHide()
	{
		AdManager.HideIconAd();
	}

	public override IEnumerator OnStartWithoutSceneManager()
	{
		SetSoundAndPush();
		SetRecommendList();
		yield return 0;
	}


	/// <summary>
	/// Each switch value is an "off" flag. Mute states go in as they are, while push and login
	/// states go in negated.
	/// </summary>
	void SetSoundAndPush()
	{
		m_SwitchSE.Switch(SoundManager.Instance.IsMuteSE());
		m_SwitchBGM.Switch(SoundManager.Instance.IsMuteBGM());
		m_SwitchPush.Switch(!SelfSettingLogic.IsPush());			// !: inversion

		m_SwitchSE_Android.Switch(SoundManager.Instance.IsMuteSE());
		m_SwitchBGM_Android.Switch(SoundManager.Instance.IsMuteBGM());
		m_SwitchPush_Android.Switch(!SelfSettingLogic.IsPush());
		m_SwitchFb_Android.Switch(!Prime31.FacebookAndroid.isSessionValid());
		m_SwitchTw_Android.Switch(!Prime31.TwitterAndroid.isLoggedIn());

	}


	void SetRecommendList()
	{
		// clear

		foreach(RecommendItem item in m_List)
		{
			// Destroy only takes effect at the end of the frame, so the item is detached first.
			// This keeps the Reposition call below from laying out items that are about to go.
			item.transform.parent = null;
			Destroy(item.gameObject);
		}
		m_List.Clear();

		// add

		foreach(RecommendData item in Recommend.Data)
		{
			// Only entries with an Android URL become items. int.Parse throws if an Id is not
			// numeric.
			if (!string.IsNullOrEmpty(item.AndroidUrl))
			{
				CreateItem(int.Parse(item.Id), item.Index);
			}
		}

		// Items are added at the origin, so the grid must lay them out after they are all added.
		m_RecommendContainer.Reposition();

	}


	void OnSEChanged (bool isOff)
	{
		if (isOff)
		{
			SoundManager.Instance.SetMuteSE();
		}
		else
		{
			SoundManager.Instance.SetUnmuteSE();
		}

	}


	void OnBGMChanged (bool isOff)
	{
		if (isOff)
		{
			SoundManager.Instance.SetMuteBGM();
		}
		else
		{
			SoundManager.Instance.SetUnmuteBGM();
		}
	}


	void OnPushChanged (bool isOff)
	{
		SelfSettingLogic.SetPush(isOff);
	}


	void OnFbChanged (bool isOff)
	{
		if (isOff)
		{
			Prime31.FacebookAndroid.logout();
		}
		else
		{
			Prime31.FacebookAndroid.login();
		}
	}

	void OnTwChanged (bool isOff)
	{
		if (isOff)
		{
			Prime31.TwitterAndroid.logout();
		}
		else
		{
			Prime31.TwitterAndroid.showLoginDialog(true);
		}

	}


	/// <summary>
	/// Each tap handler plays the button sound, does its action and sends an analytics event whose
	/// category and label are localized keys.
	/// </summary>
	void OnAvatarTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1.0f);
		SceneManager.Instance.PopUp(SceneName.PROFILE_SETTING, null, null, null);

		GoogleAnalytics.SendEvent(
			Localization.instance.Get("action"),
			Localization.instance.Get("ga_setting_avatar"),
			string.Empty);
	}

	void OnRankingTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1.0f);
		Kayac.Lobi.SDK.LobiRankingBridge.PresentRanking();

		GoogleAnalytics.SendEvent(
			Localization.instance.Get("action"),
			Localization.instance.Get("ga_setting_ranking"),
			string.Empty);

	}


	void OnStoryTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1.0f);
		SceneManager.Instance.PopUp(SceneName.PRE_STORY, null, null, null);

		GoogleAnalytics.SendEvent(
			Localization.instance.Get("action"),
			Localization.instance.Get("ga_setting_story"),
			string.Empty);
	}

	void OnFinishStory()
	{
		SceneManager.Instance.Close(true);
	}


	void OnHelpTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1.0f);
		SceneManager.Instance.PopUp(SceneName.HELP, null, null, null);

		GoogleAnalytics.SendEvent(
			Localization.instance.Get("action"),
			Localization.instance.Get("ga_setting_help"),
			string.Empty);

	}



	void OnTermTap()
	{
		m_TermWindow.SetActive(true);
		// The cache is cleared before loading, so the terms page is fetched again on each open.
		m_WebView.CleanCache();
		m_WebView.url = "http://terms.example/app_terms_android";
		m_WebView.Load();

		int x, y, w, h;
		float scale = 1f;

		// Fills x, y, w and h with the margins that fit the web view inside the frame sprite.
		SSWebViewTools.RealMargin(m_RootScale, m_WebViewFrame, out x, out y, out w, out h);

		m_WebView.insets = new UniWebViewEdgeInsets(y, x, h, w);
		
		m_WebView.Show();

		// The icon ad stays hidden while the terms window is open, and OnTermCloseTap shows it
		// again.
		AdManager.HideIconAd();
	}

	void OnTermCloseTap()
	{
		m_WebView.Hide();
		m_TermWindow.SetActive(false);

		AdManager.ShowIconAd();
	}



	void OnCloseTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE, 1.0f);
		SceneManager.Instance.Close(false);
	}


	RecommendItem CreateItem(int id, int index)
	{
		GameObject item = Instantiate(m_RecommendItemPrefab) as GameObject;
		// The "_000" format pads the index to three digits, so index 3 gives "Item_003" and names
		// sort in index order.
		item.name = "Item"+index.ToString("_000");
		RecommendItem recommendItem = item.GetComponent<RecommendItem>();
		recommendItem.Set(id.ToString());
		recommendItem.onTap += OnRecommendItemTap;
		item.transform.parent = m_RecommendContainer.transform;
		// Setting transform.parent keeps the world transform, so the local scale and position are
		// reset to match the container.
		item.transform.localScale = Vector3.one;
		item.transform.localPosition = Vector3.zero;
		m_List.Add(recommendItem);

		return recommendItem;
	}


	void OnRecommendItemTap(RecommendItem item)
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1.0f);

		RecommendData data = Recommend.GetDataById(item.Id);
		// The list is rebuilt and the gem popup shown only when the bonus is granted. The app or
		// URL opens whatever the result.
		DataError error = SelfSettingLogic.GetBonus(item.Id);

		if (error == DataError.NO_ERROR)
		{
			SetRecommendList();	// execute only first tap

			StartCoroutine(WaitAndCall( delegate() {
				PopUp.NotifyGetGem(Global.L("you got gems", data.Gem));
			}, 1.0f ));
		}

		if (!string.IsNullOrEmpty(data.AndroidPacketName))
		{
			// check native install

			if (!CheckInstalledApp(data.AndroidPacketName))
			{
				// store call
				Application.OpenURL(data.AndroidUrl);
			}
			else
			{
				// app call
				launchApp(data.AndroidPacketName);
			}
		}
		else
		{
			// url call
			Application.OpenURL(data.AndroidUrl);
		}

		// GA

		int intId = int.Parse(item.Id);
		// The Id is padded to two digits, so Id "7" looks up "ga_recommend_07".
		string label = Localization.instance.Get("ga_recommend_"+intId.ToString("D2"));
		GoogleAnalytics.SendEvent(Localization.instance.Get("action"),
			label,
			string.Empty);

	}


	/// <summary>
	/// Waits the given number of seconds, then calls the callback; a null callback is skipped.
	/// </summary>
	IEnumerator WaitAndCall(System.Action callback, float time)
	{
		//時間待ち
		yield return new WaitForSeconds(time);
		
		// 呼び出し
		if( callback != null )
			callback();
	}


	private bool CheckInstalledApp(string packetName)
	{
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		using(AndroidJavaObject objPackageManager = objActivity.Call<AndroidJavaObject>("getPackageManager"))
		{
			AndroidJavaObject launchIntent = null;
			
			try
			{
				// getLaunchIntentForPackage returns null when the package is not installed or has
				// no launcher activity. A Java exception is logged and also counts as not
				// installed.
				launchIntent = objPackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packetName);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.ToString());
			}

			if( launchIntent == null )
			{
				return false;
			}
			return true;
		}
	}


	/// <summary>
	/// Repeats the launch-intent lookup from CheckInstalledApp and starts the activity only when an
	/// intent is found; otherwise nothing happens.
	/// </summary>
	public void launchApp(string packageName)
	{
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		using(AndroidJavaObject objPackageManager = objActivity.Call<AndroidJavaObject>("getPackageManager"))
		{
			AndroidJavaObject launchIntent = null;
			
			try
			{
				launchIntent = objPackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.ToString());
			}
			
			if( launchIntent != null )
			{
				objActivity.Call("startActivity", launchIntent);
			}
		}
	}




}
