/*
 * Runs the app lifecycle as a single shared instance. Awake registers JSON support; Start collects
 * pending gold, requests billing and builds the first-run tutorial. Pausing saves every logic
 * class and schedules local notifications, and resuming cancels them. A notification that launches
 * the app picks the Map, Proc or Shop screen from its text. LateUpdate keeps the current time so
 * that the end of a fever move starts the return animation once.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	private const float DELAY_SPECIAL_APPEAR = 15;
	private const string KEY_SHOWED_AVATAR_POPUP = "showed_avatar_popup";

	[SerializeField] private AdfurikunUtility m_Adfurikun;

	protected static GameManager m_Instance;
	
	/// <summary>
	/// These hold the times of the current and previous LateUpdate; TimeNow returns the first, and
	/// the fever check compares the two.
	/// </summary>
	private DateTime m_TimeNow;
	private DateTime m_TimePrev;
	private Texture2D m_UserAvatar;
	
	public GameState State { get; set; }
	public Texture2D UserAvatar { get { return m_UserAvatar; } }
	
	public static GameManager Instance {
		get {
			return m_Instance;
		}
	}
	
	void Awake () {
		m_Instance = this;
		m_TimeNow = DateTime.Now;
		State = GameState.AFTER_LAUNCH;
		LitJsonSupport.Register();
	}

	void Start () {
		// Until the tutorial is finished, every stored preference is cleared on each launch, so
		// data from an unfinished first run is not kept.
		if (!PlayedTutorial) {
			PlayerPrefs.DeleteAll();
		}
		SelfShopLogic.TakeAllGold();
		SelfCommonLogic.TakeAllFromWaitingGold();

		BillingLoader.Instance.Request();

		SetupTutorial();

		ClearNotify();
	}

	void OnEnable () {
		SelfOrderLogic.onSpecialWillAppear += ShowPhoneSpecialPopUp;
		EtceteraAndroid.localNotificationWasReceivedAtLaunchEvent += OnLocalNotificationWasReceivedAtLaunchEvent;
	}
	
	void OnDisable () { }

	private void OnLocalNotificationWasReceivedAtLaunchEvent (IDictionary notification) {
		bool animeOpened = SceneManager.Instance.IsSceneActiveOrInQueue(SceneName.ANIME);
		bool gameStart = State == GameState.AFTER_LAUNCH;
		// Ignored while the Anime scene is active or queued and while State is still AFTER_LAUNCH.
		// The body is matched against the same localized texts that Notify schedules, so the
		// choice of screen relies on those texts differing.
		if (!animeOpened && !gameStart && notification.Contains("alertBody")) {
			string map = Localization.instance.Get(LocalizeKey.NOTIFY_BAG_FULL);
			string proc = Localization.instance.Get(LocalizeKey.NOTIFY_ALL_PROCS_DONE);
			string shop = Localization.instance.Get(LocalizeKey.NOTIFY_ALL_FOODS_SOLD);
			string body = notification["alertBody"].ToString();
			if (body == map) {
				SceneManager.Instance.Screen(SceneName.MAP);
			}
			else if (body == proc) {
				SceneManager.Instance.Screen(SceneName.PROC);
			}
			else if (body == shop) {
				SceneManager.Instance.Screen(SceneName.SHOP);
			}
		}
	}

	private void GetLobi () {
		// A stored user image marks an existing user, who gets a ranking request and an avatar
		// load; otherwise a new user is started.
		if (!string.IsNullOrEmpty(SelfMapLogic.Map.Gifts.UserImage)) {
			RankingManager.instance.Request();
			LoadAvatar();
		} else {
			SelfMapLogic.StartNewLobiUser();
		}
	}

	public void ResetAvatar () {
		m_UserAvatar = null;
	}
	
	public void LoadAvatar (Action onLoaded = null) {
		StartCoroutine(IELoadAvatar(SelfMapLogic.Map.Gifts.UserImage, onLoaded));
	}
	
	private IEnumerator IELoadAvatar (string path, Action onLoaded) {
		WWW www = new WWW(path);
		yield return www;

		// A failed download keeps the previous avatar, but onLoaded runs in both cases.
		if (string.IsNullOrEmpty(www.error) && www.texture!=null) {
			m_UserAvatar = www.texture;
		}

		if (onLoaded != null) {
			onLoaded();
		}
	}

	public void ShowPhoneSpecialPopUp () {
		StartCoroutine(IEShowPhoneSpecialPopUp());
	}

	private IEnumerator IEShowPhoneSpecialPopUp () {
		// The special order is created only after the 15-second delay, and the popup is skipped if
		// creation fails or the Anime scene is up.
		yield return new WaitForSeconds(DELAY_SPECIAL_APPEAR);
		DataError error = SelfOrderLogic.CreateSpecial();
		if (error == DataError.NO_ERROR && !SceneManager.Instance.IsSceneActiveOrInQueue(SceneName.ANIME)) {
			SceneManager.Instance.PopUp(SceneName.SPECIAL_PHONE);
		}
	}
	
	void LateUpdate () {
		m_TimePrev = m_TimeNow;
		m_TimeNow = DateTime.Now;
		DateTime finish = SelfMoveLogic.Moving.FinishTime;
		// Fires only on the frame whose interval crosses the finish time: with finish at 12:00:00,
		// a frame at 11:59:59.98 followed by one at 12:00:00.01 triggers it, and later frames do
		// not.
		if (m_TimePrev < finish && m_TimeNow >= finish && SelfMoveLogic.IsFeverType()) {
			SceneManager.Instance.Screen(SceneName.ANIME, new AnimeData(AnimeType.BACK, SelfMoveLogic.Moving.Type));
		}
	}
	
	public DateTime TimeNow () {
		return m_TimeNow;
	}
	
	void OnApplicationPause (bool isPause) {
		// Pausing saves before it schedules; resuming cancels, so scheduled notifications are
		// removed while the game is open.
		if (isPause) {
			Save();
			Notify();
		} else {
			ClearNotify();
		}
	}

	private void Notify () {
		if (SelfSettingLogic.IsPush()) {
			// Starts a fresh id list for this pause. A remain time of zero or less schedules
			// nothing for that message.
			_notificationIds = new List<int>();
			SetNotifications(Localization.instance.Get(LocalizeKey.NOTIFY_BAG_FULL), SelfMapLogic.TotalRemainTime());
			SetNotifications(Localization.instance.Get(LocalizeKey.NOTIFY_ALL_PROCS_DONE), SelfProcLogic.TotalRemainTime());
			SetNotifications(Localization.instance.Get(LocalizeKey.NOTIFY_ALL_FOODS_SOLD), SelfShopLogic.TotalRemainTime());
			SetNotificationsWeekly(2);
			SetNotificationsWeekly(5);
		}
	}
	
	private void ClearNotify () {
		// Does nothing until Notify has created the id list.
		if (_notificationIds==null)
			return;
		
		foreach (var id in _notificationIds) {
			EtceteraAndroid.cancelNotification(id);
		}
		
		// After each tracked id is cancelled, this also clears any other pending notification.
		EtceteraAndroid.cancelAllNotifications();

		_notificationIds = new List<int>();
	}
	
	void OnApplicationQuit () {
		Save();
	}
		
	private void SetNotifications (string content, int seconds) {
		if (seconds<=0)
			return;

		string title = Localization.instance.Get(LocalizeKey.APP_NAME);
		int id = EtceteraAndroid.scheduleNotification(seconds, title, content, content, string.Empty);
		_notificationIds.Add(id);
	}

	/// <summary>
	/// Holds the ids scheduled by the last Notify call, for ClearNotify to cancel.
	/// </summary>
	List<int> _notificationIds;
	private void SetNotificationsWeekly (double days) {
		string content = Localization.instance.Get(LocalizeKey.NOTIFY_REGULAR);
		string title = Localization.instance.Get(LocalizeKey.APP_NAME);
		for (int i=0; i < 10; i++) {
			// An id is days times ten plus the index, so day 2 uses 20 to 29 and day 5 uses 50 to
			// 59, which keeps the two series apart and the same on every pause.
			int id = (int)days*10 + i;
			_notificationIds.Add(id);
			// The i-th reminder fires days plus i weeks from now: for days 2 and i 1, that is
			// 172800 + 604800 = 777600 seconds, or nine days.
			EtceteraAndroid.scheduleNotification((long) (days*24*60*60 + i * 7 * 24 * 60 * 60), title, content, content, string.Empty, id);
		}
	}

	private void SetupTutorial () {
		if (PlayedTutorial) {
			return;
		}
		
		Dictionary<string, SSStateData[]> stateData = new Dictionary<string, SSStateData[]>();
		// Guide steps hold talk keys, and Wait steps hold a wait type plus, for some, a scene name
		// such as Confirm or ProcMake.
		SSStateData[] tutorialStateData = new SSStateData[] {
			Guide(new string[] { "m1", "m2" }),
			Wait(typeof(WaitButtonCollect)),
			Guide(new string[] { "m3" }),
			Wait(typeof(WaitButtonInstant)),
			Wait(typeof(WaitConfirmOk), SceneName.CONFIRM),
			Guide(new string[] { "m4" }),
			Wait(typeof(WaitCollectAll)),
			Guide(new string[] { "m5" }),
			Wait(typeof(WaitButtonMenuProc)),
			Guide(new string[] { "p1" }),
			Wait(typeof(WaitButtonProc1)),
			Guide(new string[] { "p2" }),
			Wait(typeof(WaitButtonMake), SceneName.PROC_MAKE),
			Guide(new string[] { "p3" }),
			Wait(typeof(WaitButtonInstant)),
			Wait(typeof(WaitConfirmOk), SceneName.CONFIRM),
			Guide(new string[] { "p4" }),
			Wait(typeof(WaitButtonClose)),
			Guide(new string[] { "p5" }),
			Wait(typeof(WaitCollectAllFood)),
			Guide(new string[] { "p6" }),
			Wait(typeof(WaitButtonMenuShop)),
			Guide(new string[] { "s1" }),
			Wait(typeof(WaitShopSlot)),
			Guide(new string[] { "s2" }),
			Wait(typeof(WaitLineUpFood)),
			Guide(new string[] { "s3", "s4" }),
		};
		
		stateData.Add("tutorial", tutorialStateData);
		SSTutorialManager.Instance.SetStateData(stateData);
		
		SSTutorialManager.Instance.onFinishAllStates += this.OnFinishedTutorial;
	}
	
	private void OnFinishedTutorial (string stateGroupName) {
		PlayedTutorial = true;
		Save();
		ShowAvatarPopUp();
	}

	private void ShowAvatarPopUp () {
		int alreadyShowed = PlayerPrefs.GetInt(KEY_SHOWED_AVATAR_POPUP, 0);
		if (alreadyShowed == 0) {
			// The flag is written before the popup opens, so the popup is offered at most once.
			PlayerPrefs.SetInt(KEY_SHOWED_AVATAR_POPUP, 1);
			SceneManager.Instance.PopUp(SceneName.PROFILE_SETTING);
		}
	}
	
	private static GuideStateData Guide (params string[] talks) {
		return new GuideStateData(talks);
	}
	
	private static SSStateData Wait (Type type, string sceneName = null) {
		return new SSStateData(type, sceneName, null);
	}
	
	public bool PlayedTutorial {
		get {
			int played = PlayerPrefs.GetInt("played_tutorial", 0);
			// Any stored value other than 0 counts as played.
			return (played==0)?false:true;
		}
		
		set {
			// Assigning false writes nothing, so this setter cannot clear the flag.
			if (value) {
				PlayerPrefs.SetInt("played_tutorial", 1);
				PlayerPrefs.Save();
			}
		}
	}
	
	public void PlayEffect (GameObject prefab, Transform parent, float liveTime, float delayTime = 0) {
		StartCoroutine(IEPlayEffect(prefab, parent, liveTime, Vector3.zero, delayTime));
	}

	public void PlayEffect (GameObject prefab, Transform parent, float liveTime, Vector3 pos, float delayTime = 0) {
		StartCoroutine(IEPlayEffect(prefab, parent, liveTime, pos, delayTime));
	}
	
	private IEnumerator IEPlayEffect (GameObject prefab, Transform parent, float liveTime, Vector3 pos, float delayTime) {
		// A delay of exactly 0 skips the wait, so the effect spawns within the StartCoroutine
		// call.
		if (delayTime != 0) {
			yield return new WaitForSeconds(delayTime);
		}
		
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = parent;
		go.transform.localPosition = pos;
		// Scale is reset to one after parenting, and the object is destroyed liveTime seconds
		// after it appears.
		go.transform.localScale = Vector3.one;
		
		yield return new WaitForSeconds(liveTime);
		
		Destroy(go);
	}

	public void Save () {
		// Time managers record their last time before the logic classes save, and PlayerPrefs.Save
		// flushes everything at the end.
		foreach (var timeManager in TimeManager.ListManager) {
			timeManager.SaveLastTime();
		}
		SelfMapLogic.Save();
		SelfShopLogic.Save();
		SelfProcLogic.Save();
		SelfMoveLogic.Save();
		SelfTruckLogic.Save();
		SelfCommonLogic.Save();
		SelfOrderLogic.Save();
		SelfNoteLogic.Save();
		SelfSettingLogic.Save();
		PlayerPrefs.Save();
	}

	public void UnloadResources () {
		Resources.UnloadUnusedAssets();
	}
}
