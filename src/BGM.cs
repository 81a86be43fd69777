/// <summary>
/// Track names for background music; aliases share a track, so STORY plays the TOP track and MOVE
/// and BACK play the MAP track.
/// </summary>
public class BGM {
	public const string TOP = "bgmOp";
	public const string STORY = TOP;
	public const string MAP = "bgmMap";
	public const string SHOP = "bgmShop";
	public const string PROC = "bgmProc";
	public const string NOTE = "bgmNote";
	public const string STORE = "bgmStore";

	public const string MOVE = MAP;
	public const string BACK = MAP;
	public const string FEVER = "bgmFever";
	public const string FEVER_SP = "bgmFeverSp";

	public const string SETTING = "bgmMenu";
}
