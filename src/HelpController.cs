/*
 * Help pager. Set gives the PageManager one page parameter per help page, from 0 to
 * m_HelpPageCount-1, and OnPageChange keeps a one-based "page/total" label in sync.
 */
using System.Collections;
using UnityEngine;

public class HelpController : SSController
{
	[SerializeField]
	private PageManager m_PageManager;

	[SerializeField]
	private UILabel m_LabelCount;

	[SerializeField]
	private int m_HelpPageCount = 6;

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = false;
	}

	public override void OnEnable()
	{
		// The handler is subscribed here and removed in OnDisable, so the counter updates only
		// while this screen is enabled.
		this.m_PageManager.onPageChange += new PageManager.OnPageChangeDelegate(this.OnPageChange);
	}

	public override void OnDisable()
	{
		this.m_PageManager.onPageChange -= new PageManager.OnPageChangeDelegate(this.OnPageChange);
	}

	public override void OnSet(object data)
	{
		this.Set();
	}

	public override IEnumerator OnStartWithoutSceneManager()
	{
		this.Set();
		yield return 0;
		yield break;
	}

	private void Set()
	{
		object[] pageParams = new object[this.m_HelpPageCount];
		for (int i = 0; i < this.m_HelpPageCount; i++)
		{
			pageParams[i] = i;
		}
		this.m_PageManager.SetAsync(pageParams);
	}

	private void OnPageChange(int page)
	{
		// Turns the zero-based page into one-based text: page 2 of 6 shows "3/6".
		this.m_LabelCount.text = (page + 1).ToString() + "/" + this.m_HelpPageCount;
	}

	private void OnCloseTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE, 1f);
		SceneManager.Instance.Close(false);
	}
}
