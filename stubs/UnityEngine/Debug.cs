// Engine stand-in: UnityEngine.Debug (one line a message to Host.Log).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A text prefix on each line stands in for Unity's log type.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Host.Log.WriteLine(message);

        public static void LogWarning(object message) => Host.Log.WriteLine("Warning: " + message);

        public static void LogError(object message) => Host.Log.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Host.Log.WriteLine("Exception: " + exception.ToString().Replace(Environment.NewLine, " | "));

    }
}
