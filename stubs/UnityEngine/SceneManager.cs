// Stand-in for the Unity engine: UnityEngine.SceneManagement (active scene name, LoadScene through
// the scenes that the host registered; the load happens at the end of the current frame).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Host.activeScene); }

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad and builds the scene, at the end of
        /// the current frame (or at the start of the next one when called between frames).</summary>
        public static void LoadScene(string sceneName) { Host.RequestSceneLoad(sceneName); }
    }
}
