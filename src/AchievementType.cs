/// <summary>
/// Picks which counter AchievementsHandler compares with an achievement's threshold.
/// </summary>
public enum AchievementType
{
    Score,
    MatchVictories,
    TournamentVictories
}
