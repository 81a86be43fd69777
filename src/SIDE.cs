/// <summary>
/// Direction of a page drag in PageManager: LEFT goes to the next page, RIGHT to the previous.
/// </summary>
public enum SIDE
{
	LEFT,
	RIGHT,
}
