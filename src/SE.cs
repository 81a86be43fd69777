/// <summary>
/// Sound effect names, each matched exactly as written. BUTTON uses a camel-case name, while the
/// rest are hyphenated.
/// </summary>
public class SE {
	public const string BUTTON = "seBtn";
	public const string BUTTON_CLOSE = "se-btn-close";
	public const string BUTTON_START = "se-btn-start";
	
	/// <summary>
	/// The flick and get values keep separate sounds for flicking an item and for receiving it.
	/// </summary>
	public const string COLLECT_MAT = "se-flick-material";
	public const string GOT_MAT = "se-get-material";
	public const string COLLECT_FOOD = "se-flick-food";
	public const string GOT_FOOD = "se-get-food";
	public const string COLLECT_COIN = "se-flick-chash";
	public const string GOT_COIN = "se-get-chash";
	public const string MAKE = "se-btn-make-on";
	public const string NOTE_PAGE_CHANGE = "se-btn-note-next";
	public const string NEKO_TAP = "se-cat-tap";
	public const string GEM_USE = "se-nyancoin-use";
	public const string PHONE = "se-phone";
	public const string REGISTER = "se-register";
	public const string THROW = "se-throw";
	public const string LEVEL_UP = "se-level-up";
	public const string STORE_BUY = "se-store-buy";
}
