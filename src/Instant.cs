/// <summary>
/// Gem prices of finishing a timer at once: one gem, plus this rate for each further minute
/// still to wait (remaining seconds rounded up to minutes).
/// </summary>
public class Instant
{
	/// <summary>
	/// Per minute of the bag's remaining fill time.
	/// </summary>
	public const float GEM_INSTANT_FULL_BAG = 1f;

	/// <summary>
	/// Per minute of the first queued recipe's remaining time.
	/// </summary>
	public const float GEM_INSTANT_MAKE_FOOD = 1f;
}
