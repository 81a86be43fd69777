// Stand-in for the scene-manager library's SSSceneManager (library not available here): screens, popups, sub-screen, menu, loading overlay, shield and BGM.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One screen at a time, an optional sub-screen over it and a stack of popups over both; plus a
/// menu scene kept over every screen, resource scenes kept loaded, a loading overlay and a shield.
/// A scene is loaded with Application.LoadLevelAdditive(name); its root is the object named name
/// and its controller the root's SSController (null for a scene with no controller: the scene
/// opens all the same). A closed scene is deactivated and reused, or destroyed when its controller
/// says IsCache false.
/// </summary>
public class SSSceneManager : MonoBehaviour {
	public delegate void OnScreenStartChangeDelegate(string sceneName);

	/// <summary>onActive / onDeactive callbacks of Screen, PopUp and SubScene; ctrl may be null.</summary>
	public delegate void SceneCallbackDelegate(SSController ctrl);

	/// <summary>Raised by Screen with the new screen's name, before the old screen hides.</summary>
	public event OnScreenStartChangeDelegate onScreenStartChange;

	protected static SSSceneManager m_Instance;

	public static SSSceneManager Instance { get { return m_Instance; } }

	private const string LOADING = "Loading";

	private class SceneEntry {
		public string Name;
		public GameObject Root;
		public SSController Ctrl;
		public SceneCallbackDelegate OnDeactive;
	}

	private class QueuedPopUp {
		public string Name;
		public object Data;
		public SceneCallbackDelegate OnActive;
		public SceneCallbackDelegate OnDeactive;
	}

	// Every loaded root by scene name, open or kept (deactivated) for reuse.
	private Dictionary<string, GameObject> m_Roots = new Dictionary<string, GameObject>();
	private SceneEntry m_Screen;
	private SceneEntry m_SubScene;
	// Bottom first; the last one is the top popup.
	private List<SceneEntry> m_PopUps = new List<SceneEntry>();
	// Popups with PopUpData.IsQueue waiting for the open popups to close.
	private List<QueuedPopUp> m_Queue = new List<QueuedPopUp>();
	// Scenes whose opening is under way (their callbacks, OnSet and OnShow are running).
	private List<string> m_Opening = new List<string>();
	private SceneEntry m_Menu;
	private GameObject m_Loading;
	private GameObject m_ShieldTop;
	private string m_GlobalBgm;
	// The track last handed to PlayBGM (null: none or stopped), so a scene asking for the track
	// already playing does not restart it.
	private string m_BgmNow;

	protected virtual void Awake() {
		m_Instance = this;
	}

	protected virtual void Start() {
		OnFirstSceneLoad();
	}

	/// <summary>The game opens its first scene here.</summary>
	protected virtual void OnFirstSceneLoad() {
	}

	/// <summary>The game plays the track through its sound player.</summary>
	protected virtual void PlayBGM(string bgmName) {
	}

	protected virtual void StopBGM() {
	}

	// ---- screens

	/// <summary>
	/// Closes the popups and the sub-screen, raises onScreenStartChange, hides the current screen
	/// and opens the named one: onActive(ctrl), ctrl.OnSet(data), ctrl.OnShow(), then its BGM.
	/// </summary>
	public void Screen(string sceneName, object data = null, SceneCallbackDelegate onActive = null, SceneCallbackDelegate onDeactive = null) {
		m_Opening.Add(sceneName);
		try {
			while (m_PopUps.Count > 0) {
				Hide(PopTop());
			}
			if (m_SubScene != null) {
				SceneEntry sub = m_SubScene;
				m_SubScene = null;
				Hide(sub);
			}
			if (onScreenStartChange != null) {
				onScreenStartChange(sceneName);
			}
			if (m_Screen != null) {
				SceneEntry old = m_Screen;
				m_Screen = null;
				Hide(old);
			}
			m_Screen = Load(sceneName, onDeactive);
			Activate(m_Screen, data, onActive);
		} finally {
			m_Opening.Remove(sceneName);
		}
		ApplyBgm();
		OpenQueued();
	}

	/// <summary>Opens a scene over the current screen (under the popups); one at a time.</summary>
	public void SubScene(string sceneName, object data = null, SceneCallbackDelegate onActive = null, SceneCallbackDelegate onDeactive = null) {
		m_Opening.Add(sceneName);
		try {
			if (m_SubScene != null) {
				SceneEntry old = m_SubScene;
				m_SubScene = null;
				Hide(old);
			} else if (m_PopUps.Count == 0) {
				FocusLost(m_Screen);
			}
			m_SubScene = Load(sceneName, onDeactive);
			Activate(m_SubScene, data, onActive);
		} finally {
			m_Opening.Remove(sceneName);
		}
		ApplyBgm();
	}

	public void CloseSubScene() {
		if (m_SubScene == null) {
			return;
		}
		SceneEntry old = m_SubScene;
		m_SubScene = null;
		Hide(old);
		if (m_PopUps.Count == 0) {
			FocusBack(m_Screen);
		}
		ApplyBgm();
	}

	// ---- popups

	/// <summary>
	/// Opens a popup over everything (the scene under it gets OnFocusLost). With a PopUpData as
	/// data: IsAdding and the same popup open already: that one gets OnSetAdding(data) (and the new
	/// onDeactive, if any, replaces its callback); IsQueue and any popup open: it waits until no
	/// popup is open. Otherwise the same popup open already is closed and opened again on top.
	/// </summary>
	public void PopUp(string sceneName, object data = null, SceneCallbackDelegate onActive = null, SceneCallbackDelegate onDeactive = null) {
		PopUpData popUpData = data as PopUpData;
		SceneEntry open = FindPopUp(sceneName);
		if (open != null && popUpData != null && popUpData.IsAdding) {
			if (onDeactive != null) {
				open.OnDeactive = onDeactive;
			}
			if (onActive != null) {
				onActive(open.Ctrl);
			}
			if (open.Ctrl != null) {
				open.Ctrl.OnSetAdding(data);
			}
			return;
		}
		if (popUpData != null && popUpData.IsQueue && m_PopUps.Count > 0) {
			QueuedPopUp q = new QueuedPopUp();
			q.Name = sceneName;
			q.Data = data;
			q.OnActive = onActive;
			q.OnDeactive = onDeactive;
			m_Queue.Add(q);
			return;
		}

		m_Opening.Add(sceneName);
		try {
			SceneEntry under = Top();
			if (open != null) {
				m_PopUps.Remove(open);
				Hide(open);
				if (open == under) {
					// The scene below it has lost its focus already.
					under = null;
				}
			}
			FocusLost(under);
			SceneEntry entry = Load(sceneName, onDeactive);
			m_PopUps.Add(entry);
			Activate(entry, data, onActive);
		} finally {
			m_Opening.Remove(sceneName);
		}
		ApplyBgm();
	}

	/// <summary>
	/// Closes the top popup: OnHide, its onDeactive callback, then deactivated (or destroyed when
	/// not IsCache); the scene now on top gets OnFocusBack and a queued popup may open. There are
	/// no open/close animations here, so the popup closes at once whether or not immediate is set.
	/// </summary>
	public void Close(bool immediate = false) {
		if (m_PopUps.Count == 0) {
			return;
		}
		Hide(PopTop());
		FocusBack(Top());
		ApplyBgm();
		OpenQueued();
	}

	// ---- menu and resource scenes

	/// <summary>Loads the menu scene, kept over every screen and shown or hidden by ShowMenu/HideMenu.</summary>
	public void LoadMenu(string sceneName) {
		if (m_Menu != null) {
			ShowMenu();
			return;
		}
		m_Menu = Load(sceneName, null);
		Activate(m_Menu, null, null);
	}

	public void ShowMenu() {
		if (m_Menu == null || m_Menu.Root.activeSelf) {
			return;
		}
		m_Menu.Root.SetActive(true);
		Activate(m_Menu, null, null);
	}

	public void HideMenu() {
		if (m_Menu == null || !m_Menu.Root.activeSelf) {
			return;
		}
		if (m_Menu.Ctrl != null) {
			m_Menu.Ctrl.OnHide();
		}
		m_Menu.Root.SetActive(false);
	}

	/// <summary>Loads a scene that only holds resources; it stays loaded.</summary>
	public void LoadRes(string sceneName) {
		if (!m_Roots.ContainsKey(sceneName)) {
			Load(sceneName, null);
		}
	}

	// ---- loading overlay and shield

	/// <summary>
	/// Shows the "Loading" scene over everything. alpha (how dark the backing is) and fadeTime are
	/// not drawn here: the "Loading" scene holds no widget, so it shows at once and onShown runs.
	/// </summary>
	public void ShowLoading(float alpha = 1f, float fadeTime = 0f, System.Action onShown = null) {
		if (m_Loading == null) {
			m_Loading = Load(LOADING, null).Root;
		} else {
			m_Loading.SetActive(true);
		}
		if (onShown != null) {
			onShown();
		}
	}

	/// <summary>Hides the "Loading" scene (at once; immediate would skip a fade-out that is not drawn here).</summary>
	public void HideLoading(bool immediate = false) {
		if (m_Loading != null) {
			m_Loading.SetActive(false);
		}
	}

	/// <summary>Puts the shield over everything (while a full-screen ad is up).</summary>
	public void ShieldTopOn() {
		if (m_ShieldTop == null) {
			m_ShieldTop = new GameObject("ShieldTop");
			m_ShieldTop.transform.parent = transform;
		}
		m_ShieldTop.SetActive(true);
	}

	public void ShieldTopOff() {
		if (m_ShieldTop != null) {
			m_ShieldTop.SetActive(false);
		}
	}

	// ---- queries

	/// <summary>True while the named scene is loaded and active (open screen, sub-screen, popup, menu, loading...).</summary>
	public bool IsSceneActive(string sceneName) {
		GameObject root;
		return m_Roots.TryGetValue(sceneName, out root) && root.activeSelf;
	}

	/// <summary>Active, being opened right now, or waiting in the popup queue.</summary>
	public bool IsSceneActiveOrInQueue(string sceneName) {
		if (IsSceneActive(sceneName) || m_Opening.Contains(sceneName)) {
			return true;
		}
		foreach (QueuedPopUp q in m_Queue) {
			if (q.Name == sceneName) {
				return true;
			}
		}
		return false;
	}

	// ---- BGM

	/// <summary>Plays the track and keeps it over every scene's BGM until ClearGlobalBgm.</summary>
	public void SetGlobalBgm(string bgmName) {
		m_GlobalBgm = bgmName;
		ApplyBgm();
	}

	/// <summary>Drops the global track; the open scenes' BGM applies again.</summary>
	public void ClearGlobalBgm() {
		m_GlobalBgm = null;
		ApplyBgm();
	}

	/// <summary>
	/// The global track if set; else the topmost open scene that is not SAME decides (PLAY plays its
	/// BgmName, STOP stops); all SAME leaves the music as it is.
	/// </summary>
	private void ApplyBgm() {
		if (m_GlobalBgm != null) {
			PlayIfNew(m_GlobalBgm);
			return;
		}
		for (int i = m_PopUps.Count - 1; i >= 0; i--) {
			if (ApplyBgmOf(m_PopUps[i])) {
				return;
			}
		}
		if (ApplyBgmOf(m_SubScene)) {
			return;
		}
		ApplyBgmOf(m_Screen);
	}

	private bool ApplyBgmOf(SceneEntry entry) {
		if (entry == null || entry.Ctrl == null || entry.Ctrl.BgmType == Bgm.SAME) {
			return false;
		}
		if (entry.Ctrl.BgmType == Bgm.PLAY) {
			PlayIfNew(entry.Ctrl.BgmName);
		} else if (m_BgmNow != null) {
			m_BgmNow = null;
			StopBGM();
		}
		return true;
	}

	private void PlayIfNew(string bgmName) {
		if (m_BgmNow != bgmName) {
			m_BgmNow = bgmName;
			PlayBGM(bgmName);
		}
	}

	// ---- scenes

	/// <summary>Reactivates the kept root, or loads the scene and finds its root.</summary>
	private SceneEntry Load(string sceneName, SceneCallbackDelegate onDeactive) {
		GameObject root;
		if (m_Roots.TryGetValue(sceneName, out root)) {
			root.SetActive(true);
		} else {
			Application.LoadLevelAdditive(sceneName);
			root = GameObject.Find(sceneName);
			m_Roots[sceneName] = root;
		}
		SceneEntry entry = new SceneEntry();
		entry.Name = sceneName;
		entry.Root = root;
		entry.Ctrl = root.GetComponent<SSController>();
		entry.OnDeactive = onDeactive;
		return entry;
	}

	private void Activate(SceneEntry entry, object data, SceneCallbackDelegate onActive) {
		if (onActive != null) {
			onActive(entry.Ctrl);
		}
		if (entry.Ctrl != null) {
			entry.Ctrl.OnSet(data);
			entry.Ctrl.OnShow();
		}
	}

	/// <summary>OnHide, the onDeactive callback, then deactivated; destroyed too when not IsCache.</summary>
	private void Hide(SceneEntry entry) {
		if (entry.Ctrl != null) {
			entry.Ctrl.OnHide();
		}
		if (entry.OnDeactive != null) {
			entry.OnDeactive(entry.Ctrl);
		}
		// Deactivated first even when destroyed: Destroy waits for the frame's end, and an inactive
		// root is not found by GameObject.Find when the scene loads again before then.
		entry.Root.SetActive(false);
		if (entry.Ctrl != null && !entry.Ctrl.IsCache) {
			m_Roots.Remove(entry.Name);
			Destroy(entry.Root);
		}
	}

	private SceneEntry PopTop() {
		SceneEntry entry = m_PopUps[m_PopUps.Count - 1];
		m_PopUps.RemoveAt(m_PopUps.Count - 1);
		return entry;
	}

	/// <summary>The top popup, else the sub-screen, else the screen (null when nothing is open).</summary>
	private SceneEntry Top() {
		if (m_PopUps.Count > 0) {
			return m_PopUps[m_PopUps.Count - 1];
		}
		if (m_SubScene != null) {
			return m_SubScene;
		}
		return m_Screen;
	}

	private SceneEntry FindPopUp(string sceneName) {
		foreach (SceneEntry entry in m_PopUps) {
			if (entry.Name == sceneName) {
				return entry;
			}
		}
		return null;
	}

	private void FocusLost(SceneEntry entry) {
		if (entry != null && entry.Ctrl != null) {
			entry.Ctrl.OnFocusLost();
		}
	}

	private void FocusBack(SceneEntry entry) {
		if (entry != null && entry.Ctrl != null) {
			entry.Ctrl.OnFocusBack();
		}
	}

	/// <summary>Opens the first queued popup once no popup is open.</summary>
	private void OpenQueued() {
		if (m_PopUps.Count > 0 || m_Queue.Count == 0) {
			return;
		}
		QueuedPopUp q = m_Queue[0];
		m_Queue.RemoveAt(0);
		PopUp(q.Name, q.Data, q.OnActive, q.OnDeactive);
	}
}
