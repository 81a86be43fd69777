/*
 * Yes/no popup. OnSet fills the label and sprite from a NotifyData. Each button handler plays its
 * sound, closes the popup through SceneManager, then invokes its matching callback if one is
 * assigned.
 */
using UnityEngine;

public class ConfirmController : SSController
{
	public delegate void OnCancelTapDelegate();

	public delegate void OnOkTapDelegate();

	public ConfirmController.OnOkTapDelegate onOkTap;

	public ConfirmController.OnCancelTapDelegate onCancelTap;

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
	}

	private void OnOkTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		SceneManager.Instance.Close(true);
		// The callback runs only after the Close(true) call. PopUp.Confirm assigns only onOkTap,
		// so on that path a cancel tap just closes the popup.
		if (this.onOkTap != null)
		{
			this.onOkTap();
		}
	}

	private void OnCancelTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE, 1f);
		SceneManager.Instance.Close(true);
		if (this.onCancelTap != null)
		{
			this.onCancelTap();
		}
	}
}
