// Stand-in for the ranking service's MM.Order (no ranking server here): one player's entry.
namespace MM
{
	public class Order
	{
		public string name;
		public string icon;
		public long score;
	}
}
