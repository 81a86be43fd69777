using UnityEngine;

/// <summary>
/// The cat that brings the map's gift. It is away until the gift timer runs out (Come), leaves
/// once the gift is taken (Out), and goes away too when there was no gift to take (Reset).
/// </summary>
public class NekoGiftController : MonoBehaviour {

	[SerializeField]
	private GameObject m_Neko;

	void Awake() {
		m_Neko.SetActive(false);
	}

	public void Come() {
		m_Neko.SetActive(true);
	}

	public void Out() {
		Reset();
	}

	public void Reset() {
		m_Neko.SetActive(false);
	}
}
