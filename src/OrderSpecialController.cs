/*
 * Shows the single special order with a live countdown and lets the player deliver or close. OnSet
 * rebuilds the food rows from the current special order, fills the price and time labels, and
 * subscribes to SelfOrderLogic's timer events. While subscribed, each tick rewrites the time label
 * and a timeout closes the screen; OnDisable removes both handlers. The data argument is not used:
 * the order always comes from SelfOrderLogic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OrderSpecialController : SSController
{
	[SerializeField]
	private GameObject m_OrderItemPrefab;

	[SerializeField]
	private UIGridCenter m_Grid;

	[SerializeField]
	private UILabel m_LabelGet;

	[SerializeField]
	private UILabel m_LabelTime;

	private List<OrderItem> m_List = new List<OrderItem>();

	private void AddDelegate()
	{
		// These are static events, so while subscribed they keep a reference to this controller.
		SelfOrderLogic.onSpecialTimeOut += new SelfOrderLogic.OnSpecialTimeOutDelegate(this.OnSpecialTimeOut);
		SelfOrderLogic.onSpecialTimeUpdate += new SelfOrderLogic.OnSpecialTimeUpdateDelegate(this.OnSpecialTimeUpdate);
	}

	private void RemoveDelegate()
	{
		// A new delegate instance still removes the earlier one, because delegates compare equal
		// by target and method.
		SelfOrderLogic.onSpecialTimeOut -= new SelfOrderLogic.OnSpecialTimeOutDelegate(this.OnSpecialTimeOut);
		SelfOrderLogic.onSpecialTimeUpdate -= new SelfOrderLogic.OnSpecialTimeUpdateDelegate(this.OnSpecialTimeUpdate);
	}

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
		OrderSpecialData order = OrderSpecial.GetById(SelfOrderLogic.Orders.OrderSpecial.Id);
		// Seeds the label from the current remaining time so it is correct before the first tick
		// arrives.
		this.SetLabelTime(SelfOrderLogic.Orders.OrderSpecial.RemainTime);
		int count = order.FoodId.Count;
		for (int i = 0; i < count; i++)
		{
			string foodId = order.FoodId[i];
			long current = SelfTruckLogic.FoodQuantity(foodId);
			int require = order.FoodQuantity[i];
			this.CreateItem(foodId, require, current);
		}
		this.m_Grid.Reposition();
		this.m_LabelGet.text = order.Price.ToString() + Localization.instance.Get("G GET");
		// Each OnSet adds one subscription, so OnDisable must run before the next OnSet or every
		// tick and timeout would be handled twice.
		this.AddDelegate();
	}

	public override void OnDisable()
	{
		// Stops ticks and timeouts from reaching a screen that is no longer active.
		this.RemoveDelegate();
	}

	private void OnOkTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		SceneManager.Instance.Close(false);
		// No slot is passed because there is only one special order.
		DataError dataError = SelfOrderLogic.FinishSpecial();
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

	private void OnSpecialTimeOut()
	{
		// When time runs out the screen simply closes; no popup is shown.
		SceneManager.Instance.Close(false);
	}

	private void OnSpecialTimeUpdate(int remainTime)
	{
		this.SetLabelTime(remainTime);
	}

	private void SetLabelTime(int remainTime)
	{
		// The initial value and every tick go through this one formatter, so the label format
		// stays consistent.
		SSTimeTool.SetTimeLabelHourMinuteSeconds(this.m_LabelTime, remainTime, Global.SecondChar, string.Empty);
	}
}
