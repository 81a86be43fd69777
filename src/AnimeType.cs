/// <summary>
/// Which full-screen animation the Anime scene plays: the truck moving, a fever trip leaving, or
/// the truck coming back.
/// </summary>
public enum AnimeType
{
	MOVING,
	FEVER,
	BACK,
}
