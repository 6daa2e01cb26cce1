/// <summary>
/// A match result read from one side. None is a match not played yet.
/// </summary>
public enum MatchResult
{
    Won,
    Lose,
    Draw,
    None
}
