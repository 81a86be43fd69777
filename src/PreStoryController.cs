/*
 * Lists one story entry per car level reached and plays the chosen story in a popup. OnSet
 * destroys the old entries and builds new ones for levels 1 to CarLevel. Each entry reports its
 * tap through OnMiruTap, which opens the story scene. The scene's finish event calls back into
 * OnFinishStory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PreStoryController : SSController
{
	[SerializeField]
	private GameObject m_PreStoryItemPrefab;

	[SerializeField]
	private UIGrid m_GridContainer;

	private List<PreStoryItem> m_List = new List<PreStoryItem>();

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	public override void OnSet(object data)
	{
		foreach (PreStoryItem item in this.m_List)
		{
			item.transform.parent = null;
			UnityEngine.Object.Destroy(item.gameObject);
		}
		this.m_List.Clear();
		int carLevel = SelfShopLogic.Shop.CarLevel;
		// With CarLevel 3 the entries are "1", "2" and "3"; a level of 0 or less gives an empty
		// list.
		for (int i = 1; i <= carLevel; i++)
		{
			this.CreateItem(i.ToString());
		}
		this.m_GridContainer.Reposition();
	}

	private void OnCloseTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE, 1f);
		SceneManager.Instance.Close(true);
	}

	private void CreateItem(string storyId)
	{
		int level = int.Parse(storyId);
		GameObject itemObject = UnityEngine.Object.Instantiate(this.m_PreStoryItemPrefab) as GameObject;
		// Adds the level as two digits, so level 3 appends "03" to the instance name.
		itemObject.name += level.ToString("D2");
		Transform itemTransform = itemObject.transform;
		itemTransform.parent = this.m_GridContainer.transform;
		itemTransform.localScale = Vector3.one;
		itemTransform.localRotation = Quaternion.identity;
		itemTransform.localPosition = Vector3.zero;
		PreStoryItem item = itemObject.GetComponent<PreStoryItem>();
		item.Set(storyId);
		// This subscription is never removed; it goes away when OnSet destroys the entry.
		item.onMiruTap += new PreStoryItem.OnMiruTapDelegate(this.OnMiruTap);
		this.m_List.Add(item);
	}

	private void OnMiruTap(string storyId)
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		int level = int.Parse(storyId);
		// The story range is bounded by MaxStoryIndexPrev(level) and MaxStoryIndex(level). The
		// first callback subscribes to the finish event when the popup opens, and the second
		// removes it when the popup closes.
		SceneManager.Instance.PopUp(SceneName.STORY, new StoryData(SelfShopLogic.MaxStoryIndexPrev(level), SelfShopLogic.MaxStoryIndex(level)), delegate(SSController ctrl)
		{
			((StoryController)ctrl).onFinishStory += new StoryController.OnFinishStoryDelegate(this.OnFinishStory);
		}, delegate(SSController ctrl)
		{
			((StoryController)ctrl).onFinishStory -= new StoryController.OnFinishStoryDelegate(this.OnFinishStory);
		});
	}

	private void OnFinishStory()
	{
		// Runs when the story reports it has finished, and asks the scene manager to close with
		// true.
		SceneManager.Instance.Close(true);
	}
}
