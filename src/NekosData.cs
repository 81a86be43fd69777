/// <summary>
/// A cat: id, name and description are all the game reads.
/// </summary>
public class NekosData : BasicData
{
}
