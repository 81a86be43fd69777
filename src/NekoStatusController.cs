/*
 * Shows what one of three neko types needs to reach its next level. OnSet takes the type as a
 * boxed int, destroys the rows from the previous call and sends control to SetKuro, SetMiro or
 * SetMike. Each of these reads its own logic class, adds one row per requirement through
 * CreateItem and then updates m_NekoStatus with speed and max-level state. m_List is the state
 * they share, so the next OnSet can remove every row, and the grid is laid out only once all rows
 * exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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

	/// <summary>
	/// Holds every row CreateItem has added since the last OnSet, which is how OnSet finds the old
	/// rows to destroy.
	/// </summary>
	private List<NekoStatusItem> m_List = new List<NekoStatusItem>();

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	public override void OnSet(object data)
	{
		foreach (NekoStatusItem item in this.m_List)
		{
			// Destroy is deferred to the end of the frame, so the row is unparented first;
			// otherwise m_Grid.Reposition later in this same call would still lay it out.
			item.transform.parent = null;
			UnityEngine.Object.Destroy(item.gameObject);
		}
		this.m_List.Clear();
		// data must box an int; null or any other boxed type throws here, after the old rows are
		// already gone.
		this.m_NekoType = (NekoType)(int)data;
		// A value outside these three cases adds no rows and leaves m_LabelMax and m_NekoStatus as
		// they were.
		switch (this.m_NekoType)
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
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		SceneManager.Instance.Close(false);
	}

	private void SetKuro()
	{
		bool isMaxLevel = SelfMapLogic.IsNekoMaxLevel();
		// At max level the label is shown and no requirement rows are built, so the grid stays
		// empty.
		this.m_LabelMax.gameObject.SetActive(isMaxLevel);
		if (!isMaxLevel)
		{
			NekoMapData nextLevelNekoData = SelfMapLogic.GetNextLevelNekoData();
			// RequireMatId and RequireMatQuantity are read as parallel lists by the same index;
			// the count comes from the id list, so the quantity list must be at least as long.
			int count = nextLevelNekoData.RequireMatId.Count;
			for (int i = 0; i < count; i++)
			{
				string matId = nextLevelNekoData.RequireMatId[i];
				// Progress for this type is the count of this material in the truck's
				// found-materials list.
				long current = DataExtention.Quantity<string>(SelfTruckLogic.Truck.ListMatFoundNeko, matId);
				int require = nextLevelNekoData.RequireMatQuantity[i];
				this.CreateItem(ItemType.MAT, matId, require, current);
			}
		}
		// Runs whether or not the neko is at max level, so the status panel is refreshed in both
		// cases.
		this.m_NekoStatus.Set(NekoType.KURO, SelfMapLogic.CurrentNekoSpeed(), isMaxLevel);
	}

	private void SetMiro()
	{
		bool isMaxLevel = SelfShopLogic.IsNekoMaxLevel();
		this.m_LabelMax.gameObject.SetActive(isMaxLevel);
		if (!isMaxLevel)
		{
			NekoShopData nextLevelNekoData = SelfShopLogic.GetNextLevelNekoData();
			int count = nextLevelNekoData.RequireFoodId.Count;
			for (int i = 0; i < count; i++)
			{
				string foodId = nextLevelNekoData.RequireFoodId[i];
				// For this type, progress counts food sold rather than food held.
				long current = DataExtention.Quantity<string>(SelfTruckLogic.Truck.ListFoodSoldNeko, foodId);
				int require = nextLevelNekoData.RequireFoodQuantity[i];
				this.CreateItem(ItemType.FOOD, foodId, require, current);
			}
		}
		this.m_NekoStatus.Set(NekoType.MIRO, SelfShopLogic.CurrentNekoSpeed(), isMaxLevel);
	}

	private void SetMike()
	{
		bool isMaxLevel = SelfProcLogic.IsNekoMaxLevel();
		this.m_LabelMax.gameObject.SetActive(isMaxLevel);
		if (!isMaxLevel)
		{
			NekoProcData nextLevelNekoData = SelfProcLogic.GetNextLevelNekoData();
			int count = nextLevelNekoData.RequireFoodId.Count;
			for (int i = 0; i < count; i++)
			{
				string foodId = nextLevelNekoData.RequireFoodId[i];
				// For this type, progress counts food made.
				long current = DataExtention.Quantity<string>(SelfTruckLogic.Truck.ListFoodMadeNeko, foodId);
				int require = nextLevelNekoData.RequireFoodQuantity[i];
				this.CreateItem(ItemType.FOOD, foodId, require, current);
			}
		}
		this.m_NekoStatus.Set(NekoType.MIKE, SelfProcLogic.CurrentNekoSpeed(), isMaxLevel);
	}

	private NekoStatusItem CreateItem(ItemType type, string itemId, int require, long current)
	{
		GameObject go = UnityEngine.Object.Instantiate(this.m_StatusItemPrefab) as GameObject;
		NekoStatusItem item = go.GetComponent<NekoStatusItem>();
		item.Set(type, itemId, require, current);
		// Assigning parent keeps world transform values, so scale and position are reset to local
		// defaults before the grid arranges the row.
		go.transform.parent = this.m_Grid.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		this.m_List.Add(item);
		return item;
	}
}
