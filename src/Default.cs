/// <summary>
/// Starting values and fixed rules of the game. Times are in seconds, distances in km (as
/// Global.ToKm gives them: a hundredth of a degree is one km). The timers are short, so a player
/// sees each one finish within a minute or two.
/// </summary>
public class Default
{
	// levels of a new game; master tables (StoreBag, StoreTelescope, StoreCar, StoreProc, NekoMap,
	// NekoShop, NekoProc) start their levels at 1
	public const int DEFAULT_BAG_LEVEL = 1;
	public const int DEFAULT_TELESCOPE_LEVEL = 1;
	public const int DEFAULT_NEKO_MAP_LEVEL = 1;
	public const int DEFAULT_CAR_LEVEL = 1;
	public const int DEFAULT_NEKO_SHOP_LEVEL = 1;
	/// <summary>
	/// Number of kitchen stations of a new game, and the queue length of a new station (SelfProc).
	/// </summary>
	public const int DEFAULT_PROC_LEVEL = 1;
	public const int DEFAULT_NEKO_PROC_LEVEL = 1;

	/// <summary>
	/// Highest queue length of a station; ProcSlot rows "2" up to this give the gem price of each
	/// step.
	/// </summary>
	public const int DEFAULT_PROC_SLOT_MAX = 3;

	/// <summary>
	/// Portions one finished recipe adds to the kitchen stock.
	/// </summary>
	public const int DEFAULT_QUANTITY_PROC_TO = 3;

	/// <summary>
	/// Most portions the kitchen holds, cooked and queued together.
	/// </summary>
	public const int DEFAULT_PROC_TOTAL_CAPACITY = 60;

	/// <summary>
	/// Number of notebook tabs with a "new" badge (SelfNoteLogic.INDEX_MAT to INDEX_ACHI).
	/// </summary>
	public const int DEFAULT_COUNT_PLAZA = 6;

	/// <summary>
	/// Seconds from one gift to the next.
	/// </summary>
	public const int DEFAULT_DELAY_GIFT = 60;

	/// <summary>
	/// Gift item ids that are paid as gold or gems instead of going to the truck as a material;
	/// they are not material ids.
	/// </summary>
	public const string DEFAULT_GOLD_ID = "gold";
	public const string DEFAULT_GEM_ID = "gem";

	/// <summary>
	/// Fever meter size in km; a full meter sends the truck on a trip.
	/// </summary>
	public const float DEFAULT_MAX_FEVER = 10f;

	/// <summary>
	/// A check-in nearer than this (km) to the last one counts as not moving.
	/// </summary>
	public const float DEFAULT_MIN_MOVING_DISTANCE = 1f;

	/// <summary>
	/// Ordinary fevers between two special ones: every (this + 1)th fever after the first is
	/// special.
	/// </summary>
	public const int DEFAULT_DELAY_TO_FEVER_SPECIAL = 2;

	/// <summary>
	/// Number of order slots ("1" to this).
	/// </summary>
	public const int DEFAULT_ORDER_MAX = 3;

	/// <summary>
	/// Order wait in seconds: a finished or deleted order frees its slot after half of it
	/// (SelfOrderLogic.NextOrderRemain).
	/// </summary>
	public const int DEFAULT_ORDER_DELAY = 10;

	/// <summary>
	/// Orders to finish before a special order comes.
	/// </summary>
	public const int DEFAULT_ORDER_SPECIAL = 3;
}
