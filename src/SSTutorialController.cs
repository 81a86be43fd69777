using UnityEngine;

/// <summary>
/// The tutorial popup: shows the talks of SSTutorialManager's current guide one at a time (each
/// talk is a localization key), the next one on each tap; the tap on the last one closes the popup
/// and moves the walk on. When the game moves the walk on by itself, the open popup follows: it
/// starts the new guide's talks, or closes when the step is no longer a guide. The scene manager
/// closes the top popup, so while another popup covers this one (a touch cannot reach it then)
/// taps are ignored and the closing waits until it is uncovered.
/// </summary>
public class SSTutorialController : SSController {

	[SerializeField]
	private UILabel m_Label;

	private GuideStateData m_Guide;
	private int m_TalkIndex;
	private bool m_IsCovered;

	public override void Awake () {
		BgmType = Bgm.SAME;
		BgmName = string.Empty;
		IsCache = true;
	}

	public override void OnSet (object data) {
		m_IsCovered = false;
		Show(CurrentGuide());
	}

	public override void OnFocusLost () {
		m_IsCovered = true;
	}

	public override void OnFocusBack () {
		m_IsCovered = false;
	}

	void Update () {
		GuideStateData guide = CurrentGuide();
		if (guide == null) {
			m_Guide = null;
			if (!m_IsCovered) {
				SSSceneManager.Instance.Close();
			}
		} else if (guide != m_Guide) {
			Show(guide);
		}
	}

	private void OnNextTap () {
		if (m_Guide == null || m_IsCovered) {
			return;
		}
		m_TalkIndex++;
		if (m_TalkIndex < m_Guide.Talks.Length) {
			ShowTalk();
			return;
		}
		// Closed before the walk moves on, so that a guide following at once opens the popup anew.
		GuideStateData guide = m_Guide;
		m_Guide = null;
		SSSceneManager.Instance.Close();
		SSTutorialManager.Instance.FinishGuide(guide);
	}

	private GuideStateData CurrentGuide () {
		if (SSTutorialManager.Instance == null) {
			return null;
		}
		return SSTutorialManager.Instance.CurrentState as GuideStateData;
	}

	private void Show (GuideStateData guide) {
		m_Guide = guide;
		m_TalkIndex = 0;
		if (m_Guide != null) {
			ShowTalk();
		}
	}

	private void ShowTalk () {
		m_Label.text = Localization.instance.Get(m_Guide.Talks[m_TalkIndex]);
	}
}
