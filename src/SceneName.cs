/// <summary>
/// Scene names passed to the scene manager's Screen and PopUp calls; each value must match a
/// scene's name exactly.
/// </summary>
public class SceneName {
	public const string LOADING = "Loading";
	
	public const string RES = "Res";
	
	public const string TOP = "Top";
	public const string STORY = "Story";
	public const string MENU = "Menu";
	public const string MAP = "Map";
	public const string SHOP = "Shop";
	public const string PROC = "Proc";
	public const string NOTE = "Note";
	public const string STORE = "Store";
	/// <summary>
	/// Other code checks whether Anime is active or queued before it changes screens or opens
	/// popups.
	/// </summary>
	public const string ANIME = "Anime";
	
	// note
	public const string PROC_MAKE = "ProcMake";
	public const string NOTE_MAT = "NoteMat";
	public const string NOTE_FOOD = "NoteFood";
	public const string NOTE_PROC = "NoteProc";
	public const string NOTE_CAR = "NoteCar";
	public const string NOTE_LOG = "NoteLog";
	public const string NOTE_ACHI = "NoteAchi";
	
	// popup
	public const string NOTIFY = "Notify";
	public const string CONFIRM = "Confirm";
	public const string NOTIFY_SOLD = "NotifySold";
	public const string LINE_UP = "LineUp";
	public const string NEKO_LEVEL_UP = "NekoLevelUp";
	/// <summary>
	/// SPECIAL_PHONE and PROFILE_SETTING are opened with PopUp rather than Screen.
	/// </summary>
	public const string SPECIAL_PHONE = "SpecialPhone";
	public const string GEM_STORE = "GemStore";
	public const string PROFILE_SETTING = "ProfileSetting";
	public const string NEKO_STATUS = "NekoStatus";
	public const string SETTING = "Setting";
	public const string ORDER = "Order";
	public const string ORDER_SPECIAL = "OrderSpecial";
	public const string HELP = "Help";
	public const string TUTORIAL = "Tutorial";
	public const string PRE_STORY = "PreStory";
}
