/*
 * Builds a grid with one achievement entry for each item in Achievement.Data, and rebuilds it when
 * the panel is set, when it starts without a scene manager, or after gems are taken. Tapping an
 * entry plays a button sound and passes the entry's tag to SelfNoteLogic.TakeBonus.
 * SelfNoteLogic's events report the result back, and they are subscribed only while the panel is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoteAchiController : SSController {

    [SerializeField] private GameObject m_ItemPrefab;
    [SerializeField] private UIGrid m_Container;

    private List<NoteAchi> m_List = new List<NoteAchi>();

    public override void OnEnable() {
        
        // These subscriptions are removed again in OnDisable, so a disabled panel does not react
        // to reward events.
        SelfNoteLogic.onTakeGemFromAchi += this.OnTakeGemFromAchi;
        SelfNoteLogic.onNotEnoughAchi += this.OnNotEnoughAchi;
    }
    public override void OnDisable() {
        SelfNoteLogic.onTakeGemFromAchi -= this.OnTakeGemFromAchi;
        SelfNoteLogic.onNotEnoughAchi -= this.OnNotEnoughAchi;

    }

    public override void OnSet(object data) {
        this.Set();
    }

    override public IEnumerator OnStartWithoutSceneManager() {
        this.Set();
        yield return 0;
    }

    private void Set() {
        // Each old entry is detached before Destroy, which Unity defers, so it is already out of
        // the grid when Reposition runs.
        foreach (var it in m_List) {
            it.transform.parent = null;
            Object.Destroy(it.gameObject);
        }
        m_List.Clear();

        for (int i = 0; i < Achievement.Data.Count; i++) {
            CreateItem(i);
        }

        m_Container.Reposition();
    }

    private NoteAchi CreateItem(int id) {
        var go = Instantiate(m_ItemPrefab) as GameObject;
        // An id of 7 formats as "Item_007".
        go.name = "Item" + id.ToString("_000");

        var item = go.GetComponent<NoteAchi>();
        item.Set(id);
        item.onTap += this.OnAchiTap;

        go.transform.parent = m_Container.transform;
        // Scale and position are reset after parenting, so each item starts at the container's
        // origin before Reposition lays it out.
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        m_List.Add(item);
        return item;
    }
    private void OnAchiTap(NoteAchi achi){

        SoundManager.Instance.PlaySE(SE.BUTTON, 1);
        SelfNoteLogic.TakeBonus(achi.Tag);
        
    }
    private void OnTakeGemFromAchi(int gem){

        PopUp.NotifyGetGem(Global.L("you got gems",gem));
        // Rebuilding re-runs Set on every entry with the state after the reward.
        this.Set();
    }
    private void OnNotEnoughAchi(){
    }
}
