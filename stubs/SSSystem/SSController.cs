// Stand-in for the scene-manager library's SSController (library not available here): the base of every scene's controller.
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of a scene's controller. SSSceneManager calls OnSet, OnShow, OnHide, OnFocusLost,
/// OnFocusBack and OnSetAdding; the engine calls Awake, Start, OnEnable and OnDisable.
/// </summary>
public class SSController : MonoBehaviour {
	private bool m_StartDone;

	/// <summary>What the music does when this scene opens. SAME unless the controller sets it.</summary>
	public Bgm BgmType { get; set; } = Bgm.SAME;

	/// <summary>The track played when BgmType is PLAY.</summary>
	public string BgmName { get; set; } = string.Empty;

	/// <summary>True: a closed scene is only deactivated and reused next time; false: it is destroyed.</summary>
	public bool IsCache { get; set; } = true;

	public virtual void Awake() {
	}

	/// <summary>
	/// The first OnEnableFS runs here, after every Awake of the scene; a scene started on its own,
	/// with no scene manager, sets itself up through OnStartWithoutSceneManager.
	/// </summary>
	public virtual void Start() {
		m_StartDone = true;
		OnEnableFS();
		if (SSSceneManager.Instance == null) {
			StartCoroutine(OnStartWithoutSceneManager());
		}
	}

	/// <summary>
	/// Each enable after Start raises OnEnableFS (the first enable comes before Start, where the
	/// first OnEnableFS runs instead).
	/// </summary>
	public virtual void OnEnable() {
		if (m_StartDone) {
			OnEnableFS();
		}
	}

	public virtual void OnDisable() {
	}

	/// <summary>
	/// "OnEnable from Start": once at Start, then at every later enable; so it pairs with OnDisable
	/// and runs only after the whole scene has woken.
	/// </summary>
	public virtual void OnEnableFS() {
	}

	/// <summary>The data passed to Screen, PopUp or SubScene, each time the scene opens.</summary>
	public virtual void OnSet(object data) {
	}

	/// <summary>A popup with PopUpData.IsAdding asked again while this one is open.</summary>
	public virtual void OnSetAdding(object data) {
	}

	/// <summary>After OnSet, when the scene has opened.</summary>
	public virtual void OnShow() {
	}

	/// <summary>When the scene closes, before it is deactivated or destroyed.</summary>
	public virtual void OnHide() {
	}

	/// <summary>A popup or sub-screen opened over this scene.</summary>
	public virtual void OnFocusLost() {
	}

	/// <summary>The popup or sub-screen over this scene closed.</summary>
	public virtual void OnFocusBack() {
	}

	/// <summary>Setup used when the scene runs alone, with no scene manager.</summary>
	public virtual IEnumerator OnStartWithoutSceneManager() {
		yield break;
	}
}
