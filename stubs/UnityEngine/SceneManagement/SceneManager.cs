// Engine stand-in: UnityEngine.SceneManagement (scene loading through the host's registered builders).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }

    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        /// <summary>
        /// Only the name is set here; Unity's Scene also carries a path, build index and load
        /// state.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };

        internal static void RaiseSceneLoaded(string name)
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(new Scene { name = name }, LoadSceneMode.Single);
            }
        }
    }
}
