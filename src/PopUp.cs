/// <summary>
/// Static shortcuts that open popups through SceneManager.Instance.PopUp, passing a scene name, its
/// data and two optional controller callbacks. The Notify variants open NOTIFY with a NotifyData
/// whose image names the picture; the default here is "img-error", not NotifyData's own default.
/// The Confirm variants open CONFIRM and, in the first callback slot, copy the given onOkTap onto
/// the ConfirmController. NotifySold wraps a sold message in PopUpData and uses the second slot,
/// casting to NotifySoldController and calling onOkTap only when one is supplied. NekoLevelUp and
/// Tutorial open their scenes with no callbacks.
/// </summary>
public class PopUp
{
	public delegate void OnOkTap();

	public delegate void OnOkTapSold(NotifySoldController c);

	public static void Notify(string text, string image = "img-error")
	{
		SceneManager.Instance.PopUp(SceneName.NOTIFY, new NotifyData(text, image), null, null);
	}

	public static void NotifyMapNoGem(string text)
	{
		PopUp.Notify(text, "img-map-no-coin");
	}

	public static void NotifyProcNoGem(string text)
	{
		PopUp.Notify(text, "img-proc-no-coin");
	}

	public static void NotifyGetGem(string text)
	{
		PopUp.Notify(text, "img-note-jem-get");
	}

	public static void NotifyGetGift(string text)
	{
		PopUp.Notify(text, "img-lobi-gift");
	}

	public static void NotifyProcNoMat(string text)
	{
		PopUp.Notify(text, "img-proc-no-material");
	}

	public static void NotifyOrderNoFood(string text)
	{
		PopUp.Notify(text, "img-shop-no-food");
	}

	public static void NotifyOrderSold(string text)
	{
		PopUp.Notify(text, "img-order-sold");
	}

	public static void Confirm(string text, ConfirmController.OnOkTapDelegate onOkTap, string image = "img-nyancoin")
	{
		SceneManager.Instance.PopUp(SceneName.CONFIRM, new NotifyData(text, image), delegate(SSController ctrl)
		{
			((ConfirmController)ctrl).onOkTap = onOkTap;
		}, null);
	}

	public static void ConfirmStore(string text, ConfirmController.OnOkTapDelegate onOkTap)
	{
		PopUp.Confirm(text, onOkTap, "img-shop-register");
	}

	public static void ConfirmProcExtend(string text, ConfirmController.OnOkTapDelegate onOkTap)
	{
		PopUp.Confirm(text, onOkTap, "img-proc-extension");
	}

	public static void ConfirmMapNoGem(string text, ConfirmController.OnOkTapDelegate onOkTap)
	{
		PopUp.Confirm(text, onOkTap, "img-map-no-coin");
	}

	public static void ConfirmProcNoGem(string text, ConfirmController.OnOkTapDelegate onOkTap)
	{
		PopUp.Confirm(text, onOkTap, "img-proc-no-coin");
	}

	public static void ConfirmGiveUpOrder(string text, ConfirmController.OnOkTapDelegate onOkTap)
	{
		PopUp.Confirm(text, onOkTap, string.Empty);
	}

	public static void NotifySold(int gold, PopUp.OnOkTapSold onOkTap = null)
	{
		NotifySoldMessage message = new NotifySoldMessage(gold);
		PopUpData popUpData = new PopUpData(message, true, false);
		SceneManager.Instance.PopUp(SceneName.NOTIFY_SOLD, popUpData, null, delegate(SSController ctrl)
		{
			NotifySoldController controller = (NotifySoldController)ctrl;
			if (onOkTap != null)
			{
				onOkTap(controller);
			}
		});
	}

	public static void NekoLevelUp(NekoType nekoType)
	{
		SceneManager.Instance.PopUp(SceneName.NEKO_LEVEL_UP, new PopUpData(nekoType, false, true), null, null);
	}

	public static void Tutorial()
	{
		SceneManager.Instance.PopUp(SceneName.TUTORIAL, null, null, null);
	}
}
