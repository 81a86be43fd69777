/*
 * Shares text and an image to Facebook, Twitter or LINE on Android through the Prime31 plugins. A
 * click builds a ShareInfo holding the network type (1 Facebook, 2 Twitter), text from the
 * overridable Message methods and an image path. If the user is not logged in, the click opens the
 * login flow, and the login success events reopen the composer. Facebook goes to the plugin's
 * share dialog, while Twitter shows SSTextInput, whose OK click posts the pending ShareInfo
 * through PostImage. LINE only opens a message URL.
 */
using UnityEngine;
using System.Text;
using System.IO;
using Prime31;
using System.Collections.Generic;

/// <summary>
/// Holds one pending share between a click and the later login, composer or post callbacks.
/// </summary>
public class ShareInfo
{
	public int type;
	public string text;
	public string imgPath;

	public ShareInfo(int type, string text, string imgPath) {
		this.type = type;
		this.text = text;
		this.imgPath = imgPath;
	}
}
public class ShareController : MonoBehaviour
{
	// 流れる風景
	public const string URL_SHARE_IMG_NORMAL = "http://www.share-images.example/app/images/kn1/img-tweet.png";

	// 無線提灯
	public const string URL_SHARE_IMG_FEVER = "http://www.share-images.example/app/images/kn1/img-fever-tweet-rpg.png";

	// やみのヒカリ
	public const string URL_SHARE_IMG_SPECIAL_FEVER = "http://www.share-images.example/app/images/kn1/img-fever-tweet-moon.png";

	// 画像縮小後の保存ファイル
	private const string IMAGE_NAME = "screen_shot.png";
	private const string IMAGE_NAME_SHARE = "share_screen_shot.png";

	/// <summary>
	/// Set in Awake, so the most recently awoken instance is the one isActive checks.
	/// </summary>
	private static ShareController _instance;

	/// <summary>
	/// Cleared on cancel, on login failure and after posting, so a later login success with nothing
	/// pending does nothing.
	/// </summary>
	private ShareInfo shareInfo;

	protected string TW_KEY = "YOUR_TWITTER_CONSUMER_KEY";
	protected string TW_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";

	#region API
	/// <summary>
	/// Returns false when no instance has awoken; Unity's overloaded == also treats a destroyed
	/// instance as null.
	/// </summary>
	public static bool isActive()
	{
		if (_instance == null || _instance.gameObject == null)
		{
			return false;
		}
		return _instance.gameObject.activeInHierarchy;
	}
	#endregion

	#region Override Methods
	/// <summary>
	/// Subclasses supply the share text and the image path; these base versions return empty
	/// strings.
	/// </summary>
	protected virtual string MessageFb()
	{
		return string.Empty;
	}
	protected virtual string MessageTw()
	{
		return string.Empty;
	}
	protected virtual string MessageLine()
	{
		return string.Empty;
	}
	protected virtual string ImagePath()
	{
		return string.Empty;
	}
	#endregion

	#region Protected Methods
	protected string ScreenShotImagePath()
	{
		string shareImagePath = Application.persistentDataPath + "/" + IMAGE_NAME_SHARE;
		return shareImagePath;
	}
	#endregion

	#region events/delegates
	protected virtual void OnTextInputCancelClick() 
	{
		Debug.Log("OnTextInputCancelClick");
		shareInfo = null;
	}

	protected virtual void FBPostImgOk(string str, object obj)
	{
		Debug.Log("PostImgOk: " + str);
	}

	protected virtual void twRequestSucceededEvent(object obj)
	{
		Debug.Log("twRequestSucceededEvent: ");
	}

	protected virtual void twRequestFailedEvent(string er)
	{
		Debug.Log("twRequestFailedEvent: " + er);
	}
	#endregion

	#region Unity Methods
	void Awake()
	{
		_instance = this;
	}


	/// <summary>
	/// Each subscription here is removed in OnDisable, so re-enabling the controller doesn't
	/// subscribe twice and a disabled controller receives no callbacks.
	/// </summary>
	void OnEnable()
	{
		SSManager.Instance.onTextInputOKClick += OnTextInputOKClick;
		SSManager.Instance.onTextInputCancelClick += OnTextInputCancelClick;
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;

		TwitterManager.loginSucceededEvent += loginDidSucceedEvent;
		TwitterManager.loginFailedEvent += loginDidFailEvent;

		TwitterManager.requestDidFinishEvent += twRequestSucceededEvent;
		TwitterManager.requestDidFailEvent += twRequestFailedEvent;
	}

	void OnDisable()
	{
		SSManager.Instance.onTextInputOKClick -= OnTextInputOKClick;
		SSManager.Instance.onTextInputCancelClick -= OnTextInputCancelClick;
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;

		TwitterManager.loginSucceededEvent -= loginDidSucceedEvent;
		TwitterManager.loginFailedEvent -= loginDidFailEvent;

		TwitterManager.requestDidFinishEvent -= twRequestSucceededEvent;
		TwitterManager.requestDidFailEvent -= twRequestFailedEvent;
	}

	void Start()
	{
		// The Twitter init takes the consumer key and secret fields, which subclasses can set.
		FacebookAndroid.init( true );

		TwitterAndroid.init( TW_KEY, TW_SECRET, "twitterplugin" );
	}

	/// <summary>
	/// The request is stored before login starts so that sessionOpenedEvent can reopen the composer
	/// once the session opens.
	/// </summary>
	private void OnFbClick()
	{
		string imgPath = ImagePath();

		string text = MessageFb();
		this.shareInfo = new ShareInfo(1, text, imgPath);

		// login or post
		if ( !FacebookAndroid.isSessionValid() )
			FacebookAndroid.login();
		else
			ShowAndroidComposer( text, imgPath, true );
	}

	private void OnTwClick()
	{
		string imgPath = ImagePath();
		string text = MessageTw();
		this.shareInfo = new ShareInfo(2, text, imgPath);

		if ( !TwitterAndroid.isLoggedIn() )
		{
			TwitterAndroid.showLoginDialog( true );
		}
		else
		{
			ShowAndroidComposer( text, imgPath, false );
		}
	}

	private void OnLineClick()
	{
		string text = MessageLine();
		// The text is UTF-8 percent-encoded so it can follow the ? in the URL; LINE sharing needs
		// no login and stores no ShareInfo.
		string encdoedText = WWW.EscapeURL(text, Encoding.UTF8);
		string lineurl = string.Format("http://line.naver.jp/R/msg/{0}/?{1}","text", encdoedText);
		Application.OpenURL( lineurl );
	}
	#endregion

	#region Privates
	private void ShowAndroidComposer( string text, string pathToImage, bool isFacebook )
	{
		if (isFacebook)
		{
			// Facebook uses the plugin's share dialog with the localised app name, caption and
			// link, plus an image URL chosen by getShareURL.
			Dictionary<string,object> payload = new Dictionary<string,object>();
			payload.Add( "name", Global.L("app_name") );
			payload.Add( "description", text );
			payload.Add( "caption", Global.L("app_caption") );
			payload.Add( "link", Global.L("ANDROID_APP_URL") );
			payload.Add("picture", getShareURL());

			Prime31.FacebookAndroid.showFacebookShareDialog(payload);
		}
		else {
			string title = Localization.instance.Get( "facebook" );
			string cancel = Localization.instance.Get( "cancel" );
			string post = Localization.instance.Get( "post" );
			
			// Image bytes are attached only when the file exists; otherwise the input opens with
			// the text alone.
			if ( System.IO.File.Exists( pathToImage ) )
			{
				Debug.Log("ShowAndroidComposer: 1 " + pathToImage);
				byte[] imageBytes = System.IO.File.ReadAllBytes( pathToImage );
				SSTextInput.ShowTextInput( title, text, 420, cancel, post, isFacebook, imageBytes );
			}
			else
			{
				Debug.Log("ShowAndroidComposer: 2 " + text);
				SSTextInput.ShowTextInput( title, text, 420, cancel, post, isFacebook );
			}
		}
	}
	private string getShareURL()
	{
		// The fever images apply only while SelfMoveLogic reports moving, and normal fever is
		// checked first, so it wins if both report true.
		if (SelfMoveLogic.IsMovingNow() && SelfMoveLogic.IsFeverNormal())
		{
			// 無線提灯
			return URL_SHARE_IMG_FEVER;
		}
		else if (SelfMoveLogic.IsMovingNow() && SelfMoveLogic.IsFeverSpecial())
		{
			// やみのヒカリ
			return URL_SHARE_IMG_SPECIAL_FEVER;
		}
		else
		{
			// 流れる風景
			return URL_SHARE_IMG_NORMAL;
		}
	}
	#endregion

	#region Event/Delegates
	private void OnTextInputOKClick( string text )
	{
		Debug.Log("OnTextInputOKClick: " + text);
		this.PostImage(text);
	}

	private void PostImage( string text )
	{
		if (this.shareInfo != null) {
			byte[] imageBytes;
			// A plain file path needs the file scheme; a path with its own scheme (jar:file:// on Android) keeps it.
			WWW www = new WWW (this.shareInfo.imgPath.Contains ("://") ? this.shareInfo.imgPath : "file://" + this.shareInfo.imgPath);
			while (!www.isDone) {
			}
			imageBytes = www.bytes;

			if (this.shareInfo.type == 1) { // facebook
				//If image failed to save for some reason, it will be null
				if (imageBytes != null && imageBytes.Length > 0)
				{
					Facebook.instance.postImage( imageBytes, text, FBPostImgOk );
				}
				else
				{
					Facebook.instance.postMessage( text, FBPostImgOk );
				}
			}
			else if (this.shareInfo.type == 2) { // twitter
				// share
				if ( imageBytes != null && imageBytes.Length > 0)
				{
					TwitterAndroid.postStatusUpdate( text, imageBytes );
				}
				else
				{
					TwitterAndroid.postStatusUpdate( text );
				}
			}
			// Clearing the request here means a repeated OK click only logs instead of posting
			// again.
			this.shareInfo = null;
		} else {
			Debug.Log("shareInfo == NULL!!");
		}
	}
	
	#region Prime31 Event/Delegates
	private void loginDidSucceedEvent( string e )
	{
		LoginSuccess();
	}

	private void sessionOpenedEvent()
	{
		LoginSuccess();
	}

	/// <summary>
	/// Both networks' login success events land here, and the pending type, not the network that
	/// logged in, decides which composer opens.
	/// </summary>
	private void LoginSuccess()
	{
		if (this.shareInfo != null) {
			if (this.shareInfo.type == 1) { // facebook
				ShowAndroidComposer(this.shareInfo.text, this.shareInfo.imgPath, true);
			}
			else if (this.shareInfo.type == 2) { // twitter
				ShowAndroidComposer(this.shareInfo.text, this.shareInfo.imgPath, false);
			}
		}
	}

	private void loginDidFailEvent( string error )
	{
		Debug.Log("loginDidFailEvent: " + error);
		// A failed login drops the pending share, so a later login doesn't resume it.
		this.shareInfo = null;
	}

	private void loginFailedEvent( P31Error error )
	{
		this.shareInfo = null;
	}
	#endregion
	#endregion
}
