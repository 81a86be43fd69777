/// <summary>
/// Gem store screen built on the billing controller; a failed request also shows a network-error
/// notice.
/// </summary>
public class GemStoreController : BillingController
{
	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	protected override void OnRequestFail()
	{
		base.OnRequestFail();
		PopUp.Notify(Global.L("error_network", new object[0]), "img-error");
	}
}
