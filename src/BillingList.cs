using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's list of products: one BillingItem per product the billing service listed
/// (BillingLoader.productList), with its price. A buy tap asks the service to purchase; a purchase
/// it reports is consumed so it can be bought again. Subclasses grant what was bought
/// (GemStoreList: gems) before calling the base.
/// </summary>
public class BillingList : MonoBehaviour {

	[SerializeField]
	private GameObject m_ItemPrefab;

	[SerializeField]
	private UIGrid m_Grid;

	private List<BillingItem> m_List = new List<BillingItem>();

	protected virtual void OnEnable() {
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
	}

	protected virtual void OnDisable() {
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
	}

	public void Set() {
		foreach (BillingItem item in m_List) {
			// Detached first: Destroy only takes effect at the end of the frame.
			item.transform.parent = null;
			Destroy(item.gameObject);
		}
		m_List.Clear();

		List<GoogleSkuInfo> products = BillingLoader.Instance.productList;
		if (products != null) {
			for (int i = 0; i < products.Count; i++) {
				CreateItem(products[i], i);
			}
		}
		m_Grid.Reposition();
	}

	private void CreateItem(GoogleSkuInfo info, int index) {
		GameObject obj = Instantiate(m_ItemPrefab) as GameObject;
		// Padded so the sorted grid keeps the service's order.
		obj.name = "Item" + index.ToString("_000");
		obj.transform.parent = m_Grid.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		BillingItem item = obj.GetComponent<BillingItem>();
		item.Set(info.productId, info.price, index);
		item.onBuyTap = OnBuyTap;
		m_List.Add(item);
	}

	private void OnBuyTap(BillingItem item) {
		GoogleIAB.purchaseProduct(item.Id);
	}

	protected virtual void purchaseSucceededEvent(GooglePurchase purchase) {
		GoogleIAB.consumeProduct(purchase.productId);
	}

	/// <summary>
	/// A purchase made up in the editor; nothing was paid, so there is nothing to consume.
	/// </summary>
	protected virtual void OnSimulatePurchaseSuccess(string id) {
	}
}
