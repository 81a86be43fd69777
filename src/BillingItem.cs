/*
 * One row of the purchase list. Set stores the product id and shows the price text. A buy click
 * passes the item itself to onBuyTap, so the listener can read its Id.
 */
using UnityEngine;

public class BillingItem : MonoBehaviour
{
    public delegate void OnBuyTapDelegate(BillingItem item);
    public virtual void Set(string id, string price, int index)
    {
        Id = id;

        m_LabelPrice.text = price;
    }

    public OnBuyTapDelegate onBuyTap;

    public void OnBuyClick()
    {
        // The null check keeps a click with no listener from throwing.
        if(onBuyTap != null) onBuyTap(this);
    }

    #region Public vars

    public string Id { get; protected set; }

    #endregion

    #region Inspector

    [SerializeField] protected GameObject m_Discount;
    [SerializeField] protected UISprite m_SpriteIcon;
    [SerializeField] protected UISprite m_SpriteDiscount;
    [SerializeField] protected UILabel m_LabelGem;
    [SerializeField] protected UILabel m_LabelUnit;
    [SerializeField] protected UILabel m_LabelPrice;

    #endregion
}
