using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup for the single timed special order; unlike regular orders it takes no slot and ignores
/// data.
/// </summary>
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

	/// <summary>
	/// Subscribed on each OnSet and removed in OnDisable, so a hidden cached popup gets no timer
	/// events. Removal with a new delegate instance works because delegates compare by target and
	/// method.
	/// </summary>
	private void AddDelegate()
	{
		SelfOrderLogic.onSpecialTimeOut += new SelfOrderLogic.OnSpecialTimeOutDelegate(this.OnSpecialTimeOut);
		SelfOrderLogic.onSpecialTimeUpdate += new SelfOrderLogic.OnSpecialTimeUpdateDelegate(this.OnSpecialTimeUpdate);
	}

	private void RemoveDelegate()
	{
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
		OrderSpecialData byId = OrderSpecial.GetById(SelfOrderLogic.Orders.OrderSpecial.Id);
		SelfOrderSpecial orderSpecial = SelfOrderLogic.Orders.OrderSpecial;
		int remainTime = orderSpecial.RemainTime;
		// Filled now so the label shows the remaining time before the first timer update.
		this.SetLabelTime(remainTime);
		int count = byId.FoodId.Count;
		for (int i = 0; i < count; i++)
		{
			string text = byId.FoodId[i];
			long current = SelfTruckLogic.FoodQuantity(text);
			int require = byId.FoodQuantity[i];
			this.CreateItem(text, require, current);
		}
		this.m_Grid.Reposition();
		this.m_LabelGet.text = byId.Price.ToString() + Localization.instance.Get("G GET");
		this.AddDelegate();
	}

	public override void OnDisable()
	{
		this.RemoveDelegate();
	}

	private void OnOkTap()
	{
		SoundManager.Instance.PlaySE("seBtn", 1f);
		SceneManager.Instance.Close(false);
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
		SoundManager.Instance.PlaySE("se-btn-close", 1f);
		SceneManager.Instance.Close(false);
	}

	private OrderItem CreateItem(string foodId, int require, long current)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.m_OrderItemPrefab) as GameObject;
		OrderItem component = gameObject.GetComponent<OrderItem>();
		component.Set(foodId, require, current);
		gameObject.transform.parent = this.m_Grid.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		this.m_List.Add(component);
		return component;
	}

	private void OnSpecialTimeOut()
	{
		// On expiry the popup closes, so an expired special can't be submitted from it.
		SceneManager.Instance.Close(false);
	}

	private void OnSpecialTimeUpdate(int remainTime)
	{
		this.SetLabelTime(remainTime);
	}

	private void SetLabelTime(int remainTime)
	{
		SSTimeTool.SetTimeLabelHourMinuteSeconds(this.m_LabelTime, remainTime, Global.SecondChar, string.Empty);
	}
}
