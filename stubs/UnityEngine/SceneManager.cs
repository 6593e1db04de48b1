// Stand-in for Unity's scene loading (SceneManager, Scene, and the old Application.LoadLevel):
// a load takes effect at the end of the frame through the scene builder the host registered.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get { return true; } }
        public int buildIndex { get { return -1; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = StandIn.Engine.activeScene }; }
        public static void LoadScene(string sceneName) { StandIn.Engine.QueueLoad(sceneName, true); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return StandIn.Engine.QueueLoad(sceneName, true); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }
    }
}
