// Stand-in for Prime31's GoogleSkuInfo (no Google Play here): a product as the billing stand-in lists it.
public class GoogleSkuInfo
{
	public string productId;
	public string price;
}
