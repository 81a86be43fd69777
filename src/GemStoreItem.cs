/// <summary>
/// Billing row that runs the base setup, then looks up its GemStoreData by id and shows an icon
/// chosen by index+1 along with the localized gem count.
/// </summary>
public class GemStoreItem : BillingItem
{
	private GemStoreData m_Data;

	public override void Set(string id, string price, int index)
	{
		base.Set(id, price, index);
		this.m_Data = GemStore.GetDataById(id);
		this.m_SpriteIcon.spriteName = Global.GemSpriteNameById((index + 1).ToString());
		this.m_SpriteIcon.MakePixelPerfect();
		this.m_LabelGem.text = Global.L("nyan_coin", new object[0]) + this.m_Data.Gem.ToString();
	}
}
