using UnityEngine;

/// <summary>
/// Unlocks each achievement once, when its counter reaches the threshold, keeps the unlocked ones in
/// "/achievements.binary" and reports them to the games service.
/// </summary>
public static class AchievementsHandler
{
    private const string AchievementsDataFileName = "/achievements.binary";

    private static readonly (string Id, AchievementType Type, int Threshold)[] Achievements =
    {
        ("achievement_first_goal", AchievementType.Score, 1),
        ("achievement_fifty_goals", AchievementType.Score, 50),
        ("achievement_first_victory", AchievementType.MatchVictories, 1),
        ("achievement_ten_victories", AchievementType.MatchVictories, 10),
        ("achievement_first_cup", AchievementType.TournamentVictories, 1)
    };

    /// <summary>
    /// Indexed as Achievements; null until InitializeAchievementsData runs.
    /// </summary>
    private static bool[] _unlocked;

    public static void InitializeAchievementsData()
    {
        _unlocked = DataManagingUtility<bool[]>.DataExists(AchievementsDataFileName)
            ? DataManagingUtility<bool[]>.LoadDataWithBinarryFormatter(AchievementsDataFileName)
            : null;
        // A missing or unreadable file starts every achievement locked.
        if (_unlocked == null)
        {
            _unlocked = new bool[Achievements.Length];
            SaveAchievements();
        }
    }

    public static void ParseAchievements(AchievementType type, int value)
    {
        for (var i = 0; i < Achievements.Length; i++)
        {
            if (_unlocked[i] || Achievements[i].Type != type || value < Achievements[i].Threshold)
            {
                continue;
            }
            _unlocked[i] = true;
            SaveAchievements();
            Social.ReportProgress(Achievements[i].Id, 100, success => { });
        }
    }

    private static void SaveAchievements()
    {
        DataManagingUtility<bool[]>.SaveDataWithBinarryFormatter(_unlocked, AchievementsDataFileName);
    }
}
