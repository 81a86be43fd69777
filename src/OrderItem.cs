/*
 * Shows one food requirement as an icon and a "current/require" count, black when met and
 * highlighted when short.
 */
using UnityEngine;

public class OrderItem : MonoBehaviour 
{
    [SerializeField] private UISprite m_SpriteFood;
    [SerializeField] private UILabel m_LabelQuantity;

    public void Set(string foodId, int require, long current)
    {
        m_SpriteFood.spriteName = Global.FoodSpriteNameById(foodId);
        // An amount above the requirement also counts as met, so 12/10 shows black.
        if( current >= require )
        {
            m_LabelQuantity.color = Color.black;
        }
        else
        {
            m_LabelQuantity.color = new Color(0.98f, 0.228f, 0f);
        }

        m_LabelQuantity.text = current + "/" + require;
    }
}
