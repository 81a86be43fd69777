using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one helper cat's next-level requirements and current speed; at max level only the max
/// label and speed are shown.
/// </summary>
public class NekoStatusController : SSController
{
	[SerializeField]
	private GameObject m_StatusItemPrefab;

	[SerializeField]
	private UIGridCenter m_Grid;

	[SerializeField]
	private NekoStatus m_NekoStatus;

	[SerializeField]
	private UILabel m_LabelMax;

	private NekoType m_NekoType;

	private List<NekoStatusItem> m_List = new List<NekoStatusItem>();

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	public override void OnSet(object data)
	{
		// Cached popup: old rows go first. They are unparented because Destroy waits until frame
		// end, and Reposition would otherwise still lay them out.
		foreach (NekoStatusItem item in this.m_List)
		{
			item.transform.parent = null;
			UnityEngine.Object.Destroy(item.gameObject);
		}
		this.m_List.Clear();
		// data must box the cat type as an int; null throws. An unlisted type leaves the grid
		// empty.
		this.m_NekoType = (NekoType)(int)data;
		NekoType nekoType = this.m_NekoType;
		switch (nekoType)
		{
		case NekoType.KURO:
		{
			this.SetKuro();
			break;
		}
		case NekoType.MIRO:
		{
			this.SetMiro();
			break;
		}
		case NekoType.MIKE:
		{
			this.SetMike();
			break;
		}
		}
		this.m_Grid.Reposition();
	}

	private void OnOkTap()
	{
		SoundManager.Instance.PlaySE("seBtn", 1f);
		SceneManager.Instance.Close(false);
	}

	private void SetKuro()
	{
		bool flag = SelfMapLogic.IsNekoMaxLevel();
		this.m_LabelMax.gameObject.SetActive(flag);
		if (!flag)
		{
			NekoMapData nextLevelNekoData = SelfMapLogic.GetNextLevelNekoData();
			// Id and quantity lists are parallel; index i in both describes one material.
			int count = nextLevelNekoData.RequireMatId.Count;
			for (int i = 0; i < count; i++)
			{
				string item = nextLevelNekoData.RequireMatId[i];
				// Progress counts materials found by the cat; Miro counts food sold, Mike food
				// made.
				long current = DataExtention.Quantity<string>(SelfTruckLogic.Truck.ListMatFoundNeko, item);
				int num = nextLevelNekoData.RequireMatQuantity[i];
				this.CreateItem(ItemType.MAT, item, num, current);
			}
		}
		this.m_NekoStatus.Set(NekoType.KURO, SelfMapLogic.CurrentNekoSpeed(), flag);
	}

	private void SetMiro()
	{
		bool flag = SelfShopLogic.IsNekoMaxLevel();
		this.m_LabelMax.gameObject.SetActive(flag);
		if (!flag)
		{
			NekoShopData nextLevelNekoData = SelfShopLogic.GetNextLevelNekoData();
			int count = nextLevelNekoData.RequireFoodId.Count;
			for (int i = 0; i < count; i++)
			{
				string item = nextLevelNekoData.RequireFoodId[i];
				long current = DataExtention.Quantity<string>(SelfTruckLogic.Truck.ListFoodSoldNeko, item);
				int num = nextLevelNekoData.RequireFoodQuantity[i];
				this.CreateItem(ItemType.FOOD, item, num, current);
			}
		}
		this.m_NekoStatus.Set(NekoType.MIRO, SelfShopLogic.CurrentNekoSpeed(), flag);
	}

	private void SetMike()
	{
		bool flag = SelfProcLogic.IsNekoMaxLevel();
		this.m_LabelMax.gameObject.SetActive(flag);
		if (!flag)
		{
			NekoProcData nextLevelNekoData = SelfProcLogic.GetNextLevelNekoData();
			int count = nextLevelNekoData.RequireFoodId.Count;
			for (int i = 0; i < count; i++)
			{
				string item = nextLevelNekoData.RequireFoodId[i];
				long current = DataExtention.Quantity<string>(SelfTruckLogic.Truck.ListFoodMadeNeko, item);
				int num = nextLevelNekoData.RequireFoodQuantity[i];
				this.CreateItem(ItemType.FOOD, item, num, current);
			}
		}
		this.m_NekoStatus.Set(NekoType.MIKE, SelfProcLogic.CurrentNekoSpeed(), flag);
	}

	private NekoStatusItem CreateItem(ItemType type, string itemId, int require, long current)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.m_StatusItemPrefab) as GameObject;
		NekoStatusItem component = gameObject.GetComponent<NekoStatusItem>();
		component.Set(type, itemId, require, current);
		// Reset after parenting so the row keeps no leftover transform; the grid positions it.
		gameObject.transform.parent = this.m_Grid.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		this.m_List.Add(component);
		return component;
	}
}
