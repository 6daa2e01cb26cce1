// Engine stand-in: UnityEngine.Application and RuntimePlatform.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static string persistentDataPath => Host.DataPath;

        public static bool isPlaying => true;

        public static RuntimePlatform platform => RuntimePlatform.Android;

    }
}
