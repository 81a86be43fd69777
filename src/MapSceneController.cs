/*
 * Runs the map scene. Each time the scene is set, Set rebuilds the fever bar, bag layout, material
 * icons, car sprite and tweet from SelfMapLogic, SelfMoveLogic and SelfShopLogic, then either
 * checks in automatically or restores the saved map image. A check-in calls
 * lanvarexController.GetLocation. OnGetLocationSuccess stores m_CurrentLoc and requests the map,
 * and OnGetLocationInfoSuccess runs CalculateFever, which turns the distance moved into fever
 * progress. Taps are passed to CurrentState, while public methods such as Collect, Cancel,
 * Instant, TakeMat, TakeGift, StartFever and CheckIn apply the effect and switch the UI through
 * SetBag and SetFeverUI. Logic events are subscribed in OnEnableFS and removed in OnDisable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using garbevia.LanvaRex.Utilities;
using MiniJSON;

public class MapSceneController : SSStateController<MState> {

	/// <summary>
	/// Fever bar widths in pixels: the bar never goes below 2 wide, and 100% fever is 128 wide.
	/// FEVER_BAR_SPEED is the tween rate in pixels per second used by SetFeverBar.
	/// </summary>
	private const int FEVER_BAR_MIN = 2;
	private const int FEVER_BAR_MAX = 128;
	private const int FEVER_BAR_SPEED = 33;
	/// <summary>
	/// GetAccessKey fills {0} with appId and {1} with the request time.
	/// </summary>
	private const string map_authen_link = "https://api-auth.lanvarex.com/v1/auth?appid={0}&date={1}";
	private const string appId = "YOUR_LANVAREX_APP_ID";

	public const string RPG_STYLE = "rpg_pc";
	public const string STDL_PC_STYLE = "std_pc";
	public const string LOGO_ON = "on";
	public const string LOGO_OFF = "off";
	public const string lang = "ja";
	public const string format = "image/png";
	public const string tileMatrix = "EPSG:900913";
	public const int scaleIndex = 17;
	public const string MAP_MERGE = "MapMerge";

	/// <summary>
	/// Assigned in Awake, so Instance returns the most recently awakened controller.
	/// </summary>
	private static MapSceneController _instance = null;
	public static MapSceneController Instance {
		get {
			return _instance;
		}
	}

	[SerializeField]
	private UISprite sprTwitterButton;

	[SerializeField]
	private UISprite sprFacebookButton;

	[SerializeField]
	private bool IsCheckSameCity;

	[SerializeField]
	private NekoController m_Neko;

	[SerializeField]
	private NekoGiftController m_NekoGift;

	[SerializeField]
	private GameObject m_MatPrefab;

	[SerializeField]
	private GameObject m_ButtonCollect;

	[SerializeField]
	private GameObject m_ButtonCancel;

	[SerializeField]
	private GameObject m_ButtonCheckIn;

	[SerializeField]
	private GameObject m_ButtonFever;

	[SerializeField]
	private GameObject m_ButtonInstant;

	[SerializeField]
	private GameObject m_ButtonGameFeat;

	[SerializeField]
	private GameObject m_Tweet;

	[SerializeField]
	private GameObject m_Cloud;

	[SerializeField]
	private GameObject m_Sky;

	[SerializeField]
	private GameObject m_LabelNotifyFever;

	[SerializeField]
	private Transform[] m_Points;

	[SerializeField]
	private Transform m_MatContainerTemp;

	[SerializeField]
	private Animation m_BagAnimation;

	[SerializeField]
	private UIGridSmart m_MatContainer;

	[SerializeField]
	private UITexture m_Map;

	[SerializeField]
	private UILabel m_CityLabel;

	[SerializeField]
	private UILabel m_TimeLabel;

	[SerializeField]
	private UISprite m_TimeBack;

	[SerializeField]
	private UISprite m_NekoImageTweet;

	[SerializeField]
	private UILabel m_LabelTweet;

	[SerializeField]
	private AutoCountDown m_LabelFeverTime;

	[SerializeField]
	private UISprite m_BarSprite;

	[SerializeField]
	private UITexture m_FeverSpecialTexture_IOS;

	[SerializeField]
	private UITexture m_FeverSpecialTexture_Android;
	/// <summary>
	/// Awake picks one of the two serialized textures; the fever-special methods show and hide
	/// whichever one this holds.
	/// </summary>
	private UITexture m_FeverSpecialTexture;

	[SerializeField]
	private GameObject m_Rainbow;

	[SerializeField]
	private UISprite m_BagCover;

	[SerializeField]
	private UISprite m_MapCar;

	[SerializeField]
	private Transform m_BagCoverLock;

	[SerializeField]
	private UISprite m_BagBody;

	[SerializeField]
	private float m_BagDefaultX;

	[SerializeField]
	private int m_BagBodyDefaultW;

	[SerializeField]
	private int m_BagCoverDefaultW;

	[SerializeField]
	private int m_MatDefaultW;

	[SerializeField]
	private int m_MaxPerLineDefaut;

	[SerializeField]
	private GameObject m_LevelUpEffectPrefab;

	[SerializeField]
	private GameObject m_TelescopeEffectPrefab;

	[SerializeField]
	private Transform m_TelescopeEffectContainer;

	[SerializeField]
	private Texture m_MapLoadingTexture;

	/// <summary>
	/// Icons currently in the bag. Set rebuilds the list, CreateMaterial appends to it and
	/// OnMatAnimEnd removes from it.
	/// </summary>
	private List<MapMat> m_MatList = new List<MapMat>();
	private SelfLoc m_CurrentLoc;
	private BagStatus m_BagStatus;
	private FeverStatus m_FeverStatus;
	/// <summary>
	/// Raised once the first automatic check-in or fever map has run, so a later Set does not check
	/// in again.
	/// </summary>
	private bool m_AutoCheckedIn;
	/// <summary>
	/// True only for the single frame that a level-up coroutine yields; a Set that lands in that
	/// frame reloads the saved map instead of checking in.
	/// </summary>
	private bool m_PreventCheckedIn;
	/// <summary>
	/// While true, OnLoadMapSuccess discards any map texture that arrives. Special fever and the
	/// saved-map path raise it; UpdateLocation and normal fever clear it.
	/// </summary>
	private bool m_PreventLoadMap;
	/// <summary>
	/// Records whether the last CheckIn was automatic. This decides which callback hides the
	/// loading screen and whether no-movement popups appear.
	/// </summary>
	private bool m_IsCheckedInByAuto;

	public static GlobalMercator globalMercator;

	[SerializeField]
	public UITexture mapCombine;

	[SerializeField]
	public UITexture mapTileNear;

	[SerializeField]
	public UITexture mapTileFar;

	[SerializeField]
	public UITexture mapTileFarLeft;

	[SerializeField]
	public UITexture mapTileFarRight;

	[SerializeField]
	private LanvaRexController lanvarexController;

	public static bool hasShownErrorPopup;

	private static Dictionary<string, int> kv;
	private static Dictionary<string, int> kw;

	/// <summary>
	/// Written by GetAccessKey only on a successful response; a failed request leaves the previous
	/// value.
	/// </summary>
	private static string key = string.Empty;
	public static string mapStyle = string.Empty;
	public static string brandLogo = "on";
	public static bool noError = true;

	public SelfLoc CurrentLoc {
		get { return m_CurrentLoc; }
		set { m_CurrentLoc = value; }
	}

	public static string Key {
		get{ return key;}
	}

	/// <summary>
	/// A coroutine. Any network, parse or status failure is logged and the coroutine ends with key
	/// unchanged. On success the key is stored statically and also yielded as the last value, so a
	/// caller stepping the enumerator can read it from Current.
	/// </summary>
	public static IEnumerator GetAccessKey()
	{
        // "HH" is the 24-hour clock, so morning and evening hours differ.
        string date = DateTime.Now.ToString("yyyyMMddHHmmss");

		WWW www = new WWW(string.Format(map_authen_link, appId, date));
		yield return www;

		if (www.error != null) {
			Debug.LogError("GetAccessKey have error: " + www.error);
			yield break;
		}

        var jsonList = Json.Deserialize(www.text) as Dictionary<string, object>;
		if (jsonList == null)
		{
            Debug.LogError("GetAccessKey : Json Deseialize Error");
            yield break;
		}

        var status = (string)jsonList["status"];
        if (status != "success")
        {
            Debug.LogError("GetAccessKey : Status is not success");
            yield break;
        }

        var keyString = (string)jsonList["key"];
		key = keyString;
		Debug.Log("LanvaRex key received");
		yield return keyString;
	}

	/// <summary>
	/// Doubles as a load check and a visibility switch: the combined map is shown only once it
	/// holds a texture and is hidden otherwise.
	/// </summary>
	public bool CheckMapLoadComplete(){
		if(mapCombine.mainTexture != null){
			mapCombine.alpha = 1;
			return true;
		} else {
			mapCombine.alpha = 0;
			return false;
		}
	}
	public void SetTimeOutForLoad(float time){
		StartCoroutine(SetTimeOut(time));
	}
	/// <summary>
	/// Checks once after the delay. The static hasShownErrorPopup limits the timeout popup to a
	/// single showing across every instance until it is cleared.
	/// </summary>
	IEnumerator SetTimeOut(float time){
		yield return new WaitForSeconds(time);
		var isOk = CheckMapLoadComplete ();
		if (isOk==false && hasShownErrorPopup == false) {
			hasShownErrorPopup = true;
			PopUp.Notify(Global.L("TIME_OUT"), "img-error");
		}
	}

	/// <summary>
	/// The "2" sprites are used while the matching share bonus is available.
	/// </summary>
	public void SetShareIcon()
	{
		if (SchemeManager.FacebookShareBonusAvailable()) {
			sprFacebookButton.spriteName = "btn-facebook2";
		} else {
			sprFacebookButton.spriteName = "btn-facebook";
		}

		if(SchemeManager.TwitterShareBonusAvailable()){
			sprTwitterButton.spriteName = "btn-twitter2";
		}else{
			sprTwitterButton.spriteName = "btn-twitter";
		}
	}

	/// <summary>
	/// The combined map starts transparent so nothing shows before a texture loads;
	/// CheckMapLoadComplete or SetMapVisible reveal it.
	/// </summary>
	public override void Awake ()
	{
		m_FeverSpecialTexture = m_FeverSpecialTexture_Android;
		BgmType = Bgm.PLAY;
		BgmName = BGM.MAP;
		_instance = this;
		IsCache = true;
		SetMapTransparent ();
		SetMapLoading ();
		m_Rainbow.SetActive (false);
	}

	public void SetMapTransparent(){
		mapCombine.alpha = 0;
		mapCombine.gameObject.SetActive (true);
	}
	public void SetMapVisible(){
		mapCombine.alpha = 1;
		mapCombine.gameObject.SetActive (true);
	}

	/// <summary>
	/// When a GameManager exists, the map view and the location controller are moved under it at
	/// the origin with unit scale.
	/// </summary>
	public override void Start() {
		base.Start();
		if (GameManager.Instance != null) {
			var mapTransform = SSMapView.Instance.transform;
			mapTransform.parent = GameManager.Instance.transform;
			mapTransform.localPosition = Vector3.zero;
			mapTransform.localScale = Vector3.one;

			var lanvaRexTransform = lanvarexController.transform;
			lanvaRexTransform.parent = GameManager.Instance.transform;
			lanvaRexTransform.localPosition = Vector3.zero;
			lanvaRexTransform.localScale = Vector3.one;
		}
	}

	public void SetMapLoading(){
	}
		
	public void OnDestroy(){
	}

	/// <summary>
	/// Every subscription here is removed in OnDisable; a new handler must be added to both
	/// methods.
	/// </summary>
	public override void OnEnableFS() {
		SelfMapLogic.onBagLevelUp += OnBagLevelUp;
		SelfMapLogic.onMaterialGet += OnMaterialGet;
		SelfMapLogic.onMaterialGetFinish += OnMaterialGetFinish;
		SelfMapLogic.onUpdateTime += OnUpdateTime;
		SelfMapLogic.onUserGiftCome += OnGiftWillCome;
		SelfTruckLogic.onNekoMapLevelUp += OnNekoMapLevelUp;
		TweetManager.Instance.onChangeTweet += OnChangeTweet;
		// Clears the check-in lock, so a scene re-enabled inside the 6-second window from CheckIn
		// can check in straight away.
		SetCanCheckIn ();
	}

	public override void OnDisable() {
		SelfMapLogic.onBagLevelUp -= OnBagLevelUp;
		SelfMapLogic.onMaterialGet -= OnMaterialGet;
		SelfMapLogic.onMaterialGetFinish -= OnMaterialGetFinish;
		SelfMapLogic.onUpdateTime -= OnUpdateTime;
		SelfMapLogic.onUserGiftCome -= OnGiftWillCome;
		SelfTruckLogic.onNekoMapLevelUp -= OnNekoMapLevelUp;
		TweetManager.Instance.onChangeTweet -= OnChangeTweet;
	}

	public override IEnumerator OnStartWithoutSceneManager() {
		Set();

		m_Neko.PlayAnim();
		yield return 0;
	}

	public override void OnSet(object data) {
		Set();
		SetShareIcon ();
		GoogleAnalytics.SendView(Localization.instance.Get("ga_map"));
	}

	/// <summary>
	/// Shared by OnSet and OnStartWithoutSceneManager; it must be able to run repeatedly, which is
	/// why the icons are rebuilt and check-in is guarded by flags.
	/// </summary>
	private void Set() {
		if (PlayedTutorial()) {
			SSMapView.Instance.InitMap();
		}

		bool isFeverNow = SelfMoveLogic.IsFeverNow();
		m_Map.gameObject.SetActive(false);

		// Tweet
		TweetManager.Instance.ResetToTimeNow();
		ChangeTweet();

		// Gift
		if (SelfMapLogic.Map.Gifts.RemainTime == 0) {
			m_NekoGift.Come();
		}

		// Fever
		if (SelfMapLogic.IsFeverReady()) {
			SetFeverUI(FeverStatus.WAIT_FEVER_TAP);
			GameManager.Instance.PlayEffect(m_LevelUpEffectPrefab, m_ButtonFever.transform.parent, 0.33f, m_ButtonFever.transform.localPosition, 0.15f);
		} else if (!isFeverNow) {
			SetFeverUI(FeverStatus.NORMAL);
		} else {
			SetFeverUI(FeverStatus.FEVER_DURING);
		}

		// Outside fever, a leftover width tween is removed so it cannot keep resizing the bar
		// after the instant width set below.
		var tween = m_BarSprite.GetComponent<TweenWidth>();
		if (tween != null && !isFeverNow) {
			tween.enabled = false;
			Destroy(tween);
		}
		// Example: if the current km is 30 and the maximum is 100, percent is 0.3 and the bar
		// becomes 38 pixels wide (0.3 × 128, truncated).
		var percent = SelfMapLogic.GetCurrentKm(TimeNow()) / Default.DEFAULT_MAX_FEVER;
		SetFeverBar(percent, true);
		// During fever, the bar shrinks from its current width to FEVER_BAR_MIN over the seconds
		// left, and the countdown starts from the same number.
		if (isFeverNow) {
			float remainSeconds = (float)(SelfMoveLogic.Moving.FinishTime - TimeNow()).TotalSeconds;
			TweenWidth.Begin(m_BarSprite, remainSeconds, FEVER_BAR_MIN);
			m_LabelFeverTime.Set((int)remainSeconds);
		}

		// Bag
		var level = SelfMapLogic.Map.BagLevel;
		var xIncrease = (level - 1) * m_MatDefaultW;
		var position = m_MatContainer.transform.localPosition;
		position.x = m_BagDefaultX - (float)(xIncrease / 2);
		m_MatContainer.maxPerLine = m_MaxPerLineDefaut + level - 1;
		m_MatContainer.transform.localPosition = position;
		m_MatContainerTemp.transform.localPosition = position;
		m_BagBody.width = m_BagBodyDefaultW + xIncrease;
		m_BagCover.width = m_BagCoverDefaultW + xIncrease;
		// The cancel button's collider is resized so taps over the whole widened cover hit it.
		m_ButtonCancel.GetComponent<BoxCollider>().size = new Vector3(m_BagCover.width, m_BagCover.height, 1);

		// Mat
		foreach (var mat in m_MatList) {
			mat.transform.parent = null;
			Destroy(mat.gameObject);
		}
		m_MatList.Clear();

		// One icon is created per unit of each material's quantity; sorting is done once after the
		// loop rather than per icon.
		foreach (var keyValuePair in SelfMapLogic.Map.ListMat) {
			for (int i = 0; i < keyValuePair.Value; i ++ ) {
				CreateMaterial(keyValuePair.Key);
			}
		}
		m_MatContainer.Reposition();
		CheckBag();

		//Car
		SetMapCarImage(SelfShopLogic.Shop.CarLevel);

		// Check In
		if (!m_AutoCheckedIn && !m_PreventCheckedIn && PlayedTutorial()) {
			m_AutoCheckedIn = true;
			if (!isFeverNow) {
				CheckIn(true);
			} else {
				SetMapFever();
			}
		}

		// Load Map
		if (!m_AutoCheckedIn && m_PreventCheckedIn && PlayedTutorial()) {
			if (!isFeverNow) {
				m_PreventLoadMap = true;
				SetPreviousMap();
			} else {
				m_AutoCheckedIn = true;
				SetMapFever();
			}
		}
		m_Neko.Unlock();
	}

	private bool PlayedTutorial() {
		return GameManager.Instance != null && GameManager.Instance.PlayedTutorial;
	}


	/// <summary>
	/// The order matters: time left means collecting, otherwise an empty stock means ready to
	/// collect, otherwise materials wait to be taken. The cover snaps without animation.
	/// </summary>
	public void CheckBag() {
		var remainTotalSeconds = SelfMapLogic.TotalRemainTime();
		SetTimeLabel(remainTotalSeconds);

		if (remainTotalSeconds != 0) {
			SetBag(BagStatus.COLLECTING, false);
		} else if (SelfMapLogic.TotalQuantity() == 0) {
			SetBag(BagStatus.READY_TO_COLLECT, false);
		} else {
			SetBag(BagStatus.WAIT_TAKE_MATERIAL, false);
		}
	}

	/// <summary>
	/// Each known status shows exactly one of three things: the check-in button, the fever button,
	/// or the countdown with its notice.
	/// </summary>
	public void SetFeverUI(FeverStatus status) {
		m_FeverStatus = status;
		switch (m_FeverStatus)
		{
			case FeverStatus.NORMAL:
				m_ButtonCheckIn.SetActive(true);
				m_ButtonFever.SetActive(false);
				m_LabelFeverTime.gameObject.SetActive(false);
				m_LabelNotifyFever.SetActive(false);
				break;
			case FeverStatus.WAIT_FEVER_TAP:
				m_ButtonCheckIn.SetActive(false);
				m_ButtonFever.SetActive(true);
				m_LabelFeverTime.gameObject.SetActive(false);
				m_LabelNotifyFever.SetActive(false);
				break;
			case FeverStatus.FEVER_DURING:
				m_ButtonCheckIn.SetActive(false);
				m_ButtonFever.SetActive(false);
				m_LabelFeverTime.gameObject.SetActive(true);
				m_LabelNotifyFever.SetActive(true);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Each status sets the buttons, the timer visibility, the bag cover and the cat animation
	/// together. Any other value only records the status.
	/// </summary>
	public void SetBag(BagStatus status, bool hasAnim = true) {
		m_BagStatus = status;
		switch (m_BagStatus)
		{
			case BagStatus.READY_TO_COLLECT:
				m_ButtonInstant.SetActive(false);
				m_ButtonCancel.SetActive(false);
				m_TimeBack.gameObject.SetActive(false);
				m_TimeLabel.gameObject.SetActive(false);
				m_ButtonCollect.SetActive(true);
				// The hidden label is reset to the full collection time.
				SetTimeLabel(SelfMapLogic.GetTimeFull());
				OpenBag(hasAnim);
				m_Neko.StopAnim();
				m_Neko.PlayFree();
				break;
			case BagStatus.COLLECTING:
				m_ButtonInstant.SetActive(true);
				m_ButtonCancel.SetActive(true);
				m_TimeBack.gameObject.SetActive(true);
				m_TimeLabel.gameObject.SetActive(true);
				m_ButtonCollect.SetActive(false);
				CloseBag(hasAnim);
				m_Neko.StopAnim();
				m_Neko.PlayAnim();
				break;
			case BagStatus.WAIT_TAKE_MATERIAL:
				m_ButtonInstant.SetActive(false);
				m_ButtonCancel.SetActive(false);
				m_TimeBack.gameObject.SetActive(false);
				m_TimeLabel.gameObject.SetActive(false);
				m_ButtonCollect.SetActive(false);
				OpenBag(hasAnim);
				m_Neko.StopAnim();
				m_Neko.PlayTakeFood();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The instant and tweened branches use the same end colour, angle and lock position; a change
	/// to one must be mirrored in the other. The default here animates, unlike CloseBag.
	/// </summary>
	private void OpenBag(bool hasAnim = true) {
		if (!hasAnim) {
			m_BagCover.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			m_BagCover.transform.localEulerAngles = new Vector3(70f, 180f, 180f);
			m_BagCoverLock.localPosition = new Vector3(0f, 129f, 0f);
		} else {
			TweenColor colorTween = TweenColor.Begin(m_BagCover.gameObject, 0.3f, new Color(0.5f, 0.5f, 0.5f, 1f));
			colorTween.method = UITweener.Method.EaseOut;
			TweenRotation rotationTween = TweenRotation.Begin(m_BagCover.gameObject, 0.3f, Quaternion.Euler(new Vector3(70f, 180f, 180f)));
			rotationTween.method = UITweener.Method.EaseOut;
			TweenPosition positionTween = TweenPosition.Begin(m_BagCoverLock.gameObject, 0.3f, new Vector3(0f, 129f, 0f));
			positionTween.method = UITweener.Method.EaseOut;
		}
	}

	/// <summary>
	/// The closed end state is the mirror of OpenBag: a half-transparent white cover, zero
	/// rotation, and the lock moved down to -93.
	/// </summary>
	private void CloseBag(bool hasAnim = false) {
		if (!hasAnim) {
			m_BagCover.color = new Color(1f, 1f, 1f, 0.5f);
			m_BagCover.transform.localEulerAngles = Vector3.zero;
			m_BagCoverLock.localPosition = new Vector3(0f, -93f, 0f);
		} else {
			TweenColor colorTween = TweenColor.Begin(m_BagCover.gameObject, 0.3f, new Color(1f, 1f, 1f, 0.5f));
			colorTween.method = UITweener.Method.EaseOut;
			TweenRotation rotationTween = TweenRotation.Begin(m_BagCover.gameObject, 0.3f, Quaternion.Euler(Vector3.zero));
			rotationTween.method = UITweener.Method.EaseOut;
			TweenPosition positionTween = TweenPosition.Begin(m_BagCoverLock.gameObject, 0.3f, new Vector3(0f, -93f, 0f));
			positionTween.method = UITweener.Method.EaseOut;
		}
	}

	/// <summary>
	/// Uses the game's clock when a GameManager exists and falls back to the device clock
	/// otherwise, as when the scene runs on its own.
	/// </summary>
	private DateTime TimeNow() {
		if (GameManager.Instance != null) {
			return GameManager.Instance.TimeNow();
		}
		return System.DateTime.Now;
	}

	/// <summary>
	/// Resets the sky to the normal look and reopens map loading before asking for a fresh
	/// location.
	/// </summary>
	private void UpdateLocation() {
		SetMapNormal ();

		m_PreventLoadMap = false;

		SSMapView.Instance.SetSpan(0.01f,0.01f);
		SSMapView.Instance.UpdateLocation();

		// A special fever flag left over after movement has stopped is reset to normal moving
		// before the check below.
		if(SelfMoveLogic.IsFeverSpecial()){
			if(!SelfMoveLogic.IsMovingNow()){
				SelfMoveLogic.SetMovingToNormal();
			}
		}

		// The check is repeated after the reset. A special fever skips the location request
		// entirely and shows the special texture.
		if(SelfMoveLogic.IsFeverSpecial()){
			SetMapFeverSpecial();
		}else{
			lanvarexController.GetLocation(m_CityLabel);
		}
	}

	public void SetMapNormal(){
		m_Rainbow.SetActive (false);
		m_Cloud.SetActive(true);
		m_Sky.SetActive(true);
		m_FeverSpecialTexture.gameObject.SetActive(false);
	}

	/// <summary>
	/// Move types other than the two fever kinds leave the map unchanged.
	/// </summary>
	public void SetMapFever(){
		switch (SelfMoveLogic.Moving.Type)
		{
		case MoveType.Fever:
			SetMapFeverNormal();
			break;
		case MoveType.FeverSpecial:
			SetMapFeverSpecial();
			break;
		default:
			break;
		}
	}

	private void SetMapFeverNormal(){
		m_PreventLoadMap = false;
		lanvarexController.GetLocation(m_CityLabel);
		m_Rainbow.SetActive(true);
		m_Cloud.SetActive(true);
		m_Sky.SetActive(true);
	}

	/// <summary>
	/// Blocks incoming map loads and clears the current map, so the special texture is not covered
	/// by a late tile. The city label shows the first CountrySpecial entry.
	/// </summary>
	private void SetMapFeverSpecial(){
		m_PreventLoadMap = true;
		m_Map.mainTexture = null;
		m_Cloud.SetActive(false);
		m_Sky.SetActive(false);
		m_FeverSpecialTexture.gameObject.SetActive(true);
		m_Rainbow.SetActive (false);
		m_CityLabel.text = CountrySpecial.Data[0].Name;
	}

	/// <summary>
	/// Set passes isSort false and repositions once afterwards; the event path passes true so a
	/// single new icon is laid out immediately.
	/// </summary>
	private void CreateMaterial(string matId, bool isSort = false) {
		var obj = Instantiate(m_MatPrefab) as GameObject;
		obj.name = "Mat" + matId;
		obj.transform.parent = m_MatContainer.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		var mapMat = obj.GetComponent<MapMat>();
		mapMat.onMatTap += OnMatTap;
		mapMat.Set(matId);
		m_MatList.Add(mapMat);
		if (isSort) {
			m_MatContainer.Reposition();
		}
	}

	/// <summary>
	/// Only minutes and seconds are formatted. For example, 3725 seconds shows as "02:05", because
	/// the hour part is not included.
	/// </summary>
	public void SetTimeLabel(int remainSeconds) {
		TimeSpan ts = TimeSpan.FromSeconds(remainSeconds);
		m_TimeLabel.text = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
	}

	private void OnBagLevelUp() {
	}

	/// <summary>
	/// Ticks update the label only while collecting; in other states the label stays hidden.
	/// </summary>
	private void OnUpdateTime(int remainSeconds) {
		if (m_BagStatus == BagStatus.COLLECTING) {
			SetTimeLabel(remainSeconds);
		}
	}

	/// <summary>
	/// Ignored before the tutorial or while loads are blocked. An automatic check-in hides the
	/// loading screen here rather than in the location-info callback.
	/// </summary>
	private void OnLoadMapSuccess(Texture2D texture) {
		if (PlayedTutorial() && !m_PreventLoadMap) {
			if (m_IsCheckedInByAuto) {
				SceneManager.Instance.HideLoading();
			}
			m_Map.mainTexture = texture;
			m_Map.color = Color.white;
			if(texture != null){
				// The image is saved to persistent storage unless a fever-type move is in
				// progress, so a fever map does not become the saved previous map.
				if(!SelfMoveLogic.IsMovingNow() || !SelfMoveLogic.IsFeverType()){
					string filePathPrevious = Application.persistentDataPath + "/" + Global.TEMP_MAP_IMAGE;
					SSMapView.Instance.SaveImage(filePathPrevious);
				}
			}
		}
	}

	private void OnLoadMapFail(string error) {
		Debug.Log("Unity Log: " + error);
	}

	/// <summary>
	/// A manual check-in hides the loading screen once the city is known; an automatic one waits
	/// for the map texture instead.
	/// </summary>
	public void OnGetLocationInfoSuccess(string city, string address) {
		CalculateFever(city, address);
		if (!m_IsCheckedInByAuto) {
			SceneManager.Instance.HideLoading();
		}
	}

	private void OnGetLocationInfoFail(string error) {
		SceneManager.Instance.HideLoading();
		Debug.Log("OnGetLocationInfoFail Unity Log: " + error);
		PopUp.Notify(Global.L("can not get location info"), "img-error");
	}

	/// <summary>
	/// Coordinates are narrowed to float for SelfLoc. During special fever, no map is requested.
	/// </summary>
	public void OnGetLocationSuccess(double latitude, double longitude) {
		Debug.Log("OnGetLocationSuccess Unity Log: " + latitude + "," + longitude);
		m_CurrentLoc = new SelfLoc((float)latitude, (float)longitude);
		if (SelfMoveLogic.IsFeverSpecial()) {
			SetMapFeverSpecial();
		} else {
			lanvarexController.GetMap();
		}
	}

	private void OnGetLocationFail(string error) {
		SceneManager.Instance.HideLoading();
		Debug.Log("OnGetLocationFail Unity Log: " + error);
		PopUp.Notify(Global.L("can not get location"), "img-error");
	}

	public override void OnShow()
	{
	}

	public override void OnHide()
	{
		m_Neko.StopAnim();
	}

	/// <summary>
	/// Tap handlers do nothing themselves; the current state chooses the response.
	/// </summary>
	private void OnCheckInTap() {
		CurrentState.OnCheckInTap_();
	}

	private void OnFeverTap() {
		CurrentState.OnFeverTap_();
	}

	/// <summary>
	/// SelfMapLogic.StartFever runs first, because the move type it leaves behind selects the music
	/// and the map look before the fever animation screen opens.
	/// </summary>
	public void StartFever() {
		SelfMapLogic.StartFever();
		if (SelfMoveLogic.IsFeverNormal()) {
			SceneManager.Instance.SetGlobalBgm(BGM.FEVER);
			SetMapFeverNormal();
		}
		if (SelfMoveLogic.IsFeverSpecial()) {
			SceneManager.Instance.SetGlobalBgm(BGM.FEVER_SP);
			SetMapFeverSpecial();
		}
		SceneManager.Instance.Screen(SceneName.ANIME, new AnimeData(AnimeType.FEVER));
	}

	/// <summary>
	/// Taps are debounced: after a check-in, further calls return early for 6 seconds, or until
	/// OnEnableFS reopens check-in.
	/// </summary>
	public void CheckIn(bool isCheckInByAuto = false) {
		if (!canCheckIn) {
			return;
		}
		canCheckIn = false;
		// Invoke finds SetCanCheckIn by its name string, so renaming that method would leave
		// check-in locked.
		Invoke("SetCanCheckIn", 6f);
		m_AutoCheckedIn = true;
		m_IsCheckedInByAuto = isCheckInByAuto;
		UpdateLocation();
	}
	bool canCheckIn = true;
	private void SetCanCheckIn () {
		canCheckIn = true;
	}

	/// <summary>
	/// Skips the debounce and the auto flags and requests a location directly.
	/// </summary>
	public void CheckInSameCity() {
		UpdateLocation();
	}

	public void SetPreviousMap(){
		SetMapNormal ();
		LoadPreviousMap(mapCombine, MAP_MERGE);
		SetMapVisible ();
	}

	/// <summary>
	/// Nothing changes before the tutorial or when the file is absent. The texture starts at the
	/// widget's size, but LoadImage replaces that with the stored image's size. The label shows the
	/// stored current city.
	/// </summary>
	private void LoadPreviousMap(UITexture texture, string fileName) {
		string filePath = Application.persistentDataPath + "/" + fileName;
		if (PlayedTutorial() && File.Exists(filePath)) {
			var bytes = File.ReadAllBytes(filePath);
			Texture2D tex = new Texture2D(texture.width, texture.height, TextureFormat.RGB24, false);
			tex.LoadImage(bytes);
			texture.mainTexture = tex;
			m_CityLabel.text = SelfMapLogic.Map.CurrentCity;
		}
	}

	/// <summary>
	/// Distance is the SelfLoc difference between the new and stored positions, converted by
	/// Global.ToKm. With no stored position (the first check-in), 30% of the fever maximum is
	/// credited. With a stored position but no m_CurrentLoc, the distance stays 0 and only the
	/// no-movement popup runs. Every path still records the address.
	/// </summary>
	private void CalculateFever(string curCity, string curAddress) {
		m_CityLabel.text = curCity;
		float curKm = 0;
		if (SelfMapLogic.Map.CurrentLoc != null) {
			if (m_CurrentLoc != null) {
				float movingDistance = m_CurrentLoc - SelfMapLogic.Map.CurrentLoc;
				curKm = Global.ToKm(movingDistance);
			}
		} else {
			curKm = 0.3f * Default.DEFAULT_MAX_FEVER;
		}
		if (curKm > 0) {
			bool isNoMoving = true;
			// "Moved" means either a different city name or a distance of at least
			// DEFAULT_MIN_MOVING_DISTANCE, depending on the inspector setting.
			if (IsCheckSameCity) {
				isNoMoving = (String.Compare(SelfMapLogic.Map.CurrentCity, curCity) == 0);
			} else {
				isNoMoving = curKm < Default.DEFAULT_MIN_MOVING_DISTANCE;
			}
			// The start percent and the ready flag are read before AddKmToFever changes them; they
			// feed the moving animation and decide whether it plays.
			var startPercent = SelfMapLogic.GetPercentFever();
			var hasReachFever = SelfMapLogic.IsFeverReady();
			var resultPercent = SelfMapLogic.AddKmToFever(curKm, isNoMoving);
			if (isNoMoving) {
				ShowPopUpNoMoving();
			}
			if (!isNoMoving || resultPercent == 1) {
				// if has fever then show fever bar 100%, if no move, then don't do anything
				SetFeverBar(resultPercent, true);
				SelfMapLogic.SetCurrentCity(curCity, m_CurrentLoc);
				// The moving animation is skipped when fever was already ready before this
				// check-in.
				if (!hasReachFever) {
					SceneManager.Instance.Screen(SceneName.ANIME, new AnimeData(AnimeType.MOVING, new MovingData(startPercent, resultPercent, curKm)));
				}
			}
		} else {
			ShowPopUpNoMoving();
		}
		SelfMapLogic.AddLocation(curAddress, m_CurrentLoc);
	}

	/// <summary>
	/// Automatic check-ins stay silent about not moving; only a manual check-in gets the popup.
	/// </summary>
	private void ShowPopUpNoMoving() {
		if (!m_IsCheckedInByAuto) {
			PopUp.Notify(Global.L("NO_MOVING"), "img-error");
		}
	}

	/// <summary>
	/// Example: percent 0.5 gives 64 pixels. Animating from a 30-pixel bar takes (64 − 30) / 33 ≈
	/// 1.03 seconds. Any result under 2 is raised to 2.
	/// </summary>
	private void SetFeverBar(float percent, bool instant = false) {
		var width = (int)(percent * FEVER_BAR_MAX);
		if (width < FEVER_BAR_MIN) {
			width = FEVER_BAR_MIN;
		}
		if (!instant) {
			var time = ((float)(width - m_BarSprite.width) / FEVER_BAR_SPEED);
			TweenWidth.Begin(m_BarSprite, time, width);
		} else {
			m_BarSprite.width = width;
		}
	}

	/// <summary>
	/// Fakes a check-in with random coordinates and a sample city. The integer Range(0, 3) returns
	/// 0, 1 or 2, choosing the entry at that position in the dictionary's enumeration.
	/// </summary>
	private IEnumerator IESimulateMap(bool isSameCity = false) {
		if (SceneManager.Instance == null) {
			yield break;
		}
		yield return new WaitForSeconds(0.5f);
		SetMapNormal();
		var cities = new Dictionary<string, string>();
		cities.Add("Test 1", "Mitsubiru");
		cities.Add("Test 2", "Ryo");
		cities.Add("Test 3", "Bay View");
		if (SelfMapLogic.Map.CurrentLoc != null) {
			m_CurrentLoc = new SelfLoc(UnityEngine.Random.Range(130, 135), UnityEngine.Random.Range(130, 135));
		} else {
			m_CurrentLoc = new SelfLoc(UnityEngine.Random.Range(130, 135), UnityEngine.Random.Range(130, 135));
		}
		if (isSameCity) {
			string cityName = SelfMapLogic.Map.CurrentCity;
			CalculateFever(cityName, cities[cityName]);
		} else {
			var r = UnityEngine.Random.Range(0, 3);
			var count = 0;
			foreach (var city in cities) {
				if (r == count) {
					CalculateFever(city.Key, city.Value);
					break;
				}
				count ++;
			}
		}
		SceneManager.Instance.HideLoading();
	}

	private void OnCollectTap() {
		CurrentState.OnCollectTap_();
	}

	/// <summary>
	/// StartCollect must run before TotalRemainTime so the label shows the new collection's
	/// duration.
	/// </summary>
	public void Collect() {
		SelfMapLogic.StartCollect();
		SetBag(BagStatus.COLLECTING, true);
		var remainTotalSeconds = SelfMapLogic.TotalRemainTime();
		SetTimeLabel(remainTotalSeconds);
	}

	private void OnCancelTap() {
		CurrentState.OnCancelTap_();
	}

	/// <summary>
	/// The bag state is chosen from the stock before StopCollect runs.
	/// </summary>
	public void Cancel() {
		if (SelfMapLogic.TotalQuantity() == 0) {
			SetBag(BagStatus.READY_TO_COLLECT, true);
		} else {
			SetBag(BagStatus.WAIT_TAKE_MATERIAL, true);
		}
		SelfMapLogic.StopCollect();
	}

	private void OnInstantTap() {
		CurrentState.OnInstantTap_();
	}
	/// <summary>
	/// The first call only prices the purchase and checks that it is possible. The confirm callback
	/// buys through InstantFullBag, and on failure offers the gem store. The analytics event is
	/// sent whether or not the purchase succeeded.
	/// </summary>
	public void Instant() {
		int curGem, gemAmount;
		var error = SelfMapLogic.GetGemToInstantFullBag(out curGem, out gemAmount);
		if (error != DataError.NO_ERROR) {
			PopUp.Notify(Global.L(error), "img-error");
			return;
		}
		PopUp.Confirm(Global.L("do you want to buy with gem", gemAmount), () => {
			error = SelfMapLogic.InstantFullBag();
			if (error != DataError.NO_ERROR) {
				PopUp.ConfirmMapNoGem(Global.L(error), () => {
					SceneManager.Instance.PopUp(SceneName.GEM_STORE);
				});
			} else {
				SoundManager.Instance.PlaySE(SE.GEM_USE);
				m_BagAnimation.Play("Shake");
				GameManager.Instance.PlayEffect(m_LevelUpEffectPrefab, m_BagAnimation.transform.parent, 0.33f, m_BagAnimation.transform.localPosition, 0.15f);
			}
			GoogleAnalytics.SendEvent(Localization.instance.Get("action"), Localization.instance.Get("ga_instant_bag_full"), string.Empty, 0);
		}, "img-nyancoin");
	}

	private void OnMatTap(MapMat mat) {
		CurrentState.OnMatTap_(mat);
	}

	/// <summary>
	/// The icon animates only when the material leaves the map stock and enters the truck. It is
	/// moved to the temporary container so grid repositioning leaves it alone, its collider is
	/// disabled against repeat taps, and depth 99 draws it above the other icons.
	/// </summary>
	public void TakeMat(MapMat mat) {
		var error = SelfMapLogic.RemoveMat(mat.MatId, 1);
		
		if (error == DataError.NO_ERROR)
		{
			error = SelfTruckLogic.AddMat(mat.MatId, 1, true);
		}
		
		if (error == DataError.NO_ERROR) {
			mat.transform.parent = m_MatContainerTemp;
			mat.collider.enabled = false;
			mat.SetDepth(99);
			Vector3[] path = new Vector3[5];
			path[1] = mat.transform.localPosition;
			path[2] = m_Points[0].localPosition;
			path[3] = m_Points[1].localPosition;
			// After the 1-second flight, "OnMatAnimEnd" is called by name on this object.
			TweenPositionPath.Begin(mat.gameObject, 1f, path, gameObject, "OnMatAnimEnd", UITweenerExtend.Method.EaseOutInQuad, true);
			// The sound and menu shake are delayed to match the 1-second flight.
			StartCoroutine(IEProcShake(1f));
		}
	}

	IEnumerator IEProcShake(float time){
		yield return new WaitForSeconds(time);
           SoundManager.Instance.PlaySE(SE.GOT_MAT);
		EventManager.ShakeMenuProc();
	}

	/// <summary>
	/// When the last icon lands and the stock is empty, the bag returns to ready-to-collect and the
	/// tutorial advances.
	/// </summary>
	private void OnMatAnimEnd(UITweenerExtend tween) {
		m_MatList.Remove(tween.GetComponent<MapMat>());
		Destroy(tween.gameObject);
		if (m_MatList.Count == 0 && SelfMapLogic.TotalQuantity() == 0) {
			OnFullBag();
		}
	}

	private void OnFullBag() {
		SetBag(BagStatus.READY_TO_COLLECT, true);
		SSTutorialManager.Instance.NextState();
	}

	private void OnMaterialGet(string matId) {
		CreateMaterial(matId, true);
	}

	/// <summary>
	/// An open confirm dialog is closed before the bag opens for taking; the tutorial is moved to
	/// step 5.
	/// </summary>
	private void OnMaterialGetFinish() {
		if (SceneManager.Instance.IsSceneActive(SceneName.CONFIRM)) {
			SceneManager.Instance.Close();
		}
		SetBag(BagStatus.WAIT_TAKE_MATERIAL, true);
		SSTutorialManager.Instance.NextState(5);
	}

	private void OnNekoMapLevelUp() {
		PopUp.NekoLevelUp(NekoType.KURO);
	}

	private void OnGiftWillCome() {
		m_NekoGift.Come();
	}

	private void OnGiftTap() {
		CurrentState.OnGiftTap_();
	}

	private void OnGameFeatTap() {
		CurrentState.OnGameFeatTap_();
	}

	/// <summary>
	/// The reward message depends on the reward kind: gems, gold, or a named material. On failure,
	/// the gift cat is reset rather than sent out.
	/// </summary>
	public void TakeGift() {
		string outMatId;
		int quantity;
		var error = SelfMapLogic.TakeGift(out outMatId, out quantity);
		if (error == DataError.NO_ERROR) {
			if (outMatId == Default.DEFAULT_GEM_ID) {
				PopUp.NotifyGetGift(Global.L("you got gems", quantity));
			} else if (outMatId == Default.DEFAULT_GOLD_ID) {
				PopUp.NotifyGetGift(Global.L("you got gold", quantity));
			} else {
				var data = Mat.GetById(outMatId);
				PopUp.NotifyGetGift(Global.L("you_got_materials", data.Name, quantity));
			}
			m_NekoGift.Out();
		} else {
			m_NekoGift.Reset();
		}
	}

	/// <summary>
	/// Each event toggles the bubble, choosing fresh text only when it opens.
	/// </summary>
	private void OnChangeTweet() {
		if (!m_Tweet.activeInHierarchy) {
			ActiveTweet(true);
			ChangeTweet();
		} else {
			ActiveTweet(false);
		}
	}

	private void OnTweetTap() {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		ActiveTweet(false);
		TweetManager.Instance.ResetToTimeNow();
	}

	/// <summary>
	/// The tweet bubble and the game-feat button are never shown together.
	/// </summary>
	private void ActiveTweet(bool isActive) {
		m_Tweet.SetActive(isActive);
		m_ButtonGameFeat.SetActive(!isActive);
	}

	/// <summary>
	/// The tweet pool follows the move type; a non-moving state uses the normal pool.
	/// </summary>
	private void ChangeTweet() {
		if (SelfMoveLogic.IsMovingNow()) {
			switch (SelfMoveLogic.Moving.Type)
			{
				case MoveType.Moving:
					SetTweetMoving();
					break;
				case MoveType.Fever:
					SetTweetFever();
					break;
				case MoveType.FeverSpecial:
					SetTweetFeverSpecial();
					break;
				default:
					break;
			}
		} else {
			SetTweetNormal();
		}
	}

	/// <summary>
	/// Normal tweets are filtered by the current car level, and one is picked at random.
	/// </summary>
	private void SetTweetNormal() {
		List<MapTweetData> list = MapTweet.GetDataByTagAndRequire("Normal", SelfShopLogic.Shop.CarLevel);
		int rnd = UnityEngine.Random.Range(0, list.Count);
		m_LabelTweet.text = list[rnd].Tweet;
		m_NekoImageTweet.spriteName = Global.NekoTweetSpriteName(list[rnd].Neko);
	}

	/// <summary>
	/// Uses the first value in MoveLevels, in list order, that the city visit count reaches; 0 is
	/// used if none is reached.
	/// </summary>
	private void SetTweetMoving() {
		var cityVisitCount = SelfMapLogic.GetCurrentCityCount();
		var level = 0;

		foreach (var lvl in MapTweet.MoveLevels)
		{
			if (cityVisitCount >= lvl) 
			{
				level = lvl;
				break;
			}
		}

		List<MapTweetData> list = MapTweet.GetDataByTagAndRequire("Move", level);
		int rnd = UnityEngine.Random.Range(0, list.Count);
		// Spaces are removed from the city name before it fills {0} in the tweet text.
		var currentCityName = SelfMapLogic.Map.CurrentCity.Replace(" ", string.Empty);
		m_LabelTweet.text = string.Format(list[rnd].Tweet, currentCityName);
		m_NekoImageTweet.spriteName = Global.NekoTweetSpriteName(list[rnd].Neko);
	}

	private void SetTweetFever() {
		// The country id is stored as a string and parsed to filter fever tweets by country.
		int countryId = Int32.Parse(SelfMoveLogic.Moving.CurrentCountryId);
		List<MapTweetData> list = MapTweet.GetDataByTagAndRequire("Fever", countryId);
		int rnd = UnityEngine.Random.Range(0, list.Count);
		SetTweet(list[rnd]);
	}

	private void SetTweetFeverSpecial() {
		int countryId = Int32.Parse(SelfMoveLogic.Moving.CurrentCountryId);
		List<MapTweetData> list = MapTweet.GetDataByTagAndRequire("Special Fever", countryId);
		int rnd = UnityEngine.Random.Range(0, list.Count);
		SetTweet(list[rnd]);
	}

	private void SetTweet(MapTweetData data) {
		var currentCityName = SelfMapLogic.Map.CurrentCity.Replace(" ", string.Empty);
		m_LabelTweet.text = string.Format(data.Tweet, currentCityName);
		m_NekoImageTweet.spriteName = Global.NekoTweetSpriteName(data.Neko);
	}

	private void OnKuroTap() {
		CurrentState.OnKuroTap_();
	}

	public void BagLevelUp(){
		StartCoroutine(IEBagLevelUp());
	}

	/// <summary>
	/// Check-in is blocked for one frame while a Set that follows the purchase runs, then cleared
	/// before the sound, shake and effect play.
	/// </summary>
	private IEnumerator IEBagLevelUp(){
		m_PreventCheckedIn = true;
		yield return null;
		SoundManager.Instance.PlaySE(SE.STORE_BUY);
		m_PreventCheckedIn = false;
		m_BagAnimation.Play("Shake");
		GameManager.Instance.PlayEffect(m_LevelUpEffectPrefab, m_BagAnimation.transform.parent, 0.33f, m_BagAnimation.transform.localPosition, 0.15f);
	}

	public void CarLevelUp(){
		StartCoroutine(IECarLevelUp());
	}

	/// <summary>
	/// Shows the previous car sprite, shakes it, swaps to the new level after 0.2 seconds, then
	/// opens the story. The story handler is attached when the popup opens and detached when it
	/// closes.
	/// </summary>
	private IEnumerator IECarLevelUp(){
		m_PreventCheckedIn = true;
		yield return null;
		SoundManager.Instance.PlaySE(SE.STORE_BUY);
		m_PreventCheckedIn = false;
		SetMapCarImage(SelfShopLogic.Shop.CarLevel - 1);
		m_MapCar.animation.Play("Shake");
		GameManager.Instance.PlayEffect(m_LevelUpEffectPrefab, m_MapCar.transform.parent, 0.33f, m_MapCar.transform.localPosition + new Vector3(0,39,0), 0.2f);
		yield return new WaitForSeconds(0.2f);
		SetMapCarImage(SelfShopLogic.Shop.CarLevel);
		yield return new WaitForSeconds(0.8f);
		SceneManager.Instance.PopUp(SceneName.STORY, new StoryData(SelfShopLogic.MaxStoryIndexPrev(), SelfShopLogic.MaxStoryIndex()), (ctrl) => {
			var controller = (StoryController)ctrl;
			controller.onFinishStory += OnFinishStory;
		}, (ctrl) => {
			var controller = (StoryController)ctrl;
			controller.onFinishStory -= OnFinishStory;
		});
	}

	public void TelescopeLevelUp(){
		StartCoroutine(IETelescopeLevelUp());
	}

	/// <summary>
	/// The cat is locked for the whole 2.5-second telescope sequence. CheckBag at the end puts the
	/// cat animation back in line with the bag state.
	/// </summary>
	private IEnumerator IETelescopeLevelUp(){
		m_Neko.Lock();
		m_PreventCheckedIn = true;
		yield return null;
		SoundManager.Instance.PlaySE(SE.STORE_BUY);
		m_Neko.Lock();
		m_PreventCheckedIn = false;
		m_Neko.StopAnim();
		m_Neko.ResetPos();
		m_Neko.PlayTelescope();
		GameManager.Instance.PlayEffect(m_TelescopeEffectPrefab, m_TelescopeEffectContainer, 2f, 0f);
		var sprite = m_TelescopeEffectContainer.GetComponentInChildren<UISprite>();
		sprite.spriteName = Global.StoreTelescopeSpriteNameById(SelfMapLogic.Map.TelescopeLevel.ToString());
		sprite.MakePixelPerfect();
		yield return new WaitForSeconds(1.2f);
		m_Neko.PlayPocPoc();
		yield return new WaitForSeconds(1.3f);
		m_Neko.Unlock();
		CheckBag();
	}

	private void SetMapCarImage(int level){
		m_MapCar.spriteName = Global.MapCarSpriteNameById(level.ToString());
		m_MapCar.MakePixelPerfect();
	}

	/// <summary>
	/// Closes the story scene. At car level 2, a review prompt is also requested.
	/// </summary>
	private void OnFinishStory() {
		SceneManager.Instance.Close();
		if (SelfShopLogic.Shop.CarLevel == 2) {
			EtceteraAndroid.askForReviewNow(Global.L("app_name"), Global.L("REVIEW_TEXT"));
			EtceteraAndroid.askForReview(10, 48, 48, Global.L("app_name"), Global.L("REVIEW_TEXT"));
		}
	}

	#region State

	/// <summary>
	/// The base state controller uses this type as its normal state.
	/// </summary>
	protected override System.Type NormalStateType() {
		return typeof(MStateNormal);
	}
	#endregion
}
