/*
 * Shows one of three full-screen animations (moving, fever, back). The animation is chosen by the
 * AnimeData passed through OnSet. When the scene runs without a scene manager, it uses a fever
 * animation instead. Set destroys any running animation, picks a prefab and BGM for the type,
 * places a new instance under m_Container, subscribes Set to its onSet delegate and calls Play
 * with the payload. OnShow replays the BGM for the stored type and hides the menu, and OnHide
 * shows the menu again.
 */
using UnityEngine;
using System.Collections;

public class AnimeController : SSController {
	[SerializeField] private GameObject			m_PrefabMoving;
	[SerializeField] private GameObject			m_PrefabFever;
	[SerializeField] private GameObject			m_PrefabBack;
	[SerializeField] private Transform			m_Container;

	private Fever								m_Fever;
	private AnimeData							m_AnimeData;

	public override void Awake(){
		BgmType			= Bgm.SAME;
		BgmName			= string.Empty;
		IsCache			= true;
	}

	public override void OnSet(object data){
		Set((AnimeData)data);
	}

	public override IEnumerator OnStartWithoutSceneManager() {
		// Standalone runs use a fever animation with a null payload, which Fever.Play does not
		// read.
		Set(new AnimeData(AnimeType.FEVER, null));
		yield return 0;
	}

	// アニメーション表示
	private void Set(AnimeData data) {
		// The previous animation is destroyed first, so at most one instance lives under the
		// container.
		if (m_Fever != null) {
			Destroy(m_Fever.gameObject);
			m_Fever = null;
		}

		m_AnimeData	= data;

		GameObject			prefab	= null;

		switch (data.AnimeType) {
			case AnimeType.MOVING:
				SoundManager.Instance.PlayBGM(BGM.MOVE, true);
				prefab = m_PrefabMoving;
				break;
			case AnimeType.FEVER:
				prefab = m_PrefabFever;
				break;
			case AnimeType.BACK:
				// The instance is null-checked here because the scene can also start without a
				// scene manager.
				if (SceneManager.Instance != null) {
					SceneManager.Instance.ClearGlobalBgm();
				}
				SoundManager.Instance.PlayBGM(BGM.BACK, true);
				prefab = m_PrefabBack;
				break;
		}

		var	go		= (GameObject)Instantiate(prefab);
		var	t		= go.transform;

		// The instance is parented first and its local transform is then reset, so it sits at the
		// container's origin with unit scale and no rotation.
		t.parent		= m_Container;
		t.localPosition	= Vector3.zero;
		t.localScale	= Vector3.one;
		t.localRotation	= Quaternion.identity;

		// Each prefab is expected to carry a Fever component or a subclass such as Moving or Back.
		m_Fever			= go.GetComponent<Fever>();
		m_Fever.onSet	+= Set;
		// The payload is a MovingData for MOVING and a fever type string for BACK.
		m_Fever.Play(data.Data);
	}

	public override void OnShow() {
		// m_AnimeData is null until the first Set. FEVER leaves the BGM as it is.
		if (m_AnimeData != null) {
			switch (m_AnimeData.AnimeType) {
				case AnimeType.MOVING:
					SoundManager.Instance.PlayBGM(BGM.MOVE, true);
					break;
				case AnimeType.BACK:
					SceneManager.Instance.ClearGlobalBgm();
					SoundManager.Instance.PlayBGM(BGM.BACK, true);
					break;
			}
		}

		// メニュー非表示
		SceneManager.Instance.HideMenu();
	}

	public override void OnHide() {
		// メニュー表示
		SceneManager.Instance.ShowMenu();
	}
}
