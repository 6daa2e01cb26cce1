/// <summary>
/// A tournament's outcome as one of None, Gold or Silver.
/// </summary>
public enum TournamentResult
{
    None,
    Gold,
    Silver
}
