using UnityEngine;

/// <summary>
/// An on/off switch of the settings screen. Its value is "off" (true = off), as the settings read
/// it: a mute, a push turned off, a logged-out account. Switch only shows a value; a tap flips it
/// and tells onChanged.
/// </summary>
public class UISwitcher : MonoBehaviour {

	public delegate void OnChangedDelegate(bool isOff);
	public OnChangedDelegate onChanged;

	[SerializeField]
	private GameObject m_On;

	[SerializeField]
	private GameObject m_Off;

	private bool m_IsOff;

	public void Switch(bool isOff) {
		m_IsOff = isOff;
		m_On.SetActive(!isOff);
		m_Off.SetActive(isOff);
	}

	// NGUI's touch message.
	private void OnClick() {
		Switch(!m_IsOff);
		if (onChanged != null) {
			onChanged(m_IsOff);
		}
	}
}
