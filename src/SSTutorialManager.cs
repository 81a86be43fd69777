using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Walks a tutorial: a named group of steps (SSStateData) taken in order. A GuideStateData step
/// shows the tutorial popup with its talks and ends when the player has tapped through them
/// (SSTutorialController). Any other step is a wait: its WaitState type is added to the object
/// named by the WaitState's ObjectName(), inside the step's scene once that scene is open (with no
/// scene: the active object of that name, wherever it is shown), and the step ends when the
/// WaitState calls NextState() or the game moves the walk on. The steps show only while the scene
/// manager is in tutorial mode (SSTutorialSceneManager.TutorialOn). A step that cannot show yet
/// (its scene or object is not there) is looked at again every frame; it never stops the game,
/// and the player's taps go where they always go. After the last step onFinishAllStates is raised
/// with the group's name.
/// </summary>
public class SSTutorialManager : MonoBehaviour {

	public delegate void OnFinishAllStatesDelegate(string groupName);
	public OnFinishAllStatesDelegate onFinishAllStates;

	private const string ARROW_NAME = "Tutorial Arrow";

	private static SSTutorialManager m_Instance;

	private Dictionary<string, SSStateData[]> m_StateData = new Dictionary<string, SSStateData[]>();
	// The group being walked (null: none) and the index of its current step.
	private string m_GroupName;
	private SSStateData[] m_States;
	private int m_Index = -1;
	// The current wait's object name, and its WaitState once added (null until the object shows).
	private string m_WaitObjectName;
	private WaitState m_Wait;
	private GameObject m_Arrow;
	// Inactive holder on which a WaitState type is added only to read its object's name.
	private GameObject m_Probe;

	public static SSTutorialManager Instance {
		get {
			return m_Instance;
		}
	}

	/// <summary>
	/// The current step of the walk; null when no group is being walked.
	/// </summary>
	public SSStateData CurrentState {
		get {
			return m_GroupName == null ? null : m_States[m_Index];
		}
	}

	void Awake () {
		m_Instance = this;
	}

	public void SetStateData (Dictionary<string, SSStateData[]> stateData) {
		m_StateData = stateData;
	}

	/// <summary>
	/// Walks the group from its first step; an unknown or empty group does nothing.
	/// </summary>
	public void StartState (string groupName) {
		SSStateData[] states;
		if (!m_StateData.TryGetValue(groupName, out states) || states.Length == 0) {
			return;
		}
		LeaveState();
		m_GroupName = groupName;
		m_States = states;
		EnterState(0);
	}

	/// <summary>
	/// Moves on from the current step to the next one.
	/// </summary>
	public void NextState () {
		if (m_GroupName == null) {
			return;
		}
		GoTo(m_Index + 1);
	}

	/// <summary>
	/// Moves the walk on to step index (0-based), where the game knows that the steps up to it are
	/// done. Only forwards: the game calls this whenever its event happens, also once the walk is
	/// past that step or over, and then nothing changes.
	/// </summary>
	public void NextState (int index) {
		if (m_GroupName == null || index <= m_Index) {
			return;
		}
		GoTo(index);
	}

	/// <summary>
	/// The guide's talks have all been read: the walk moves on if that guide is still the step.
	/// </summary>
	public void FinishGuide (GuideStateData guide) {
		if (m_GroupName != null && CurrentState == guide) {
			GoTo(m_Index + 1);
		}
	}

	/// <summary>
	/// The wait's action is done: the walk moves on if that wait is still the step's.
	/// </summary>
	public void FinishWait (WaitState wait) {
		if (m_GroupName != null && m_Wait == wait) {
			GoTo(m_Index + 1);
		}
	}

	/// <summary>
	/// Shows the tutorial arrow at offset (local) from target, until the step ends.
	/// </summary>
	public void ShowArrow (Transform target, Vector3 offset) {
		if (m_Arrow == null) {
			m_Arrow = new GameObject(ARROW_NAME);
		}
		m_Arrow.transform.parent = target;
		m_Arrow.transform.localPosition = offset;
		m_Arrow.transform.localScale = Vector3.one;
		m_Arrow.SetActive(true);
	}

	void Update () {
		if (m_GroupName != null) {
			ShowState();
		}
	}

	private void GoTo (int index) {
		LeaveState();
		if (index < m_States.Length) {
			EnterState(index);
			return;
		}
		string groupName = m_GroupName;
		m_GroupName = null;
		m_States = null;
		m_Index = -1;
		if (SSTutorialSceneManager.Instance != null) {
			SSTutorialSceneManager.Instance.TutorialOff();
		}
		if (onFinishAllStates != null) {
			onFinishAllStates(groupName);
		}
	}

	private void EnterState (int index) {
		m_Index = index;
		SSStateData state = m_States[index];
		m_WaitObjectName = (state is GuideStateData) ? null : ObjectNameOf(state.Type);
	}

	private void LeaveState () {
		if (m_Wait != null) {
			Destroy(m_Wait);
		}
		m_Wait = null;
		m_WaitObjectName = null;
		if (m_Arrow != null) {
			// Back under the manager, so that a scene destroyed later does not take it along.
			m_Arrow.SetActive(false);
			m_Arrow.transform.parent = transform;
		}
	}

	/// <summary>
	/// Opens the guide's popup when it is not open (a screen change closes every popup), or adds
	/// the wait to its object once that is shown (again, if its scene was destroyed meanwhile).
	/// An open popup follows the current guide by itself. Run from Update only, so that a step
	/// entered inside a tap shows after that tap's own popups have opened or closed (the scene
	/// manager closes the top popup).
	/// </summary>
	private void ShowState () {
		SSTutorialSceneManager sceneManager = SSTutorialSceneManager.Instance;
		if (sceneManager == null || !sceneManager.IsTutorial) {
			return;
		}
		SSStateData state = m_States[m_Index];
		if (state is GuideStateData) {
			if (!sceneManager.IsSceneActiveOrInQueue(state.SceneName)) {
				PopUp.Tutorial();
			}
			return;
		}
		if (m_Wait != null) {
			return;
		}
		GameObject target = FindTarget(state.SceneName, m_WaitObjectName);
		if (target != null) {
			m_Wait = (WaitState)target.AddComponent(state.Type);
		}
	}

	private GameObject FindTarget (string sceneName, string objectName) {
		if (string.IsNullOrEmpty(objectName)) {
			return null;
		}
		if (sceneName == null) {
			return GameObject.Find(objectName);
		}
		if (!SSSceneManager.Instance.IsSceneActive(sceneName)) {
			return null;
		}
		GameObject root = GameObject.Find(sceneName);
		return root == null ? null : FindActiveChild(root.transform, objectName);
	}

	private static GameObject FindActiveChild (Transform parent, string objectName) {
		foreach (Transform child in parent) {
			if (!child.gameObject.activeSelf) {
				continue;
			}
			if (child.name == objectName) {
				return child.gameObject;
			}
			GameObject found = FindActiveChild(child, objectName);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	private string ObjectNameOf (Type waitType) {
		if (m_Probe == null) {
			m_Probe = new GameObject("Tutorial Probe");
			m_Probe.SetActive(false);
			m_Probe.transform.parent = transform;
		}
		WaitState wait = (WaitState)m_Probe.AddComponent(waitType);
		string objectName = wait.TargetName();
		DestroyImmediate(wait);
		return objectName;
	}
}
