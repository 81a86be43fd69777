/// <summary>
/// A kitchen's food slots, laid out from the first slot towards where the new ones go: to the
/// right, in lines of maxPerLine (0: one line) below each other.
/// </summary>
public class UIGridDirection : UIGrid {
}
