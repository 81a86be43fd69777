/// <summary>
/// The map's fever meter: filling, full and waiting for the player's tap, or a fever trip running.
/// </summary>
public enum FeverStatus
{
	NORMAL,
	WAIT_FEVER_TAP,
	FEVER_DURING,
}
