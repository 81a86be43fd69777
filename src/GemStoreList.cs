/*
 * Grants purchased gems. Real and simulated purchases both reach OnGetGem, which adds the
 * product's gem amount, saves and shows a notice. Instance holds the most recently awoken list.
 */
using UnityEngine;

public class GemStoreList : BillingList
{
	public const string PENDING = "Pending";

	private static GemStoreList _instance;

	public static GemStoreList Instance
	{
		get
		{
			return GemStoreList._instance;
		}
	}

	private void Awake()
	{
		GemStoreList._instance = this;
	}

	protected override void purchaseSucceededEvent(GooglePurchase purchase)
	{
		// Marks the product "Pending" before granting. OnGetGem resets the key to empty after
		// saving, so a leftover "Pending" means that reset was not reached.
		PlayerPrefs.SetString(purchase.productId, "Pending");
		string id = purchase.productId;
		this.OnGetGem(id);
		base.purchaseSucceededEvent(purchase);
	}

	protected override void OnSimulatePurchaseSuccess(string id)
	{
		this.OnGetGem(id);
	}

	private void OnGetGem(string id)
	{
		GemStoreData gemStoreData = GemStore.GetDataById(id);
		int gem = gemStoreData.Gem;
		SelfCommonLogic.UpdateGem(gem);
		GameManager.Instance.Save();
		PlayerPrefs.SetString(id, string.Empty);
		PopUp.NotifyGetGem(Global.L("you got gems", new object[]
		{
			gem
		}));
	}
}
