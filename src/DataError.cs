/// <summary>
/// Result of a logic call. NO_ERROR (0) is success; every other name is also a localization key,
/// shown to the player through Global.L(DataError).
/// </summary>
public enum DataError
{
	NO_ERROR = 0,

	// money
	NOT_ENOUGH_GOLD,
	NOT_ENOUGH_GEM,
	NO_GOLD,

	// counts in a store
	QUANTITY_MINUS,

	// map: bag, telescope, gift
	BAG_FULL,
	BAG_MAX_ALREADY,
	TELESCOPE_MAX_ALREADY,
	GIFT_STILL_NOT_COME,
	INSTANT_BUT_FULL_FOOD,
	INSTANT_BUT_NOT_COLLECTING,

	// kitchen
	FULL_FOOD,
	FULL_FOOD_TOTAL,
	NOT_ENOUGH_MATERIAL,
	NO_FOOD_TO_TAKE,
	PROC_MAX_ALREADY,
	BOUGHT_ALL_PROCS,
	INSTANT_BUT_NOTHING_MAKE,
	INSTANT_BUT_IT_DONE,

	// shop and car
	NO_FOOD_NOW,
	FOOD_BE_CHANGED,
	NO_WAIT_FOOD,
	HAS_NOT_FOOD,
	GET_BACK_FOOD_ALREADY,
	CAR_MAX_ALREADY,
	CAR_REQUIRE_NOT_MATCH,

	// orders
	ORDER_NOT_EXIST,
	ORDER_NOT_ENOUGH_FOOD,
	ORDER_SPECIAL_EXIST,

	// notebook and settings
	NOT_ENOUGH_ACHIEVEMENT,
	GOT_RECOMMEND_BONUS_ALREADY,
}
