/*
 * Title screen. It plays the title music, loads a news page into a native web view fitted inside a
 * frame sprite, and shows that view one second later. The start button hides the news, sets global
 * music for fever states and shows loading while menu and resources load. It then opens the shop
 * if the tutorial was played, or otherwise the map followed by the tutorial. The close button only
 * hides the news.
 */
using UnityEngine;
using System.Collections;

public class TopController : SSController {

    [SerializeField]
    UIPanel m_UIPanel;
    [SerializeField]
    GameObject m_News;
    [SerializeField]
    UISprite m_WebViewFrame;
    [SerializeField]
    UniWebView m_WebView;
    [SerializeField]
    SSRootScale m_RootScale;
    [SerializeField]
    Transform webViewAnchorLeft;
    [SerializeField]
    Transform webViewAnchorRight;
    [SerializeField]
    Transform webViewAnchorTop;
    [SerializeField]
    Transform webViewAnchorBot;
    [SerializeField]
    Camera m_Camera;

    /// <summary>
    /// Title music plays, the controller is not cached, and the panel starts fully transparent.
    /// </summary>
    public override void Awake()
    {
        BgmType = Bgm.PLAY;
        BgmName = BGM.TOP;
        IsCache = false;
        m_UIPanel.alpha = 0;
    }

    public override void Start()
    {
        base.Start();

        // The web view cache is cleared before each load, so the news is fetched again every time
        // this screen starts.
        m_WebView.CleanCache();
        m_WebView.url = "http://news.example/info-android";
        m_WebView.Load();

        // Margins and display run as separate coroutines: the margins are set at the end of the
        // first frame, and the view appears after one second.
        StartCoroutine(IESetMargin());
        StartCoroutine(IEShowWebView());
    }

    IEnumerator IESetMargin()
    {
        yield return new WaitForEndOfFrame();
        int left, top, right, bottom;
        // Converts the frame sprite's placement under the root scale into pixel margins, returned
        // in left, top, right, bottom order.
        SSWebViewTools.RealMargin(m_RootScale, m_WebViewFrame, out left, out top, out right, out bottom);
        float scale = 1f;

        // The insets constructor takes top, left, bottom, right, so the values are reordered from
        // RealMargin's order.
        m_WebView.insets = new UniWebViewEdgeInsets(
                top,
                left, 
                bottom,
                right
        );
    }

    /// <summary>
    /// Waits four seconds, then shows the four margins, the camera's pixel size and the scale in an
    /// error-style notice.
    /// </summary>
    IEnumerator ShowDebug(int left, int right, int top, int bottom, float scale)
    {
        yield return new WaitForSeconds(4);
        PopUp.Notify(left + "|" + right + "|" + top + "|" + bottom + "\n" + m_Camera.pixelWidth + "|" + m_Camera.pixelHeight + "|" + scale, "img-error");
    }

    IEnumerator IEShowWebView()
    {
        yield return new WaitForSeconds(1);
        m_WebView.Show();
    }

    void OnStartTap()
    {
        HideNews();
        SetGlobalBGM();
        SoundManager.Instance.PlaySE(SE.BUTTON_START);
        SceneManager.Instance.ShowLoading();
        SceneManager.Instance.LoadMenu(SceneName.MENU);
        SceneManager.Instance.LoadRes(SceneName.RES);

        // Both paths hide loading and mark the game started only once the target screen is ready;
        // the special check or the tutorial runs after that.
        if (GameManager.Instance.PlayedTutorial)
        {
            SceneManager.Instance.Screen(SceneName.SHOP, null, delegate(SSController ctrl)
            {
                SceneManager.Instance.HideLoading(false);
				GameManager.Instance.State = GameState.STARTED;
                CheckSpecial();
            });
        }
        else
        {
            SceneManager.Instance.Screen(SceneName.MAP, null, delegate(SSController ctrl)
            {
                SceneManager.Instance.HideLoading(false);
				GameManager.Instance.State = GameState.STARTED;
                ShowTutorial();
            });
        }
    }

    void OnCloseTap()
    {
        HideNews();
    }

    void HideNews()
    {
        m_WebView.Hide();
        m_News.SetActive(false);
    }

    void SetGlobalBGM()
    {
        // The two checks are independent. When moving with both fever flags set, the special fever
        // music wins because it is set last; when not moving, global music is left unchanged.
        if(SelfMoveLogic.IsMovingNow() && SelfMoveLogic.IsFeverNormal())
        {
            SceneManager.Instance.SetGlobalBgm(BGM.FEVER);
        }
        if(SelfMoveLogic.IsMovingNow() && SelfMoveLogic.IsFeverSpecial())
        {
            SceneManager.Instance.SetGlobalBgm(BGM.FEVER_SP);
        }
    }

    void CheckSpecial()
    {
        // The special phone pop-up opens only when SelfOrderLogic reports a special on start.
        if(SelfOrderLogic.CheckSpecialOnStart())
        {
            SceneManager.Instance.PopUp(SceneName.SPECIAL_PHONE);
        }
    }

    /// <summary>
    /// Turns tutorial mode on in the scene manager, then starts the state named "tutorial".
    /// </summary>
    void ShowTutorial()
    {
        SceneManager.Instance.TutorialOn();
        SSTutorialManager.Instance.StartState("tutorial");
    }


}
