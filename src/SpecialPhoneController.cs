/*
 * Popup for a new special order. OnSet checks whether the shop scene is active. If not, it shows a
 * go-to-shop prompt with No and OK buttons side by side. If the shop is active, it hides OK and
 * centres a close button. A phone ring plays every 2 seconds until the component is disabled. OK
 * opens the shop or closes the popup, and cancel closes it.
 */
using UnityEngine;
using System.Collections;

public class SpecialPhoneController : SSController {
	[SerializeField] private UILabel					m_Label;
	[SerializeField] private GameObject					m_ButtonOk;
	[SerializeField] private GameObject					m_ButtonCancel;
    [SerializeField] private UISprite m_ButtonCancelSprite;

	public override void Awake() {
		BgmType = Bgm.SAME;
		BgmName = string.Empty;
		IsCache = false;
	}

	public override IEnumerator OnStartWithoutSceneManager() {
		OnSet(null);
		yield return 0;
	}

	public override void OnSet(object data) {
        // Without a scene manager this stays true, so standalone runs get the close-only layout.
        bool isActiveShop = true;
        if (SceneManager.Instance != null) {
            isActiveShop = SceneManager.Instance.IsSceneActive(SceneName.SHOP);
        }

        m_ButtonOk.SetActive(!isActiveShop);

        if (!isActiveShop) {
            m_Label.text = Global.L("new_special_order_want_go_shop");
            // The cancel and OK buttons sit at x -100 and 100 on the same row.
            m_ButtonCancel.transform.localPosition = new Vector3(-100.0f, -250.0f, 0);
            m_ButtonOk.transform.localPosition = new Vector3(100.0f, -250.0f, 0);
            m_ButtonCancelSprite.spriteName = "btn-no";
            m_ButtonCancelSprite.MakePixelPerfect();
        } else {
            m_Label.text = Global.L("new_special_order");
            m_ButtonCancel.transform.localPosition = new Vector3(0.0f, -250.0f, 0);
            m_ButtonCancelSprite.spriteName = "btn-close";
            m_ButtonCancelSprite.MakePixelPerfect();
        }

		// The ring loop runs until OnDisable stops all coroutines.
		StartCoroutine(IERengReng());
	}

	public override void OnDisable() {
		StopAllCoroutines();
	}

	private IEnumerator IERengReng() {
		SoundManager.Instance.PlaySE(SE.PHONE, 1f);
		yield return new WaitForSeconds(2.0f);
		// Each pass starts a fresh coroutine and then ends, so the ring repeats every 2 seconds.
		StartCoroutine(IERengReng());
	}

	private void OnOkTap() {
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);

        // The shop state is read again at tap time rather than taken from OnSet.
        bool isActiveShop = SceneManager.Instance.IsSceneActive(SceneName.SHOP);
        if (!isActiveShop) {
            SceneManager.Instance.Screen(SceneName.SHOP, null, null, null);
        } else {
            SceneManager.Instance.Close(false);
        }
	}

	private void OnCancelTap() {
		SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE, 1f);
		SceneManager.Instance.Close(false);
	}
}
