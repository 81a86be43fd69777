/*
 * Shows the food that one shop order needs against what the truck holds, and lets the player
 * deliver it, close the screen or give the order up. OnSet keeps the ShopOrder it receives, and
 * rebuilds the rows and price label from the order in that slot. The tap handlers later read the
 * same slot from m_Data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OrderController : SSController
{
	[SerializeField]
	private GameObject m_OrderItemPrefab;

	[SerializeField]
	private UIGridCenter m_Grid;

	[SerializeField]
	private UILabel m_LabelGet;

	/// <summary>
	/// Kept from OnSet so every tap handler acts on the slot that was shown.
	/// </summary>
	private ShopOrder m_Data;

	private List<OrderItem> m_List = new List<OrderItem>();

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	public override void OnSet(object data)
	{
		foreach (OrderItem item in this.m_List)
		{
			item.transform.parent = null;
			UnityEngine.Object.Destroy(item.gameObject);
		}
		this.m_List.Clear();
		this.m_Data = (ShopOrder)data;
		// The ShopOrder's SlotId indexes the player's order list, and that entry's Id selects the
		// order definition; a slot outside the list throws.
		OrderData order = Order.GetById(SelfOrderLogic.Orders.ListOrder[this.m_Data.SlotId].Id);
		int count = order.FoodId.Count;
		for (int i = 0; i < count; i++)
		{
			string foodId = order.FoodId[i];
			// Compares against the truck's total stock of this food.
			long current = SelfTruckLogic.FoodQuantity(foodId);
			int require = order.FoodQuantity[i];
			this.CreateItem(foodId, require, current);
		}
		this.m_Grid.Reposition();
		// For example, a price of 120 shows as 120 followed by the localized "G GET" text.
		this.m_LabelGet.text = order.Price.ToString() + Global.L("G GET");
	}

	private void OnOkTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		SceneManager.Instance.Close(false);
		// The screen is already closed, so the outcome is reported by popup; any result other than
		// NO_ERROR is shown with the no-food popup and the localized error text.
		DataError dataError = SelfOrderLogic.FinishOrder(this.m_Data.SlotId);
		if (dataError == DataError.NO_ERROR)
		{
			PopUp.NotifyOrderSold(Global.L("ORDER_SOLD"));
		}
		else
		{
			PopUp.NotifyOrderNoFood(Global.L(dataError));
		}
	}

	private void OnCancelTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE, 1f);
		SceneManager.Instance.Close(false);
	}

	private void OnGiveUpTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE, 1f);
		SceneManager.Instance.Close(true);
		// The order is deleted only if the player confirms; the callback reads m_Data.SlotId when
		// it runs, not when the button was tapped.
		PopUp.ConfirmGiveUpOrder(Global.L("ARE_YOU_SURE_GIVE_UP_ORDER"), delegate
		{
			DataError dataError = SelfOrderLogic.DeleteOrder(this.m_Data.SlotId);
			if (dataError != DataError.NO_ERROR)
			{
				// Only a failed delete produces feedback; a successful one shows nothing.
				PopUp.Notify(Global.L(dataError), "img-error");
			}
		});
	}

	private OrderItem CreateItem(string foodId, int require, long current)
	{
		GameObject itemObject = UnityEngine.Object.Instantiate(this.m_OrderItemPrefab) as GameObject;
		OrderItem item = itemObject.GetComponent<OrderItem>();
		item.Set(foodId, require, current);
		itemObject.transform.parent = this.m_Grid.transform;
		itemObject.transform.localScale = Vector3.one;
		itemObject.transform.localPosition = Vector3.zero;
		this.m_List.Add(item);
		return item;
	}
}
