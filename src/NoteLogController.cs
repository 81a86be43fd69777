/*
 * Lists the cities of SelfMapLogic.Map.ListCity in the notebook's log, one NoteLog item each, with
 * the city and its count. Each showing throws the old items away, builds new ones and lays out the
 * grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoteLogController : SSController {

    [SerializeField] private GameObject m_ItemPrefab;
    [SerializeField] private UIGrid m_Container;

    private List<NoteLog> m_List = new List<NoteLog>();

    public override void OnSet(object data) {
        this.Set();
    }

    override public IEnumerator OnStartWithoutSceneManager() {
        this.Set();
        yield return 0;
    }

    private void Set() {
        foreach (var it in m_List) {
            // Destroy waits for the frame's end, so each old item is detached first, and
            // Reposition below no longer places it.
            it.transform.parent = null;
            Object.Destroy(it.gameObject);
        }
        m_List.Clear();

        int i = 0;
        foreach (var it in SelfMapLogic.Map.ListCity) {
            CreateItem(i,it.Key,it.Value);
            i++;
        }

        m_Container.Reposition();
    }

    private NoteLog CreateItem(int id, string city, int count) {
        var go = Instantiate(m_ItemPrefab) as GameObject;
        // Zero-padded, e.g. id 7 gives "Item_007".
        go.name = "Item" + id.ToString("_000");

        var item = go.GetComponent<NoteLog>();
        item.Set(city,count);
        go.transform.parent = m_Container.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        m_List.Add(item);
        return item;
    }
}
