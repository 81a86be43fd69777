/*
 * Shows one recommended app with its icon, name, description and gem bonus, and passes itself to
 * onTap when tapped.
 */
using UnityEngine;

public class RecommendItem : MonoBehaviour
{
    public delegate void OnTapDelegate(RecommendItem item);
    public OnTapDelegate onTap = null;

	[SerializeField] private UISprite m_Image;
    [SerializeField] private UISprite m_SpriteBonus;
    [SerializeField] private UILabel m_LabelName;
    [SerializeField] private UILabel m_LabelDescription;
    [SerializeField] private UILabel m_LabelBonus;

    public string Id { get; protected set; }

    public void Set(string id)
    {
        Id = id;
        RecommendData data = Recommend.GetDataById(id);
        m_Image.spriteName = Global.AppSpriteNameById(id);
        m_LabelName.text = data.AppName;
        m_LabelDescription.text = data.AppDescription;
        m_LabelBonus.text = data.Gem.ToString();
        // Alpha and text are reset first so a reused item does not keep a dimmed state from an
        // earlier id.
        m_SpriteBonus.alpha = 1f;
        // A bonus already received for this id dims the bonus icon to half alpha and shows a
        // reward of 0.
        if (SelfSettingLogic.IsGotBonus(id))
        {
            m_SpriteBonus.alpha = 0.5f;
            m_LabelBonus.text = "0";
        }
    }

    private void OnTap()
    {
        if( onTap != null )
        {
            onTap(this);
        }
    }

}
