// Stand-in for the ranking service's MM.RankingData (no ranking server here): the answer to a ranking request.
namespace MM
{
	public class RankingData
	{
		public RankingResult result;
	}

	public class RankingResult
	{
		// This player's entry; null while the player has neither a name nor an avatar.
		public Order self_order;
	}
}
