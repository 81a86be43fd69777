/*
 * Top menu. Awake hooks static game events that keep the gold and gem counters, the "new" note
 * badge and the shake animations current. It mirrors screen changes onto the tab bar and turns tab
 * taps into screen changes. The gem-store and setting buttons open popups and send an analytics
 * event. Awake also seeds both counters from SelfCommonLogic.Common, so the labels are correct
 * before any update event arrives.
 */
using System;
using UnityEngine;

public class MenuController : SSController
{
	[SerializeField]
	private SSTabController m_TabMenu;

	[SerializeField]
	private UILabel m_LabelGold;

	[SerializeField]
	private UILabel m_LabelGem;

	[SerializeField]
	private GameObject m_NoteNew;

	[SerializeField]
	private Animation m_AnimShop;

	[SerializeField]
	private Animation m_AnimProc;

	[SerializeField]
	private Animation m_AnimGold;

	[SerializeField]
	private GameObject m_SmokeEffectPrefab;

	[SerializeField]
	private UIRoot uiRoot;

	[SerializeField]
	private SSRootScale ssRootScale;

	public override void Awake()
	{
		base.Awake();
		// SceneManager.Instance can be null, in which case the screen-change hook is skipped; the
		// other events are static and are subscribed regardless.
		if (SceneManager.Instance != null)
		{
			SceneManager.Instance.onScreenStartChange += new SSSceneManager.OnScreenStartChangeDelegate(this.OnScreenStartChange);
		}
		EventManager.onMenuShopShake += new EventManager.OnMenuShopShakeDelegate(this.OnShopShake);
		EventManager.onMenuProcShake += new EventManager.OnMenuProcShakeDelegate(this.OnProcShake);
		EventManager.onMenuGoldShake += new EventManager.OnMenuGoldShakeDelegate(this.OnGoldShake);
		this.m_TabMenu.onTap += new SSTabController.OnTapDelegate(this.OnMenuTab);
		SelfCommonLogic.onUpdateGold += new SelfCommonLogic.OnUpdateGoldDelegate(this.OnUpdateGold);
		SelfCommonLogic.onUpdateGem += new SelfCommonLogic.OnUpdateGemDelegate(this.OnUpdateGem);
		// All six new-item events share one handler that shows the badge; onHasNoNew hides it.
		SelfNoteLogic.onGetNewMat += new SelfNoteLogic.OnGetNewItemDelegate(this.OnShowNew);
		SelfNoteLogic.onGetNewFood += new SelfNoteLogic.OnGetNewItemDelegate(this.OnShowNew);
		SelfNoteLogic.onGetNewProc += new SelfNoteLogic.OnGetNewItemDelegate(this.OnShowNew);
		SelfNoteLogic.onGetNewCar += new SelfNoteLogic.OnGetNewItemDelegate(this.OnShowNew);
		SelfNoteLogic.onGetNewLog += new SelfNoteLogic.OnGetNewItemDelegate(this.OnShowNew);
		SelfNoteLogic.onGetNewAchi += new SelfNoteLogic.OnGetNewItemDelegate(this.OnShowNew);
		SelfNoteLogic.onHasNoNew += new SelfNoteLogic.OnHasNoNewDelegate(this.OnHideNew);
		this.OnUpdateGold(SelfCommonLogic.Common.Gold);
		this.OnUpdateGem(SelfCommonLogic.Common.Gem);
	}

	public override void OnDisable()
	{
		base.OnDisable();
		// Turns off the UIRoot and SSRootScale components assigned in the inspector along with
		// this controller.
		uiRoot.enabled = false;
		ssRootScale.enabled = false;
	}

	public override void OnSet(object data)
	{
		// Recomputes the badge from SelfNoteLogic on each OnSet instead of relying only on the
		// events.
		this.m_NoteNew.SetActive(!SelfNoteLogic.IsNoNew());
	}

	private void OnScreenStartChange(string sceneName)
	{
		// Highlights the tab named after the screen being opened, whatever opened it.
		this.m_TabMenu.Select(sceneName);
	}

	private void OnMenuTab(SSTab tab)
	{
		// Tab taps are ignored while the ANIME scene is active or queued, so no sound plays and no
		// screen change happens.
		if (!SceneManager.Instance.IsSceneActiveOrInQueue(SceneName.ANIME))
		{
			SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
			SSSceneManager.Instance.Screen(tab.TabName, null, null, null);
		}
	}

	private void OnGemBuyTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		SceneManager.Instance.PopUp(SceneName.GEM_STORE, null, null, null);
		GoogleAnalytics.SendEvent(Localization.instance.Get("action"), Localization.instance.Get("ga_gem_store_button_tap"), string.Empty, 0L);
	}

	private void OnSettingTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		SceneManager.Instance.PopUp(SceneName.SETTING, null, null, null);
		GoogleAnalytics.SendEvent(Localization.instance.Get("action"), Localization.instance.Get("ga_setting"), string.Empty, 0L);
	}

	private void OnUpdateGold(long gold)
	{
		// "N0" adds group separators and no decimals, so 1234567 becomes "1,234,567" in an English
		// culture.
		this.m_LabelGold.text = gold.ToString("N0");
	}

	private void OnUpdateGem(long gem)
	{
		this.m_LabelGem.text = gem.ToString("N0");
	}

	private void ShowNew(bool isShow)
	{
		this.m_NoteNew.SetActive(isShow);
	}

	private void OnShowNew()
	{
		this.ShowNew(true);
	}

	private void OnHideNew()
	{
		this.ShowNew(false);
	}

	private void OnShopShake()
	{
		// Stopping before Play restarts the shake from its first frame even while it is already
		// running.
		this.m_AnimShop.Stop();
		this.m_AnimShop.Play();
		this.SmokeEffect(this.m_AnimShop.transform);
	}

	private void OnProcShake()
	{
		this.m_AnimProc.Stop();
		this.m_AnimProc.Play();
		this.SmokeEffect(this.m_AnimProc.transform);
	}

	private void OnGoldShake()
	{
		this.m_AnimGold.Stop();
		this.m_AnimGold.Play();
	}

	private void SmokeEffect(Transform parent)
	{
		// Spawns smoke under the animated object with a random horizontal offset between -30 and
		// 30.
		GameManager.Instance.PlayEffect(this.m_SmokeEffectPrefab, parent, 0.5f, new Vector3(UnityEngine.Random.Range(-30f, 30f), 0f, 0f), 0f);
	}
}
