using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects, and keeps the player's two mute switches
/// (Setting) in PlayerPrefs. There is no audio device here, so nothing sounds: the player keeps the
/// track it would be playing, so that unmuting the music resumes it, and a muted track or effect
/// plays nothing.
/// </summary>
public class SoundManager : MonoBehaviour {

	private const string KEY_MUTE_SE = "sound_mute_se";
	private const string KEY_MUTE_BGM = "sound_mute_bgm";

	private static SoundManager m_Instance;

	// The track asked for last (null: none, or stopped), kept while the music is muted.
	private string m_BgmName;
	// True while m_BgmName is sounding (a track is set and the music is not muted).
	private bool m_IsBgmPlaying;

	public static SoundManager Instance {
		get {
			return m_Instance;
		}
	}

	void Awake () {
		m_Instance = this;
	}

	/// <summary>
	/// The track already playing goes on as it is, unless force is set: then it starts again.
	/// </summary>
	public void PlayBGM (string bgmName, bool force = false) {
		if (!force && m_IsBgmPlaying && m_BgmName == bgmName) {
			return;
		}
		m_BgmName = bgmName;
		m_IsBgmPlaying = !IsMuteBGM();
	}

	public void StopBGM () {
		m_BgmName = null;
		m_IsBgmPlaying = false;
	}

	/// <summary>
	/// volume is 0 to 1. With no audio device an effect leaves nothing behind, muted (IsMuteSE) or
	/// not, so there is nothing to do here.
	/// </summary>
	public void PlaySE (string seName, float volume = 1f) {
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
	/// The track is kept, so SetUnmuteBGM plays it again.
	/// </summary>
	public void SetMuteBGM () {
		SetFlag(KEY_MUTE_BGM, true);
		m_IsBgmPlaying = false;
	}

	public void SetUnmuteBGM () {
		SetFlag(KEY_MUTE_BGM, false);
		m_IsBgmPlaying = m_BgmName != null;
	}

	// Saved at once, like the other settings, so the choice outlives a crash.
	private void SetFlag (string key, bool isOn) {
		PlayerPrefs.SetInt(key, isOn ? 1 : 0);
		PlayerPrefs.Save();
	}
}
