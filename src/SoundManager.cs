using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects through two AudioSources on its own object,
/// with clips loaded by name from Resources, and keeps the player's two mute switches (Setting) in
/// PlayerPrefs. A muted track or effect plays nothing; the track asked for is kept while the music
/// is muted, so that unmuting the music plays it again.
/// </summary>
public class SoundManager : MonoBehaviour {

	private const string KEY_MUTE_SE = "sound_mute_se";
	private const string KEY_MUTE_BGM = "sound_mute_bgm";

	private static SoundManager m_Instance;

	private AudioSource m_BgmSource;
	private AudioSource m_SeSource;
	// The track asked for last (null: none, or stopped), kept while the music is muted.
	private string m_BgmName;

	public static SoundManager Instance {
		get {
			return m_Instance;
		}
	}

	void Awake () {
		m_Instance = this;
		m_BgmSource = gameObject.AddComponent<AudioSource>();
		m_BgmSource.loop = true;
		m_SeSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// The track already playing goes on as it is, unless force is set: then it starts again.
	/// </summary>
	public void PlayBGM (string bgmName, bool force = false) {
		if (!force && m_BgmSource.isPlaying && m_BgmName == bgmName) {
			return;
		}
		m_BgmName = bgmName;
		if (!IsMuteBGM()) {
			PlayCurrentBGM();
		}
	}

	public void StopBGM () {
		m_BgmName = null;
		m_BgmSource.Stop();
	}

	/// <summary>
	/// volume is 0 to 1. A muted effect (IsMuteSE) plays nothing.
	/// </summary>
	public void PlaySE (string seName, float volume = 1f) {
		if (IsMuteSE()) {
			return;
		}
		m_SeSource.PlayOneShot(Resources.Load<AudioClip>(seName), volume);
	}

	public bool IsMuteSE () {
		return PlayerPrefs.GetInt(KEY_MUTE_SE, 0) == 1;
	}

	public bool IsMuteBGM () {
		return PlayerPrefs.GetInt(KEY_MUTE_BGM, 0) == 1;
	}

	public void SetMuteSE () {
		SetFlag(KEY_MUTE_SE, true);
	}

	public void SetUnmuteSE () {
		SetFlag(KEY_MUTE_SE, false);
	}

	/// <summary>
	/// The track stops but is kept, so SetUnmuteBGM plays it again.
	/// </summary>
	public void SetMuteBGM () {
		SetFlag(KEY_MUTE_BGM, true);
		m_BgmSource.Stop();
	}

	public void SetUnmuteBGM () {
		SetFlag(KEY_MUTE_BGM, false);
		if (m_BgmName != null) {
			PlayCurrentBGM();
		}
	}

	private void PlayCurrentBGM () {
		m_BgmSource.clip = Resources.Load<AudioClip>(m_BgmName);
		m_BgmSource.Play();
	}

	// Saved at once, like the other settings, so the choice outlives a crash.
	private void SetFlag (string key, bool isOn) {
		PlayerPrefs.SetInt(key, isOn ? 1 : 0);
		PlayerPrefs.Save();
	}
}
