/*
 * Keeps the player's lifetime statistics and currency in one in-memory PlayerStatistics object
 * mirrored to stats.binary. InitializeStatisticsData must run first: it loads the file or creates
 * defaults, and every other method dereferences the loaded object. Each mutator writes the whole
 * object back at once, and the goal and victory counters also pass their new totals to the
 * achievement check.
 */
using System;
using UnityEngine;

/// <summary>
/// [Serializable] is required by the binary formatter that saves and loads this object.
/// </summary>
[Serializable]
public class PlayerStatistics
{
    public int TotalScore;
    public int ScoredGoals;
    public int MatchVictories;
    public int TournamentVictories;
    public int CurrencyCount;

    /// <summary>
    /// The cup and league last recorded for the player. GameManager resumes a cup save only when
    /// its chosen cup equals CurrentCupTournament.
    /// </summary>
    public Tournament CurrentCupTournament;
    public Tournament CurrentLeageTournament;
}

public static class PlayerStatisticsHandler
{
    public static event Action OnCurrencyCountChanged;

    private static PlayerStatistics _playerStatistics;
    private static bool _loadIsSuccess;

    private static int _rewardForVideoWatching = 100;

    public static void InitializeStatisticsData()
    {
        // Subscribes on every call, so a second call would add the video-reward handler twice.
        UnityAds.OnSuccess += ProceedRewardedVideo;
        if (StatisticsExist())
        {
            LoadStatistics();
            if (_loadIsSuccess)
            {
                return;
            }
        }

        // Reached when no file exists or loading returned null. Zeroed defaults with no
        // tournaments are created and saved, replacing any unreadable file.
        _playerStatistics = new PlayerStatistics();
        SaveStatistics();
    }

    public static void IncrementScoredGoals()
    {
        _playerStatistics.ScoredGoals++;
        SaveStatistics();
        AchievementsHandler.ParseAchievements(AchievementType.Score, _playerStatistics.ScoredGoals);
    }

    public static void IncrementMatchVictories()
    {
        _playerStatistics.MatchVictories++;
        SaveStatistics();
        AchievementsHandler.ParseAchievements(AchievementType.MatchVictories, _playerStatistics.MatchVictories);
    }

    public static void IncrementTournamentVictories()
    {
        _playerStatistics.TournamentVictories++;
        SaveStatistics();
        AchievementsHandler.ParseAchievements(AchievementType.TournamentVictories, _playerStatistics.TournamentVictories);
    }

    public static void IncrementTotalScore(int value)
    {
        _playerStatistics.TotalScore += value;
        SaveStatistics();
        // The leaderboard gets the added value, not the new total.
        LeaderBoardHandler.UpdateLeaderBoard(value);
    }

    public static void SetCurrentCupTournament(Tournament tournament)
    {
        _playerStatistics.CurrentCupTournament = tournament;
        SaveStatistics();
    }

    public static void SetCurrentLeageTournament(Tournament tournament)
    {
        _playerStatistics.CurrentLeageTournament = tournament;
        SaveStatistics();
    }

    public static Tournament GetCurrentCupTournament()
    {
        return _playerStatistics.CurrentCupTournament;
    }

    public static Tournament GetCurrentLeageTournament()
    {
        return _playerStatistics.CurrentLeageTournament;
    }

    public static void IncrementCurrencyCount(int value)
    {
        _playerStatistics.CurrencyCount += value;

        if (OnCurrencyCountChanged != null)
        {
            // Listeners run before the save and already see the new count through
            // GetCurrencyCount.
            OnCurrencyCountChanged();
        }
        SaveStatistics();
    }

    private static void ProceedRewardedVideo(WatchAdReason reason)
    {
        // Only the free-coins ad pays, 100 per success; GameManager handles extra-life ads.
        if (reason != WatchAdReason.FreeCoins)
        {
            return;
        }
        IncrementCurrencyCount(_rewardForVideoWatching);
    }

    public static bool HasEnoughCurrencyCount(int value)
    {
        // Inclusive: a price of 100 with exactly 100 currency is affordable. Nothing is deducted
        // here.
        return value <= _playerStatistics.CurrencyCount;
    }

    public static int GetCurrencyCount()
    {
        return _playerStatistics.CurrencyCount;
    }

    private static void SaveStatistics()
    {
        DataManagingUtility<PlayerStatistics>.SaveDataWithBinarryFormatter(_playerStatistics, "/stats.binary");
    }

    private static void LoadStatistics()
    {
        _playerStatistics = DataManagingUtility<PlayerStatistics>.LoadDataWithBinarryFormatter("/stats.binary");
        _loadIsSuccess = _playerStatistics != null;
    }

    public static void DeleteStatisticsData()
    {
        // Only the file is removed. The in-memory statistics remain, and the next mutator's save
        // writes them back.
        DataManagingUtility<PlayerStatistics>.ClearData("/stats.binary");
    }

    private static bool StatisticsExist()
    {
        return DataManagingUtility<PlayerStatistics>.DataExists("/stats.binary");
    }
}
