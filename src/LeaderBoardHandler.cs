using UnityEngine;

/// <summary>
/// Reports scores to the games service's leaderboard.
/// </summary>
public static class LeaderBoardHandler
{
    private const string LeaderBoardId = "leaderboard_total_score";

    public static void UpdateLeaderBoard(int value)
    {
        Social.ReportScore(value, LeaderBoardId, success => { });
    }
}
