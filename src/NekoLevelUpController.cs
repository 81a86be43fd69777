/*
 * Shows a level-up popup for one of three cat types. Each OnSet plays a sound, destroys the rows
 * from the last showing and reads the type from the PopUpData payload. It then fills the title
 * sprite, labels and a grid of required-item rows from the matching logic class. CreateItem puts
 * each row under the grid and records it in m_List so the next OnSet can remove it. The tap
 * handlers close the popup, and the status one then opens a status popup for the same type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NekoLevelUpController : SSController
{
    [SerializeField]
    private GameObject m_LevelUpItemPrefab;
    [SerializeField]
    private UISprite m_SpriteTitle;
    [SerializeField]
    private UILabel m_LabelLevelUp;
    [SerializeField]
    private UILabel m_LabelSpeed;
    [SerializeField]
    private UIGridCenter m_Grid;
    
    private NekoType m_NekoType;
    /// <summary>
    /// Rows built for the current showing; OnSet destroys them all before building new ones, so
    /// rows never pile up across calls.
    /// </summary>
    private List<NekoLevelUpItem> m_List = new List<NekoLevelUpItem>();
    
    public override void Awake() {
        this.BgmType = Bgm.SAME;
        this.BgmName = string.Empty;
        this.IsCache = true;
    }
    
    public override void OnSet(object data) {
        SoundManager.Instance.PlaySE(SE.LEVEL_UP);
        
        foreach(var elem in m_List) {
            // Destroy only takes effect at the end of the frame, so unparenting first keeps the
            // old rows out of the grid's children when Reposition runs later in this same call.
            elem.transform.parent = null;
            UnityEngine.Object.Destroy(elem.gameObject);
        }
        m_List.Clear();
        
        PopUpData popUpData = (PopUpData)data;
        // The payload is unboxed as int before the enum cast, so it must hold a boxed int; any
        // other boxed type throws InvalidCastException here.
        m_NekoType = (NekoType)(int)popUpData.Data;
        
        // A type not listed here adds no rows and leaves the title and labels as they were.
        switch(m_NekoType) {
        case NekoType.KURO:
            this.SetKuro();
            break;
        case NekoType.MIRO:
            this.SetMiro();
            break;
        case NekoType.MIKE:
            this.SetMike();
            break;
        }
        
        m_Grid.Reposition();
    }
    
    private void OnOkTap() {
        SoundManager.Instance.PlaySE(SE.BUTTON);
        SceneManager.Instance.Close(false);
    }
    
    private void OnStatusTap() {
        SoundManager.Instance.PlaySE(SE.BUTTON);
        // Closes this popup before opening the status popup, passing the type so it shows the same
        // cat.
        SceneManager.Instance.Close(true);
        SceneManager.Instance.PopUp(SceneName.NEKO_STATUS, m_NekoType);
    }
    
    private void SetKuro() {
        NekoMapData nmd = SelfMapLogic.GetLevelNekoData();
        int count = nmd.RequireMatId.Count;
        // The id and quantity lists are read by the same index, so the quantity list must be at
        // least as long as the id list or the indexer throws.
        for(int i = 0; i < count; i++) {
            string id = nmd.RequireMatId[i];
            int require = nmd.RequireMatQuantity[i];
            long current = (long)require;
            this.CreateItem(ItemType.MAT, id, require, current);
        }
        
        this.m_SpriteTitle.spriteName = Global.NekoLevelUpSpriteNameByType(NekoType.KURO);
        this.m_SpriteTitle.MakePixelPerfect();
        this.m_LabelLevelUp.text = Global.L("NEKO_LEVEL_UP", Global.L("kuro"));
        this.m_LabelSpeed.text = Localization.instance.Get("collect") + Global.L("speed") + ": " + SelfMapLogic.CurrentNekoSpeed();
    }
    
    private void SetMiro() {
        NekoShopData nsd = SelfShopLogic.GetLevelNekoData();
        int count = nsd.RequireFoodId.Count;
        for(int i = 0; i < count; i++) {
            string id = nsd.RequireFoodId[i];
            int require = nsd.RequireFoodQuantity[i];
            long current = (long)require;
            this.CreateItem(ItemType.FOOD, id, require, current);
        }
        
        this.m_SpriteTitle.spriteName = Global.NekoLevelUpSpriteNameByType(NekoType.MIRO);
        this.m_SpriteTitle.MakePixelPerfect();
        this.m_LabelLevelUp.text = Global.L("NEKO_LEVEL_UP", Global.L("miro"));
        this.m_LabelSpeed.text = Localization.instance.Get("sell") + Global.L("speed") + ": " + SelfShopLogic.CurrentNekoSpeed();
    }
    
    private void SetMike() {
        NekoProcData npd = SelfProcLogic.GetLevelNekoData();
        int count = npd.RequireFoodId.Count;
        for(int i = 0; i < count; i++) {
            string id = npd.RequireFoodId[i];
            int require = npd.RequireFoodQuantity[i];
            long current = (long)require;
            this.CreateItem(ItemType.FOOD, id, require, current);
        }
        
        this.m_SpriteTitle.spriteName = Global.NekoLevelUpSpriteNameByType(NekoType.MIKE);
        this.m_SpriteTitle.MakePixelPerfect();
        this.m_LabelLevelUp.text = Global.L("NEKO_LEVEL_UP", Global.L("mike"));
        this.m_LabelSpeed.text = Localization.instance.Get("make") + Global.L("speed") + ": " + SelfProcLogic.CurrentNekoSpeed();
    }
    
    private NekoLevelUpItem CreateItem(ItemType type, string itemId, int require, long current) {
        var go = UnityEngine.Object.Instantiate(this.m_LevelUpItemPrefab) as GameObject;
        var item = go.GetComponent<NekoLevelUpItem>();
        item.Set(type, itemId, require, current);
        
        // Setting transform.parent keeps world values, so local scale and position are reset to
        // match the grid's space.
        go.transform.parent = this.m_Grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        
        this.m_List.Add(item);
        return item;
    }
}
