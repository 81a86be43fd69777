/*
 * Base cell for the note pages, filling labels and sprite tint from a data entry and its unlock
 * state.
 */
using UnityEngine;

public class NoteItem : PageItem
{
    [SerializeField]
    protected UISprite m_Sprite;
    [SerializeField]
    protected UILabel m_LabelName;
    [SerializeField]
    protected UILabel m_LabelDescription;
    [SerializeField]
    protected UILabel m_LabelId;

    /// <summary>
    /// Unlocked entries show the localized "id" prefix plus the id, the name, the description and a
    /// white sprite. Locked ones get question-mark placeholders and a black sprite. Subclasses call
    /// this first, then pick the sprite.
    /// </summary>
    public virtual void Set(BasicData data, bool isUnlock)
    {
        if(isUnlock)
        {
            m_LabelId.text = Global.L("id") + data.Id;
            m_LabelName.text = data.Name;
            m_LabelDescription.text = data.Description;
            m_Sprite.color = Color.white;
        }
        else
        {
            m_LabelId.text = "???";
            m_LabelName.text = "???";
            m_LabelDescription.text = "??????";
            m_Sprite.color = Color.black;
        }
        // The id label is filled in both branches but always hidden at the end.
        m_LabelId.gameObject.SetActive(false);
    }

}
