// Engine stand-in: UnityEngine.Social (reports logged and answered true).
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " on " + board);
            // Always true here; Unity's active platform can answer false.
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: progress " + progress + " of " + achievementID);
            callback?.Invoke(true);
        }
    }
}
