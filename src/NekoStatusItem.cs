/*
 * Shows one required item as an icon plus a "current/require" count. The icon's atlas, sprite,
 * scale and offset depend on the item type, and the count's color shows whether the requirement is
 * met.
 */
using UnityEngine;

public class NekoStatusItem : MonoBehaviour 
{
    [SerializeField] private UIAtlas m_FoodAtlas;
    [SerializeField] private UIAtlas m_MatAtlas;

    [SerializeField] private UISprite m_SpriteFood;

    [SerializeField] private UILabel m_LabelQuantity;

    public void Set(ItemType type, string itemId, int require, long current)
    {
        switch (type)
        {
            case ItemType.MAT:
                m_SpriteFood.atlas = m_MatAtlas;
                m_SpriteFood.spriteName = Global.MatSpriteNameById(itemId);
                m_SpriteFood.MakePixelPerfect();
                // Material icons are scaled to 0.7 and raised 7 units, while food icons below use
                // 0.4 and no vertical offset.
                m_SpriteFood.transform.localScale = Vector3.one * 0.7f;
                m_SpriteFood.transform.localPosition = new Vector3(-43f, 7f, 0f);
                break;
            case ItemType.FOOD:
                m_SpriteFood.atlas = m_FoodAtlas;
                m_SpriteFood.spriteName = Global.FoodSpriteNameById(itemId);
                m_SpriteFood.MakePixelPerfect();
                m_SpriteFood.transform.localScale = Vector3.one * 0.4f;
                m_SpriteFood.transform.localPosition = new Vector3(-43f, 0f, 0f);
                break;
        }

        m_LabelQuantity.text = current + "/" + require;
        // Meeting the requirement exactly counts as met: current 5 with require 5 shows "5/5" in
        // black, and current 4 shows "4/5" in the highlight color.
        if( current >= require )
        {
            m_LabelQuantity.color = Color.black;
        }
        else
        {
            m_LabelQuantity.color = new Color(0.98f, 0.228f, 0f);
        }

    }
}
