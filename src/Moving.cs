/*
 * Animates a fever bar for a move. Play sets up the car itself without calling base.Play, stores
 * the MovingData and calls SetFeverBar. SetFeverBar tweens the bar from PercentFrom to PercentTo
 * of 128 pixels at 33 pixels per second. A full bar waits for the tween to finish before returning
 * to the map; any other target uses the timed return. Update converts the tween's current width
 * into a distance label.
 */
using UnityEngine;
using System.Collections;

public class Moving : Fever {
	private const int FEVER_BAR_MIN = 2;
	private const int FEVER_BAR_MAX = 128;
	private const int FEVER_BAR_SPEED = 33;
	[SerializeField] private UISprite m_BarSprite = null;
	[SerializeField] private UILabel m_LabelDistance = null;
	[SerializeField] private UILabel m_LabelPlus = null;

	private MovingData				m_Data;
	private TweenWidth				m_Tween;

	public override void Play(object obj) {
		m_CarSprite.spriteName		= Global.AnimeCarSpriteNameById(SelfShopLogic.Shop.CarLevel.ToString());
		m_CarSprite.MakePixelPerfect();
		m_AnimCar.Play();
		enabled						= true;

		m_Data						=  (MovingData)obj;

		SetFeverBar();
	}

	private void SetFeverBar(){
		// Example: PercentFrom 0.25 gives a width of 32. PercentTo 0.5 gives 64, so the tween
		// lasts 32 / 33, about 0.97 seconds.
		m_BarSprite.width	= (int)(m_Data.PercentFrom * FEVER_BAR_MAX);
		int 				to	= (int)(m_Data.PercentTo * FEVER_BAR_MAX);

		if (to < FEVER_BAR_MIN) {
			to = FEVER_BAR_MIN;
		}
		
		float 				time= (to - m_BarSprite.width)/(float)FEVER_BAR_SPEED;

		m_Tween			= TweenWidth.Begin(m_BarSprite, time, to);

		// Only a target of exactly 128 pixels (for example PercentTo 1.0) waits for the tween to
		// finish.
		if (to == FEVER_BAR_MAX) {
			m_Tween.eventReceiver	= gameObject;
			// OnBarMax is called by name on this GameObject, so renaming the method stops the
			// return to the map.
			m_Tween.callWhenFinished= "OnBarMax";
		}else{
			BackToMap();
		}

		// A Km of 2 displays as "+2.0km".
		m_LabelPlus.text = "+" + m_Data.Km.ToString("0.0") + "km";
	}

	protected override void Update() {
		base.Update();

		if (m_Tween != null) {
			// The km value scales width / 128 by the maximum fever, so a width of 64 shows half of
			// DEFAULT_MAX_FEVER.
			var	km	= (float)m_Tween.value / FEVER_BAR_MAX * Default.DEFAULT_MAX_FEVER;

			m_LabelDistance.text = km.ToString("0.0") + "km / " + Default.DEFAULT_MAX_FEVER  +"km";
		}
	}

	// バーが満タンになったらマップ画面に戻る
	private void OnBarMax(TweenWidth tween) {
		SceneManager.Instance.Screen(SceneName.MAP, null, null, null);
	}

	protected override IEnumerator IEBackToMap() {
		yield return new WaitForSeconds(m_AnimeTime);
		SceneManager.Instance.Screen(SceneName.MAP, null, null, null);
	}
}
