using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kitchen screen: the processors, ids "1" up to the kitchen's level, each opening the ProcMake
/// sub-screen for its recipe, and the cooked food waiting in the kitchen, of which a tap takes one
/// portion into the truck.
/// </summary>
public class ProcController : SSController {

	[SerializeField]
	private GameObject m_ProcPrefab;

	[SerializeField]
	private ListController m_ProcList;

	[SerializeField]
	private GameObject m_FoodPrefab;

	[SerializeField]
	private ListController m_FoodList;

	private List<UILabel> m_Procs = new List<UILabel>();
	private List<GameObject> m_Foods = new List<GameObject>();
	// The food id of each object in m_Foods, by its number in the list.
	private List<string> m_FoodIds = new List<string>();

	public override void Awake() {
		BgmType = Bgm.PLAY;
		BgmName = BGM.PROC;
		IsCache = true;
		m_ProcList.onItemTap += OnProcItemTap;
		m_FoodList.onItemTap += OnFoodItemTap;
	}

	public override void OnEnableFS() {
		SelfProcLogic.onFoodDone += OnFoodDone;
		SelfTruckLogic.onNekoProcLevelUp += OnNekoProcLevelUp;
	}

	public override void OnDisable() {
		SelfProcLogic.onFoodDone -= OnFoodDone;
		SelfTruckLogic.onNekoProcLevelUp -= OnNekoProcLevelUp;
	}

	public override IEnumerator OnStartWithoutSceneManager() {
		Set();
		yield return 0;
	}

	public override void OnSet(object data) {
		Set();
		GoogleAnalytics.SendView(Localization.instance.Get("ga_proc"));
	}

	/// <summary>
	/// ProcMake or a popup closed over this screen: what it queued or finished shows here. The
	/// processors themselves stay (the tutorial waits on the first).
	/// </summary>
	public override void OnFocusBack() {
		SetProcLabels();
		SetFoods();
	}

	// The remaining times count down every second.
	private void Update() {
		SetProcLabels();
	}

	private void Set() {
		SetProcs();
		SetFoods();
	}

	/// <summary>
	/// Processors are bought in the store while this cached screen is hidden, so they are made
	/// again on each showing.
	/// </summary>
	private void SetProcs() {
		foreach (var label in m_Procs) {
			// Destroy waits for the frame's end, so the old ones are detached first.
			label.transform.parent = null;
			Destroy(label.gameObject);
		}
		m_Procs.Clear();

		for (int i = 1; i <= SelfProcLogic.Level(); i++) {
			var obj = Instantiate(m_ProcPrefab) as GameObject;
			// Zero-padded, e.g. "Processor_001": the tutorial waits for the first one by this name.
			obj.name = "Processor" + i.ToString("_000");
			obj.transform.parent = m_ProcList.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<ListItemController>().Set(m_ProcList, i - 1);
			m_Procs.Add(obj.GetComponent<UILabel>());
		}
		SetProcLabels();
	}

	/// <summary>
	/// Each processor shows its recipe's food, its queue against its slots and the first queued
	/// recipe's remaining seconds, e.g. "Flat Bread 1/2 8s".
	/// </summary>
	private void SetProcLabels() {
		for (int i = 0; i < m_Procs.Count; i++) {
			string procId = (i + 1).ToString();
			SelfProc proc = SelfProcLogic.GetByProcId(procId);
			FoodData food = Food.GetById(Recipe.GetById(procId).FoodId);
			string text = food.Name + " " + proc.ListRecipe.Count + "/" + proc.ProcLevel;
			if (proc.ListRecipe.Count > 0) {
				text += " " + proc.ListRecipe[0].RemainTime + Global.SecondChar;
			}
			m_Procs[i].text = text;
		}
	}

	/// <summary>
	/// One object per cooked food, "Food" + its id, showing its name and portions.
	/// </summary>
	private void SetFoods() {
		foreach (var obj in m_Foods) {
			obj.transform.parent = null;
			Destroy(obj);
		}
		m_Foods.Clear();
		m_FoodIds.Clear();

		foreach (var pair in SelfProcLogic.Procs.ListFood) {
			if (pair.Value <= 0) {
				continue;
			}
			var obj = Instantiate(m_FoodPrefab) as GameObject;
			obj.name = "Food" + pair.Key;
			obj.transform.parent = m_FoodList.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<ListItemController>().Set(m_FoodList, m_Foods.Count);
			obj.GetComponent<UILabel>().text = Food.GetById(pair.Key).Name + " " + pair.Value;
			m_Foods.Add(obj);
			m_FoodIds.Add(pair.Key);
		}
	}

	private void OnProcItemTap(int index, GameObject item) {
		OnProcTap((index + 1).ToString());
	}

	private void OnFoodItemTap(int index, GameObject item) {
		OnFoodTap(m_FoodIds[index]);
	}

	private void OnProcTap(string procId) {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		SceneManager.Instance.SubScene(SceneName.PROC_MAKE, procId);
	}

	/// <summary>
	/// One portion goes into the truck, where the shop and the orders take it from.
	/// </summary>
	private void OnFoodTap(string foodId) {
		DataError error = SelfProcLogic.TakeFood(foodId);
		if (error != DataError.NO_ERROR) {
			PopUp.Notify(Global.L(error), "img-error");
			return;
		}
		SoundManager.Instance.PlaySE(SE.BUTTON);
		EventManager.ShakeMenuShop();
		SetFoods();
		// All the kitchen's food is in the truck: the tutorial's wait for it (step 19) is done.
		if (m_Foods.Count == 0) SSTutorialManager.Instance.NextState(20);
	}

	private void OnFoodDone(string procId, SelfRecipe recipe) {
		SetFoods();
	}

	private void OnNekoProcLevelUp() {
		PopUp.NekoLevelUp(NekoType.MIKE);
	}
}
