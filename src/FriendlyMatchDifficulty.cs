/// <summary>
/// Indexes FriendlyMatchParameters, so there are as many values as its arrays have entries.
/// </summary>
public enum FriendlyMatchDifficulty
{
    Easy,
    Medium,
    Hard
}
