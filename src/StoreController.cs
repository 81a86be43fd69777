using System;
using UnityEngine;

/// <summary>
/// The store screen: the bag, telescope, car and processor upgrades, each with its next level and
/// price, or the top. A tap asks, then buys with gold; the map plays a bag, telescope or car
/// upgrade.
/// </summary>
public class StoreController : SSController
{
	[SerializeField]
	private UILabel m_LabelBag;

	[SerializeField]
	private UILabel m_LabelTelescope;

	[SerializeField]
	private UILabel m_LabelCar;

	[SerializeField]
	private UILabel m_LabelProc;

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	public override void OnSet(object data)
	{
		this.Set();
		GoogleAnalytics.SendView(Localization.instance.Get("ga_store"));
	}

	private void Set()
	{
		int bag = SelfMapLogic.Map.BagLevel;
		this.m_LabelBag.text = SelfMapLogic.IsBagMaxLevel() ? Global.L("LEVEL MAX") : this.NextText(bag, StoreBag.GetGoldByLevel(bag + 1));
		int telescope = SelfMapLogic.Map.TelescopeLevel;
		this.m_LabelTelescope.text = SelfMapLogic.IsTelescopeMaxLevel() ? Global.L("LEVEL MAX") : this.NextText(telescope, StoreTelescope.GetDataByLevel(telescope + 1).Gold);
		int car = SelfShopLogic.Shop.CarLevel;
		this.m_LabelCar.text = SelfShopLogic.IsCarLevelMax() ? Global.L("LEVEL MAX") : this.NextText(car, StoreCar.GetDataByLevel(car + 1).Gold);
		int proc = SelfProcLogic.Procs.ProcLevel;
		this.m_LabelProc.text = SelfProcLogic.IsBoughtAllProcs() ? Global.L("STORE_SOLD_OUT") : this.NextText(proc, StoreProc.GetDataByLevel(proc + 1).Gold);
	}

	// e.g. "Level 1 to 2: 200 gold"
	private string NextText(int level, int gold)
	{
		return Global.L("level_from_to", level, level + 1) + ": " + gold.ToString("N0") + Global.L("G GET");
	}

	private void OnBagTap()
	{
		this.Buy(SelfMapLogic.LevelBagUp, "ga_lv_bag", delegate(MapSceneController map) { map.BagLevelUp(); });
	}

	private void OnTelescopeTap()
	{
		this.Buy(SelfMapLogic.LevelTelescopeUp, "ga_lv_telescope", delegate(MapSceneController map) { map.TelescopeLevelUp(); });
	}

	private void OnCarTap()
	{
		this.Buy(SelfShopLogic.LevelCarUp, "ga_lv_car", delegate(MapSceneController map) { map.CarLevelUp(); });
	}

	private void OnProcTap()
	{
		this.Buy(SelfProcLogic.BuyNewProc, "ga_lv_processor", null);
	}

	/// <summary>
	/// The logic decides (top, requirements, gold) once the player says yes; a refusal is told with
	/// its notice. playOnMap: the upgrade the map shows, started as the map opens so that the map
	/// holds its automatic check-in (MapSceneController.IEBagLevelUp); null stays in the store.
	/// </summary>
	private void Buy(Func<DataError> levelUp, string gaKey, Action<MapSceneController> playOnMap)
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		PopUp.ConfirmStore(Global.L("do you want to buy"), delegate
		{
			DataError error = levelUp();
			if (error != DataError.NO_ERROR)
			{
				PopUp.Notify(Global.L(error), "img-error");
				return;
			}
			GoogleAnalytics.SendEvent(Localization.instance.Get("level"), Localization.instance.Get(gaKey), string.Empty, 0L);
			if (playOnMap == null)
			{
				SoundManager.Instance.PlaySE(SE.STORE_BUY, 1f);
				this.Set();
				return;
			}
			SceneManager.Instance.Screen(SceneName.MAP, null, delegate(SSController ctrl)
			{
				playOnMap((MapSceneController)ctrl);
			}, null);
		});
	}
}
