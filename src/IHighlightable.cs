/// <summary>
/// Turns highlighting on or off for the element at the given index.
/// </summary>
public interface IHighlightable
{
    void Highlight(int index);
    void UnHighlight(int index);
}
