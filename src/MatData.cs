/// <summary>
/// A material: id, name and description are all the game reads.
/// </summary>
public class MatData : BasicData
{
}
