/*
 * Shows a popup with the gold earned from selling items. NotifySoldMessage carries the gold and a
 * localized format string. OnSet replaces the shown total, and OnSetAdding adds to it.
 */
using UnityEngine;

public class NotifySoldMessage
{
    public int Gold = 0;
	public string Text = null;
	public NotifySoldMessage(int gold)
	{
		Gold = gold;
		// Text is used as a format string with the running gold total as its argument.
		Text = Localization.instance.Get("you sold some items for golds");
	}
}

public class NotifySoldController : SSController
{
    [SerializeField] private UILabel m_Label;

    private int m_Gold = 0;
    public int Gold { get { return m_Gold; } }

	public override void Awake()
	{
		BgmType = Bgm.SAME;
		BgmName = string.Empty;
		IsCache = true;
	}

    public override void OnSet (object data)
    {
        PopUpData popUpData = (PopUpData)data;
        NotifySoldMessage message = (NotifySoldMessage)popUpData.Data;

        m_Gold = message.Gold;

		m_Label.text = string.Format(message.Text, m_Gold);
    }

    public override void OnSetAdding(object data)
    {
        PopUpData popUpData = (PopUpData)data;
        NotifySoldMessage message = (NotifySoldMessage)popUpData.Data;
        // Adds to the existing total instead of replacing it: opened with 100 and then given 50,
        // the label is formatted with 150.
        m_Gold += message.Gold;

        m_Label.text = string.Format(message.Text, m_Gold);
    }
   
    private void OnOkTap()
    {
        SoundManager.Instance.PlaySE(SE.BUTTON, 1.0f);
		SceneManager.Instance.Close(false);
    }

}
