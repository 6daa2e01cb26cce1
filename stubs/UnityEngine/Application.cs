// Engine stand-in: UnityEngine.Application.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Unlike Unity, which picks a folder per platform, this returns Host.DataPath.
        /// </summary>
        public static string persistentDataPath => Host.DataPath;
    }
}
