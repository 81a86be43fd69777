/*
 * Lays out a proc's slots: a fixed first slot plus one prefab instance per further level, filled
 * in order from the proc's recipe list, and a plus button while more levels can be bought.
 * MakeFood puts a new recipe into the first empty slot, checking the fixed slot before the created
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProcMakeFoodList : MonoBehaviour
{
    [SerializeField]
    GameObject m_FoodPrefab;
    [SerializeField]
    ProcMakeFood m_Food1;
    [SerializeField]
    GameObject m_ButtonPlus;
    [SerializeField]
    UIGridDirection m_Grid;

    List<ProcMakeFood> m_List = new List<ProcMakeFood>();

    public List<ProcMakeFood> List
    {
        get
        {
            return m_List;
        }
    }

    public void Set(SelfProc data)
    {
		// Only created slots are destroyed and the fixed first slot is reused. Detaching first
		// keeps them out of the reposition below, since Destroy completes only at frame end.
		foreach(ProcMakeFood food in m_List)
		{
			food.transform.parent = null;
			GameObject.Destroy(food.gameObject);
		}
        m_List.Clear();

		string procId = data.Id;

        // One slot per level: with ProcLevel 3 and one recipe, slot 1 gets it and slots 2 and 3
        // stay empty. At ProcLevel 0 no slot is set, and the fixed slot keeps its old state.
        for(int i = 0; i < data.ProcLevel; i++)
        {
            SelfRecipe recipe = null;

            if(i < data.ListRecipe.Count)
            {
                recipe = data.ListRecipe[i];
            }
            if(i == 0)
            {
                m_Food1.Set(procId, recipe);
            }
            else
            {
                // Slot names are one-based, so the second slot becomes "Food 2".
                int id = i + 1;
                CreateSlot(id, procId, recipe);
            }
        }
        m_ButtonPlus.SetActive(!SelfProcLogic.IsLevelProcMax(procId));

		m_Grid.Reposition();
    }

    public void MakeFood(string procId, SelfRecipe data)
    {
        if(m_Food1.IsEmpty())
        {
            m_Food1.CreateFood(procId, data);
            return;
        }
        // Only the first empty created slot is filled; when every slot is busy, the recipe is not
        // placed.
        for(int i = 0; i < m_List.Count; i++)
        {
            if(m_List[i].IsEmpty())
            {
                m_List[i].CreateFood(procId, data);
                break;
            }
        }
    }

    public void CreateSlot(int slotId, string procId, SelfRecipe recipe)
    {
		GameObject obj = Instantiate(m_FoodPrefab) as GameObject;
		obj.name = "Food " + slotId;
		ProcMakeFood food = obj.GetComponent<ProcMakeFood>();
		food.Set(procId, recipe);
        
        obj.transform.parent = m_Grid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
		m_List.Add(food);
    }

}
