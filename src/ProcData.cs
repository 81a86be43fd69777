/// <summary>
/// A processor: id, name and description are all the game reads.
/// </summary>
public class ProcData : BasicData
{
}
