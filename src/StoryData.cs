/// <summary>
/// Holds a from and to index pair set at construction.
/// </summary>
public class StoryData
{
    public int IndexFrom;
    public int IndexTo;

    public StoryData(int indexFrom, int indexTo)
    {
        IndexFrom = indexFrom;
        IndexTo = indexTo;
    }
}
