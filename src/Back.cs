/*
 * Fever variant for the return animation. It keeps the fever type string given to Play and shrinks
 * the background rather than growing it. It also scrolls a wave sprite. After m_AnimeTime it
 * switches to the map and, for Fever or FeverSpecial, calls SetPreviousMap on the map controller.
 */
using UnityEngine;
using System.Collections;

public class Back : Fever {
	private const int				WAVE_SPEED	= 160;

	[SerializeField] private Transform m_Wave = null;

    // フィーバーの種別（Fever/FeverSpecial）
    private string m_FeverType                = string.Empty;

    public override void Play(object obj) {
        // A non-string payload throws InvalidCastException. A null payload matches neither branch
        // in IEBackToMap.
        m_FeverType = (string)obj;

		// base.Play resets the offset, enables Update and starts the overridden IEBackToMap.
		base.Play(obj);
	}

	protected override void Update() {
		m_CurOffsetXBack		= m_CurOffsetXBack + (m_BackSpeed * Time.deltaTime);
		// Width is 1000 - 512 * offset. At speed 0.25, after 2 seconds the offset is 0.5 and the
		// width is 744.
		m_BackSprite.width		= Mathf.RoundToInt(1000.0f - (512.0f * m_CurOffsetXBack));

		var						pos		= m_Wave.localPosition;
		pos.x							+= WAVE_SPEED * Time.deltaTime;

		// At 160 units per second the wave wraps back to 0 every 4 seconds.
		if (pos.x >= 640.0f) {
			pos.x = 0.0f;
		}

		m_Wave.localPosition			= pos;
	}

	protected override IEnumerator IEBackToMap() {
		yield return new WaitForSeconds(m_AnimeTime);
        SceneManager.Instance.Screen(SceneName.MAP, null, 
            delegate(SSController ctrl) {
                var mapController = (MapSceneController)ctrl;
                if (m_FeverType == MoveType.Fever) {
                    mapController.SetPreviousMap();
                } else if (m_FeverType == MoveType.FeverSpecial) {
                    mapController.SetPreviousMap();
                }
            }, null
            );
	}
}
