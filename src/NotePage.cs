/*
 * Generic note page that rebuilds its grid each time it is set. It destroys the previous cells,
 * creates one cell per entry in the page's list, asks IsUnlock whether each entry is revealed,
 * then repositions the grid. Subclasses override only IsUnlock, which by default keeps every entry
 * locked.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotePage<T> : PageContent where T : BasicData
{
    [SerializeField]
    GameObject m_ItemPrefab;
    [SerializeField]
    UIGrid m_Grid;
    [SerializeField]
    Transform m_Container;
    List<NoteItem> m_List = new List<NoteItem>();
    public List<NoteItem> List
    {
        get
        {
            return m_List;
        }
    }

    protected override bool Set()
    {
        foreach(NoteItem note in m_List)
        {
            // Unity's Destroy takes effect only at frame end, so each cell is detached first to
            // keep it out of the grid repositioning that follows in this same call.
            note.transform.parent = null;
            GameObject.Destroy(note.gameObject);
        }
        m_List.Clear();

        // The page parameter must be a List<T>; a null list leaves the grid empty but still
        // repositioned.
        List<T> list = (List<T>)this.pageParam;
        if(list != null)
        {
            foreach(T t in list)
            {
                CreateItem(t);
            }
        }
        SetupItems();
        RepositionNow();
        return true;
    }

    public void RepositionNow()
    {
        m_Grid.Reposition();
    }

    public NoteItem CreateItem(T t)
    {
        GameObject obj = Instantiate(m_ItemPrefab) as GameObject;
        // Names carry the padded numeric id, so id "7" becomes "Item_007"; a non-numeric id throws
        // in int.Parse.
        obj.name = "Item" + int.Parse(t.Id).ToString("_000");
        NoteItem item = obj.GetComponent<NoteItem>();
        item.Set(t, IsUnlock(t.Id));

        // Parenting under the container and then resetting scale and position keeps the instance
        // at unit size until the grid places it.
        obj.transform.parent = m_Container;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        m_List.Add(item);
        return item;
    }

    protected virtual bool IsUnlock(string id) { return false; }
}
