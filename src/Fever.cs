/*
 * Base animation component. Play resets the background offset and chooses a car sprite from the
 * shop's car level. It then plays the car animation, enables Update and starts a coroutine that
 * opens the map scene after m_AnimeTime seconds. Update widens the background sprite each frame.
 * Subclasses override Update and IEBackToMap.
 */
using UnityEngine;
using System.Collections;

public class Fever : MonoBehaviour {
	public delegate void OnSetDelegate(AnimeData data);
	/// <summary>
	/// AnimeController adds its Set method here.
	/// </summary>
	public OnSetDelegate			onSet;

	[SerializeField] protected UISprite m_CarSprite = null;
	[SerializeField] protected Animation m_AnimCar = null;
	[SerializeField] protected UISprite m_BackSprite = null;
	protected float					m_CurOffsetXBack = 0;
	[SerializeField] protected float m_BackSpeed		= 0.25f;
	[SerializeField] protected float m_AnimeTime		= 3.0f;

	/// <summary>
	/// アニメーション再生
	/// </summary>
	/// <param name="obj">Object.</param>
	public virtual void Play(object obj = null) {
		m_CurOffsetXBack				= 0;
		m_CarSprite.spriteName			= Global.AnimeCarSpriteNameById(SelfShopLogic.Shop.CarLevel.ToString());
		m_CarSprite.MakePixelPerfect();
		m_AnimCar.Play();
		// Enabling the component lets Update run, and Stop turns it off again.
		enabled						= true;

		BackToMap();
	}

	/// <summary>
	/// アニメーション一時停止
	/// </summary>
	public virtual void Stop() {
		// The return to the map waits in a coroutine; Play starts it again.
		StopAllCoroutines();
		m_AnimCar.Stop();
		enabled						= false;
	}

	// awake
	protected virtual void Awake(){
	}

	// update
	protected virtual void Update(){
		m_CurOffsetXBack			= m_CurOffsetXBack + (m_BackSpeed * Time.deltaTime);
		// Width is 512 + 512 * offset. At the default speed of 0.25, after 4 seconds the offset is
		// 1 and the width is 1024.
		m_BackSprite.width			= Mathf.RoundToInt(512.0f + 512.0f * m_CurOffsetXBack);
	}

	/// <summary>
	/// マップに戻る
	/// </summary>
	protected void BackToMap() {
		// IEBackToMap is virtual, so subclass versions run through this call.
		StartCoroutine(IEBackToMap());
	}

	protected virtual IEnumerator IEBackToMap() {
		yield return new WaitForSeconds(m_AnimeTime);
        SceneManager.Instance.Screen(SceneName.MAP, null, delegate(SSController ctrl) {}, null);
	}
}
