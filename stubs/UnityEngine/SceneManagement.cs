// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are builders registered with Engine.RegisterScene.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.CurrentSceneName };

        /// <summary>Destroys the current scene's objects (not DontDestroyOnLoad ones) and runs the builder registered under the name.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        /// <summary>Loads at once (null for an unknown scene, after logging the error).</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Engine.LoadScene(sceneName) ? new AsyncOperation { isDone = true, progress = 1f } : null;
    }
}
