/*
 * One-button notice. OnSet shows the NotifyData text and image and resizes the sprite to the
 * image; OK plays the button sound and calls Close(false) with no callback.
 */
using UnityEngine;

public class NotifyController : SSController
{
	[SerializeField]
	private UISprite m_Image;

	[SerializeField]
	private UILabel m_Label;

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	public override void OnSet(object data)
	{
		NotifyData notifyData = (NotifyData)data;
		this.m_Label.text = notifyData.Text;
		this.m_Image.spriteName = notifyData.Image;
		this.m_Image.MakePixelPerfect();
	}

	private void OnOkTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		SceneManager.Instance.Close(false);
	}
}
