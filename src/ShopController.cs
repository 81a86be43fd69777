using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop screen: one slot per car level (a tap opens LineUp to put a food of the truck on sale
/// there), the customers waiting at the slots (a tap sells them one), the gold they paid waiting
/// to be taken, the customers' orders (a tap opens the Order popup) and the special order (a tap
/// opens the OrderSpecial popup).
/// </summary>
public class ShopController : SSController {

	/// <summary>
	/// A customer announced at a slot: it buys the food it came for, at the price it was told.
	/// </summary>
	private class WaitingCustomer {
		public string SlotId;
		public string FoodId;
		public int Gold;
		public GameObject Object;
	}

	[SerializeField]
	private GameObject m_SlotPrefab;

	[SerializeField]
	private ListController m_SlotList;

	[SerializeField]
	private GameObject m_CustomerPrefab;

	[SerializeField]
	private ListController m_CustomerList;

	[SerializeField]
	private GameObject m_OrderPrefab;

	[SerializeField]
	private ListController m_OrderList;

	[SerializeField]
	private UILabel m_LabelGold;

	[SerializeField]
	private UILabel m_LabelSpecial;

	private List<UILabel> m_Slots = new List<UILabel>();
	// The slot id of each object in m_Slots, by its number in the list.
	private List<string> m_SlotIds = new List<string>();
	private List<WaitingCustomer> m_Customers = new List<WaitingCustomer>();
	private List<GameObject> m_Orders = new List<GameObject>();
	private List<string> m_OrderIds = new List<string>();

	public override void Awake() {
		BgmType = Bgm.PLAY;
		BgmName = BGM.SHOP;
		IsCache = true;
		m_SlotList.onItemTap += OnSlotItemTap;
		m_CustomerList.onItemTap += OnCustomerItemTap;
		m_OrderList.onItemTap += OnOrderItemTap;
		// Customers come while the player is on other screens too; the logic counts each one as
		// told, so they are kept here while this cached screen is hidden.
		SelfShopLogic.onWaitCustomer += OnWaitCustomer;
	}

	private void OnDestroy() {
		SelfShopLogic.onWaitCustomer -= OnWaitCustomer;
	}

	public override void OnEnableFS() {
		SelfShopLogic.onSoldFoodNotify += OnSoldFoodNotify;
		SelfOrderLogic.onCreateOrder += OnCreateOrder;
		SelfOrderLogic.onFinishOrder += OnFinishOrder;
		SelfOrderLogic.onDeleteOrder += OnDeleteOrder;
		SelfOrderLogic.onSpecialAppear += OnSpecialAppear;
		SelfOrderLogic.onSpecialFinish += OnSpecialFinish;
		SelfOrderLogic.onSpecialTimeOut += OnSpecialTimeOut;
		SelfOrderLogic.onSpecialTimeUpdate += OnSpecialTimeUpdate;
		SelfTruckLogic.onNekoShopLevelUp += OnNekoShopLevelUp;
	}

	public override void OnDisable() {
		SelfShopLogic.onSoldFoodNotify -= OnSoldFoodNotify;
		SelfOrderLogic.onCreateOrder -= OnCreateOrder;
		SelfOrderLogic.onFinishOrder -= OnFinishOrder;
		SelfOrderLogic.onDeleteOrder -= OnDeleteOrder;
		SelfOrderLogic.onSpecialAppear -= OnSpecialAppear;
		SelfOrderLogic.onSpecialFinish -= OnSpecialFinish;
		SelfOrderLogic.onSpecialTimeOut -= OnSpecialTimeOut;
		SelfOrderLogic.onSpecialTimeUpdate -= OnSpecialTimeUpdate;
		SelfTruckLogic.onNekoShopLevelUp -= OnNekoShopLevelUp;
	}

	public override IEnumerator OnStartWithoutSceneManager() {
		Set();
		yield return 0;
	}

	public override void OnSet(object data) {
		Set();
		GoogleAnalytics.SendView(Localization.instance.Get("ga_shop"));
	}

	/// <summary>
	/// A popup closed over this screen (LineUp, Order, OrderSpecial): what it changed shows here.
	/// Customers are kept as they are, also those of a slot whose food was replaced.
	/// </summary>
	public override void OnFocusBack() {
		SetSlotLabels();
		SetGold();
		SetOrders();
		SetSpecial();
	}

	private void Set() {
		SetSlots();
		// Food sold while the game was away has no customer left to wait for it.
		LeaveCustomers();
		SetGold();
		SetOrders();
		SetSpecial();
	}

	#region Slots

	/// <summary>
	/// The car is upgraded in the store while this cached screen is hidden, so the slots are made
	/// again on each showing: "ShopSlot" + slot id, the tutorial waiting for "ShopSlot1".
	/// </summary>
	private void SetSlots() {
		foreach (var label in m_Slots) {
			// Destroy waits for the frame's end, so the old ones are detached first.
			label.transform.parent = null;
			Destroy(label.gameObject);
		}
		m_Slots.Clear();
		m_SlotIds.Clear();

		foreach (var pair in SelfShopLogic.Shop.ListFood) {
			var obj = Instantiate(m_SlotPrefab) as GameObject;
			obj.name = "ShopSlot" + pair.Key;
			obj.transform.parent = m_SlotList.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<ListItemController>().Set(m_SlotList, m_Slots.Count);
			m_Slots.Add(obj.GetComponent<UILabel>());
			m_SlotIds.Add(pair.Key);
		}
		SetSlotLabels();
	}

	/// <summary>
	/// A slot on sale shows its food and the portions left, e.g. "Flat Bread 3"; an empty one
	/// shows nothing.
	/// </summary>
	private void SetSlotLabels() {
		for (int i = 0; i < m_Slots.Count; i++) {
			SelfFood food = SelfShopLogic.Shop.ListFood[m_SlotIds[i]];
			if (food == null) {
				m_Slots[i].text = string.Empty;
			} else {
				m_Slots[i].text = Food.GetById(food.Id).Name + " " + food.Quantity;
			}
		}
	}

	private void OnSlotItemTap(int index, GameObject item) {
		OnSlotTap(m_SlotIds[index]);
	}

	/// <summary>
	/// LineUp lists the truck's foods; the one chosen goes on sale in this slot.
	/// </summary>
	private void OnSlotTap(string slotId) {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		SceneManager.Instance.PopUp(SceneName.LINE_UP, slotId, (ctrl) => {
			var controller = (LineUpController)ctrl;
			// Attached while the popup is open only, so a food chosen for another slot later is
			// not reported here twice.
			controller.onSelectFood += OnSelectFood;
		}, (ctrl) => {
			var controller = (LineUpController)ctrl;
			controller.onSelectFood -= OnSelectFood;
		});
	}

	private void OnSelectFood(SelfFood food) {
		SetSlotLabels();
	}

	#endregion

	#region Customers

	private void OnWaitCustomer(string slotId, string foodId, int gold) {
		var obj = Instantiate(m_CustomerPrefab) as GameObject;
		obj.name = "Customer" + slotId;
		obj.transform.parent = m_CustomerList.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<UILabel>().text = Food.GetById(foodId).Name + " " + gold;

		var customer = new WaitingCustomer();
		customer.SlotId = slotId;
		customer.FoodId = foodId;
		customer.Gold = gold;
		customer.Object = obj;
		m_Customers.Add(customer);
		SetCustomerIndexes();
	}

	private void SetCustomerIndexes() {
		for (int i = 0; i < m_Customers.Count; i++) {
			m_Customers[i].Object.GetComponent<ListItemController>().Set(m_CustomerList, i);
		}
	}

	private void RemoveCustomer(WaitingCustomer customer) {
		m_Customers.Remove(customer);
		customer.Object.transform.parent = null;
		Destroy(customer.Object);
		SetCustomerIndexes();
	}

	/// <summary>
	/// A slot keeps no more customers than it has food ready: food sold while the game was away
	/// (the logic then starts counting its customers again) has no customer left.
	/// </summary>
	private void LeaveCustomers() {
		foreach (var pair in SelfShopLogic.Shop.ListFood) {
			int ready = pair.Value == null ? 0 : pair.Value.CountWaitFood();
			var waiting = m_Customers.FindAll((c) => c.SlotId == pair.Key);
			for (int i = ready; i < waiting.Count; i++) {
				RemoveCustomer(waiting[i]);
			}
		}
	}

	private void OnCustomerItemTap(int index, GameObject item) {
		SellTo(m_Customers[index]);
	}

	/// <summary>
	/// The customer pays the price it was told, which waits as gold; a customer whose food is no
	/// longer there (the slot's food was replaced or is gone) leaves with a notice.
	/// </summary>
	private void SellTo(WaitingCustomer customer) {
		RemoveCustomer(customer);
		DataError error = SelfShopLogic.SellNow(customer.SlotId, customer.FoodId, customer.Gold);
		if (error != DataError.NO_ERROR) {
			PopUp.Notify(Global.L(error), "img-error");
			return;
		}
		SoundManager.Instance.PlaySE(SE.BUTTON);
		SetSlotLabels();
		SetGold();
	}

	/// <summary>
	/// Time away was caught up: what sold meanwhile waits as gold, and the notice tells how much.
	/// </summary>
	private void OnSoldFoodNotify(int quantity, int gold) {
		LeaveCustomers();
		SetSlotLabels();
		SetGold();
		PopUp.NotifySold(gold);
	}

	#endregion

	#region Gold

	/// <summary>
	/// The gold the customers and orders paid, shown while there is some.
	/// </summary>
	private void SetGold() {
		int gold = SelfShopLogic.Shop.WaitingGold;
		m_LabelGold.gameObject.SetActive(gold > 0);
		m_LabelGold.text = gold.ToString("N0");
	}

	/// <summary>
	/// The waiting gold goes into the wallet (by the common waiting gold), and the menu's gold
	/// follows.
	/// </summary>
	private void OnGoldTap() {
		DataError error = SelfShopLogic.TakeGold(SelfShopLogic.Shop.WaitingGold);
		if (error != DataError.NO_ERROR) {
			return;
		}
		SoundManager.Instance.PlaySE(SE.BUTTON);
		SelfCommonLogic.TakeOneFromWaitingGold();
		EventManager.ShakeMenuGold();
		SetGold();
	}

	#endregion

	#region Orders

	/// <summary>
	/// The open orders, "Order" + slot id, each showing its foods and price, e.g.
	/// "Flat Bread 2: 40". A finished or given-up order waits for its slot to be freed, unshown;
	/// doneSlotId is one whose end is being told before the logic stamps its finish time.
	/// </summary>
	private void SetOrders(string doneSlotId = null) {
		foreach (var obj in m_Orders) {
			obj.transform.parent = null;
			Destroy(obj);
		}
		m_Orders.Clear();
		m_OrderIds.Clear();

		foreach (var pair in SelfOrderLogic.Orders.ListOrder) {
			if (pair.Value == null || pair.Value.FinishTime != Global.MaxDateTime || pair.Key == doneSlotId) {
				continue;
			}
			OrderData data = Order.GetById(pair.Value.Id);
			var foods = new List<string>();
			for (int i = 0; i < data.FoodId.Count; i++) {
				foods.Add(Food.GetById(data.FoodId[i]).Name + " " + data.FoodQuantity[i]);
			}

			var obj = Instantiate(m_OrderPrefab) as GameObject;
			obj.name = "Order" + pair.Key;
			obj.transform.parent = m_OrderList.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<ListItemController>().Set(m_OrderList, m_Orders.Count);
			obj.GetComponent<UILabel>().text = string.Join(", ", foods.ToArray()) + ": " + data.Price;
			m_Orders.Add(obj);
			m_OrderIds.Add(pair.Key);
		}
	}

	private void OnOrderItemTap(int index, GameObject item) {
		OnOrderTap(m_OrderIds[index]);
	}

	/// <summary>
	/// The Order popup lists the order's foods against the truck.
	/// </summary>
	private void OnOrderTap(string slotId) {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		SelfOrderLogic.SelectOrder(slotId);
		SceneManager.Instance.PopUp(SceneName.ORDER, new ShopOrder(slotId));
	}

	private void OnCreateOrder(string slotId) {
		SetOrders();
	}

	private void OnFinishOrder(string slotId, int gold) {
		SetOrders(slotId);
		SetGold();
	}

	private void OnDeleteOrder(string slotId) {
		SetOrders(slotId);
	}

	#endregion

	#region Special order

	/// <summary>
	/// The special order shows its remaining time while it waits; one with no time left is being
	/// timed out.
	/// </summary>
	private void SetSpecial() {
		SelfOrderSpecial special = SelfOrderLogic.Orders.OrderSpecial;
		bool isWaiting = special != null && special.RemainTime > 0;
		m_LabelSpecial.gameObject.SetActive(isWaiting);
		if (isWaiting) {
			OnSpecialTimeUpdate(special.RemainTime);
		}
	}

	private void OnSpecialTap() {
		if (SelfOrderLogic.Orders.OrderSpecial == null) {
			return;
		}
		SoundManager.Instance.PlaySE(SE.BUTTON);
		SelfOrderLogic.SelectSpecial();
		SceneManager.Instance.PopUp(SceneName.ORDER_SPECIAL);
	}

	private void OnSpecialAppear() {
		SetSpecial();
	}

	private void OnSpecialTimeUpdate(int remainTime) {
		SSTimeTool.SetTimeLabelMinuteSecond(m_LabelSpecial, remainTime, Global.SecondChar, Global.AfterText);
	}

	// Raised before the logic lets go of the special order, so it is hidden here.
	private void OnSpecialTimeOut() {
		m_LabelSpecial.gameObject.SetActive(false);
	}

	private void OnSpecialFinish(int gold) {
		m_LabelSpecial.gameObject.SetActive(false);
		SetGold();
	}

	#endregion

	private void OnNekoShopLevelUp() {
		PopUp.NekoLevelUp(NekoType.MIRO);
	}
}
