/// <summary>
/// GameManager starts in AFTER_LAUNCH (the first scene after the app opens) and moves to STARTED
/// once the game has begun.
/// </summary>
public enum GameState
{
	AFTER_LAUNCH,
	STARTED,
}
