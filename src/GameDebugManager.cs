/*
 * Draws an immediate-mode debug panel on each GUI pass, with buttons that force move states, add
 * materials, foods, gold and gems, jump to the Proc screen and set a level. Each click acts
 * directly on the game logic classes. Two counters choose which material or food id the stepper
 * rows add.
 */
using UnityEngine;

public class GameDebugManager : MonoBehaviour {

	/// <summary>
	/// The Down and Up buttons step these ids with no range limit, and AddMat or AddFood receives
	/// the id as a decimal string, so 3 becomes "3".
	/// </summary>
	private int curMatId = 1;
	private int curFoodId = 1;

	void OnGUI () {
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("MOVING")) {
			SelfMoveLogic.SetMoving();
		}
		if (GUILayout.Button("FEVER")) {
			SelfMoveLogic.SetFever();
		}
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("MAT1 +10")) {
			SelfTruckLogic.AddMat("1", 10, true);
		}
		if (GUILayout.Button("MAT2 +10")) {
			SelfTruckLogic.AddMat("2", 10, true);
		}
		
		if (GUILayout.Button("FOOD1 +10")) {
			SelfTruckLogic.AddFood("1", 10, true);
		}
		if (GUILayout.Button("FOOD2 +10")) {
			SelfTruckLogic.AddFood("2", 10, true);
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("GOLD + 1000000")) {
			SelfCommonLogic.UpdateGold(1000000);
		}
		if (GUILayout.Button("Gem + 1")) {
			SelfCommonLogic.UpdateGem(1);
		}
		if (GUILayout.Button("Go Proc")) {
			// Skipped while the Anime scene is showing or queued, so this jump does not cut into
			// it.
			if (!SceneManager.Instance.IsSceneActiveOrInQueue(SceneName.ANIME)) {
				SceneManager.Instance.Screen (SceneName.PROC, null);
			}
		}
		GUILayout.EndHorizontal();


		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("Down")) {
			curMatId --;
		}
		
		if (GUILayout.Button("Add 10 Mat of " + curMatId)) {
			SelfTruckLogic.AddMat(curMatId.ToString(), 10, true);
		}
		if (GUILayout.Button("Up")) {
			curMatId ++;
		}
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("Down")) {
			curFoodId --;
		}
		
		if (GUILayout.Button("Add 10 Food of " + curFoodId)) {
			SelfTruckLogic.AddFood(curFoodId.ToString(), 10, true);
		}
		if (GUILayout.Button("Up")) {
			curFoodId ++;
		}

		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();

		if (GUILayout.Button("Set Mike Lv 29")) {
			SelfProcLogic.Procs.NekoLevel = 29;
		}
		
		GUILayout.EndHorizontal();

		GUILayout.EndVertical();
	}
}
