// Engine stand-in: UnityEngine.Social and UnityEngine.SocialPlatforms (reports kept in memory, answered true, logged).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }

    internal sealed class Score : IScore
    {
        public string leaderboardID { get; set; }
        public long value { get; set; }
    }

    internal sealed class Achievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }

        public bool completed => percentCompleted >= 100.0;
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly List<Score> _scores = new List<Score>();
        private static readonly Dictionary<string, Achievement> _achievements = new Dictionary<string, Achievement>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            _scores.Add(new Score { leaderboardID = board, value = score });
            Debug.Log("Social: score " + score + " on " + board);
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
            Debug.Log("Social: progress " + progress + " of " + achievementID);
            callback?.Invoke(true);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) => callback(_scores.Where(s => s.leaderboardID == leaderboardID).ToArray<IScore>());

        public static void LoadAchievements(Action<IAchievement[]> callback) => callback(_achievements.Values.ToArray<IAchievement>());
    }
}
