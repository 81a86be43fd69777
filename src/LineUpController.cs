/*
 * Picker that chooses which truck food goes on a shop slot. OnSet rebuilds one LineUpFood under
 * the grid for each truck stock entry that is not empty. Each tap runs SelfShopLogic.BringToSell
 * for the stored slot id. A success is reported through onSelectFood before the popup closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineUpController : SSController
{
	public delegate void OnSelectFoodDelegate(SelfFood item);

	public LineUpController.OnSelectFoodDelegate onSelectFood;

	[SerializeField]
	private GameObject m_FoodPrefab;

	[SerializeField]
	private UIGrid m_Grid;

	private SelfTruck m_Data;

	private string m_SlotId;

	private List<LineUpFood> m_Foods = new List<LineUpFood>();

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	public override void OnSet(object data)
	{
		this.m_SlotId = (string)data;
		this.m_Data = SelfTruckLogic.Truck;
		foreach (LineUpFood food in this.m_Foods)
		{
			// Unparenting first keeps the old entries out of the grid. Destroy takes effect only
			// at the end of the frame, and Reposition runs before then.
			food.transform.parent = null;
			UnityEngine.Object.Destroy(food.gameObject);
		}
		this.m_Foods.Clear();
		foreach (KeyValuePair<string, long> stock in this.m_Data.ListFood)
		{
			this.CreateFood(stock.Key, stock.Value);
		}
		this.m_Grid.Reposition();
	}

	public override IEnumerator OnStartWithoutSceneManager()
	{
		this.OnSet("1");
		yield return null;
		yield break;
	}

	private void OnCloseTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE, 1f);
		SceneManager.Instance.Close(false);
	}

	private void OnFoodTap(string id)
	{
		DataError error = SelfShopLogic.BringToSell(id, this.m_SlotId);
		if (error == DataError.NO_ERROR)
		{
			if (this.onSelectFood != null)
			{
				// Passes the shop's item at this slot, read after BringToSell returned NO_ERROR.
				this.onSelectFood(SelfShopLogic.Shop.ListFood[this.m_SlotId]);
			}
		}
		// Closes whether or not BringToSell succeeded; on an error no callback fires.
		SceneManager.Instance.Close(true);
	}

	private void CreateFood(string id, long quantity)
	{
		// Stock entries with zero quantity get no row.
		if (quantity == 0L)
		{
			return;
		}
		GameObject foodObject = UnityEngine.Object.Instantiate(this.m_FoodPrefab) as GameObject;
		foodObject.name = "LineUpFood" + id;
		LineUpFood food = foodObject.GetComponent<LineUpFood>();
		food.Set(id, quantity);
		food.onSelectFood += new LineUpFood.OnSelectFoodDelegate(this.OnFoodTap);
		foodObject.transform.parent = this.m_Grid.transform;
		foodObject.transform.localScale = Vector3.one;
		foodObject.transform.localPosition = Vector3.zero;
		this.m_Foods.Add(food);
	}
}
