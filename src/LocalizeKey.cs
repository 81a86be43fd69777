/// <summary>
/// Keys passed to Localization.instance.Get to fetch display text. Each constant's value is the
/// lookup key, so it must match an entry in the localization data exactly. Values mix lowercase
/// snake case, upper case and spaced phrases.
/// </summary>
public class LocalizeKey {
	public const string ERROR_GPS = "error_gps";
	public const string ERROR_NETWORK = "error_network";

	/// <summary>
	/// These short keys are looked up as written, so H fetches the entry stored under "h".
	/// </summary>
	public const string H = "h";
	public const string M = "m";
	public const string S = "s";
	public const string AFTER = "after";
	public const string NYAN_COIN = "nyan_coin";
	
	public const string ORDER_SPECIAL_TITLE = "order_special_title";
	/// <summary>
	/// Unlike its neighbours, this value holds a space and capitals, so the localization entry must
	/// be exactly "G GET".
	/// </summary>
	public const string G_GET = "G GET";
	
	public const string MAKE = "make";
	public const string COLLECT = "collect";
	public const string SELL = "sell";
	public const string TARGET = "target";
	public const string SPEED = "speed";
	
	public const string KURO = "kuro";
	public const string MIRO = "miro";
	public const string MIKE = "mike";
	/// <summary>
	/// LEVEL_MAX and NO_MOVING keep upper-case values, unlike the lowercase keys around them.
	/// </summary>
	public const string LEVEL_MAX = "LEVEL MAX";
	public const string LEVEL_FROM_TO = "level_from_to";
	public const string NO_MOVING = "NO_MOVING";
	
	// Notification
	public const string APP_NAME = "app_name";
	/// <summary>
	/// APP_NAME supplies the title of every local notification scheduled in the shown code.
	/// </summary>
	public const string APP_CAPTION = "app_caption";
	/// <summary>
	/// NOTIFY_REGULAR is the text of the repeating reminders. The three keys after it are scheduled
	/// as notification text and also compared with a launch notification's body to choose the Map,
	/// Proc or Shop screen, so their translations must differ from one another.
	/// </summary>
	public const string NOTIFY_REGULAR = "notify_regular";
	public const string NOTIFY_BAG_FULL = "notify_bag_full";
	public const string NOTIFY_ALL_PROCS_DONE = "notify_all_procs_done";
	public const string NOTIFY_ALL_FOODS_SOLD = "notify_all_foods_sold";
	
	// GA
	public const string GA_MAP = "ga_map";
	public const string GA_PROC = "ga_proc";
	public const string GA_SHOP = "ga_shop";
	public const string GA_STORE = "ga_store";
	public const string GA_NOTE = "ga_note";
	public const string GA_SETTING = "ga_setting";
	public const string GA_GEM_STORE_BUTTON_TAP = "ga_gem_store_button_tap";
	public const string GA_RECOMMEND_APP_TAP = "ga_recommend_app_tap";
	public const string GA_LV_CAR = "ga_lv_car";
	public const string GA_LV_BAG = "ga_lv_bag";
	public const string GA_LV_TELESCOPE = "ga_lv_telescope";
	public const string GA_LV_PROCESSOR = "ga_lv_processor";
	public const string GA_MOVE = "ga_move";
	public const string GA_FEVER = "ga_fever";
	public const string GA_INSTANT_BAG_FULL = "ga_instant_bag_full";
	public const string GA_INSTANT_MAKE_FOOD = "ga_instant_make_food";

	public const string ACTION = "action";
	public const string LEVEL = "level";
	
	// Error
	public const string YOU_GOT_GEMS = "you got gems";
	/// <summary>
	/// These location errors use spaced lowercase phrases as keys, as YOU_GOT_GEMS does.
	/// </summary>
	public const string CAN_NOT_GET_LOCATION_INFO = "can not get location info";
	public const string CAN_NOT_GET_LOCATION = "can not get location";
	public const string TIME_OUT = "TIME_OUT";
	
	// Yes/No
	public const string DO_YOU_WANT_TO_BUY = "do you want to buy";
	/// <summary>
	/// The four purchase prompts share the prefix "do you want to buy", and each is a separate
	/// entry.
	/// </summary>
	public const string DO_YOU_WANT_TO_BUY_IT_IS_FREE = "do you want to buy it is free";
	public const string DO_YOU_WANT_TO_BUY_WITH_GEM = "do you want to buy with gem";
	public const string DO_YOU_WANT_TO_BUY_PLUS_WITH_GEM = "do you want to buy plus with gem";
	public const string NEW_SPECIAL_ORDER = "new_special_order";
	public const string NEW_SPECIAL_ORDER_WANT_GO_SHOP = "new_special_order_want_go_shop";
	public const string ID = "id";
	public const string YOU_GOT_MATERIALS = "you_got_materials";
	
	/// <summary>
	/// From here on, keys are stored in upper case with underscores, except the spaced
	/// YOU_SOLD_SOME_ITEMS_FOR_GOLDS.
	/// </summary>
	public const string NOT_ENOUGH_MATERIAL = "NOT_ENOUGH_MATERIAL";
	public const string ORDER_NOT_ENOUGH_FOOD = "ORDER_NOT_ENOUGH_FOOD";
	public const string FULL_FOOD = "FULL_FOOD";
	public const string FULL_FOOD_TOTAL = "FULL_FOOD_TOTAL";
	public const string NOT_ENOUGH_GOLD = "NOT_ENOUGH_GOLD";
	public const string NOT_ENOUGH_GEM = "NOT_ENOUGH_GEM";
	public const string NOT_ENOUGH_ACHIEVEMENT = "NOT_ENOUGH_ACHIEVEMENT";
	public const string INSTANT_BUT_NOTHING_MAKE = "INSTANT_BUT_NOTHING_MAKE";
	public const string PURCHASE_GEM_FAIL = "PURCHASE_GEM_FAIL";
	public const string PURCHASE_GEM_CANCEL = "PURCHASE_GEM_CANCEL";
	public const string INSTANT_BUT_FULL_FOOD = "INSTANT_BUT_FULL_FOOD";
	public const string YOU_SOLD_SOME_ITEMS_FOR_GOLDS = "you sold some items for golds";
	
	public const string AVATAR_BLANK = "AVATAR_BLANK";
	public const string NAME_BLANK = "NAME_BLANK";
	public const string NEKO_LEVEL_UP = "NEKO_LEVEL_UP";
	public const string SHARE_TEXT = "SHARE_TEXT";
	public const string SHARE_TAG = "SHARE_TAG";
	
	/// <summary>
	/// Each platform's URL text is a localized entry under its own key.
	/// </summary>
	public const string IOS_APP_URL = "IOS_APP_URL";
	public const string ANDROID_APP_URL = "ANDROID_APP_URL";
	
	public const string CAR_REQUIRE = "CAR_REQUIRE";
	public const string ARE_YOU_SURE_GIVE_UP_ORDER = "ARE_YOU_SURE_GIVE_UP_ORDER";
	public const string REVIEW_TEXT = "REVIEW_TEXT";
	public const string STORE_SOLD_OUT = "STORE_SOLD_OUT";
	public const string ORDER_SOLD = "ORDER_SOLD";

	/// <summary>
	/// These setting GA keys are separate from GA_SETTING above.
	/// </summary>
	public const string GA_SETTING_RANKING = "ga_setting_ranking";
	public const string GA_SETTING_STORY = "ga_setting_story";
	public const string GA_SETTING_AVATAR = "ga_setting_avatar";
	public const string GA_SETTING_HELP = "ga_setting_help";

	/// <summary>
	/// Five numbered keys; adding another needs both a constant and a matching localization entry.
	/// </summary>
	public const string GA_RECOMMEND_01 = "ga_recommend_01";
	public const string GA_RECOMMEND_02 = "ga_recommend_02";
	public const string GA_RECOMMEND_03 = "ga_recommend_03";
	public const string GA_RECOMMEND_04 = "ga_recommend_04";
	public const string GA_RECOMMEND_05 = "ga_recommend_05";
}
