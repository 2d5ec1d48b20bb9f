// Stand-in for the Unity engine: SceneManager. There are no scene files: the host fills each scene
// when it loads.
using System;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A load is queued and done at the end of the frame: every root object not kept by
    /// DontDestroyOnLoad is destroyed, the scene becomes active and sceneLoaded is raised.
    /// </summary>
    public static class SceneManager
    {
        private static string _ActiveScene = "";

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Host.PendingScene = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            Host.PendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(_ActiveScene);
        }

        internal static void Loaded(string sceneName)
        {
            _ActiveScene = sceneName;
            sceneLoaded?.Invoke(new Scene(sceneName), LoadSceneMode.Single);
        }
    }
}
