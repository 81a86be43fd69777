// Stand-in for Prime31's GooglePurchase (no Google Play here): a purchase as the billing stand-in reports it.
public class GooglePurchase
{
	public string productId;
}
