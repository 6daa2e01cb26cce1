/// <summary>
/// Sends the game's events to the analytics service.
/// </summary>
public static class GoogleAnalyticsBridge
{
    private const string CupCategory = "Cup";

    /// <summary>
    /// Listens to Cup.OnMatchCompleted: the tournament played and the stage its user reached.
    /// </summary>
    public static void LogCupStage()
    {
        GoogleAnalyticsV4.Instance.LogEvent(CupCategory, PlayerStatisticsHandler.GetCurrentCupTournament().ToString(), Cup.Instance.CurrentStageName, 1);
    }
}
