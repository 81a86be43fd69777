using UnityEngine;

/// <summary>
/// The map's cat (Kuro) beside the bag. MapSceneController picks its animation from the bag's
/// state: Anim while collecting, Free when the bag is ready, TakeFood while materials wait to be
/// taken. The telescope level-up show locks the cat so that those bag-state calls cannot cut into
/// it; Set and the end of the show unlock it.
/// </summary>
public class NekoController : MonoBehaviour {

	private const string ANIM_WORK = "Anim";
	private const string ANIM_FREE = "Free";
	private const string ANIM_TAKE_FOOD = "TakeFood";
	private const string ANIM_TELESCOPE = "Telescope";
	private const string ANIM_POC_POC = "PocPoc";

	[SerializeField]
	private Animation m_Animation;

	private Vector3 m_StartPos;
	private bool m_IsLocked;

	void Awake() {
		m_StartPos = transform.localPosition;
	}

	public void Lock() {
		m_IsLocked = true;
	}

	public void Unlock() {
		m_IsLocked = false;
	}

	public void PlayAnim() {
		PlayUnlessLocked(ANIM_WORK);
	}

	public void PlayFree() {
		PlayUnlessLocked(ANIM_FREE);
	}

	public void PlayTakeFood() {
		PlayUnlessLocked(ANIM_TAKE_FOOD);
	}

	// The telescope show is what holds the lock, so its two clips play through it.
	public void PlayTelescope() {
		m_Animation.Play(ANIM_TELESCOPE);
	}

	public void PlayPocPoc() {
		m_Animation.Play(ANIM_POC_POC);
	}

	public void StopAnim() {
		if (m_IsLocked) {
			return;
		}
		m_Animation.Stop();
	}

	/// <summary>
	/// The clips move the cat about; this puts it back where the scene placed it.
	/// </summary>
	public void ResetPos() {
		transform.localPosition = m_StartPos;
	}

	private void PlayUnlessLocked(string clip) {
		if (m_IsLocked) {
			return;
		}
		m_Animation.Play(clip);
	}
}
