using UnityEngine;

/// <summary>
/// The scene manager with a tutorial mode. The tutorial's steps show over the game's scenes
/// (SSTutorialManager opens the tutorial popup and attaches its waits) only while the mode is on:
/// the game turns it on once the first tutorial screen is open (TutorialOn), and the tutorial
/// manager turns it off after the last step.
/// </summary>
public class SSTutorialSceneManager : SSSceneManager {

	private bool m_IsTutorial;

	/// <summary>
	/// Null unless the scene manager in the scene is one with a tutorial mode.
	/// </summary>
	public new static SSTutorialSceneManager Instance { get { return SSSceneManager.m_Instance as SSTutorialSceneManager; } }

	public bool IsTutorial {
		get {
			return m_IsTutorial;
		}
	}

	public void TutorialOn () {
		m_IsTutorial = true;
	}

	public void TutorialOff () {
		m_IsTutorial = false;
	}
}
