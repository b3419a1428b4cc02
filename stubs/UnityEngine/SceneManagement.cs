// Stand-in for Unity's scene manager: scenes are built by the builders that the host registers
// (Host.Register), and a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };

        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Host.pendingAsync = new AsyncOperation { sceneBuildIndex = sceneBuildIndex };
    }
}
