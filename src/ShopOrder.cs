/// <summary>
/// What the shop hands the Order popup when a customer's order is tapped: the order's slot, the
/// key of SelfOrderLogic.Orders.ListOrder ("1" to DEFAULT_ORDER_MAX).
/// </summary>
public class ShopOrder {

	private string m_SlotId;

	public ShopOrder(string slotId) {
		m_SlotId = slotId;
	}

	public string SlotId {
		get { return m_SlotId; }
	}
}
