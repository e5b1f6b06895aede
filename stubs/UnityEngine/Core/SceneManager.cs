// Stands in for the engine's SceneManager, Scene and AsyncOperation. A load takes effect at the end
// of the frame: the objects not kept by DontDestroyOnLoad are destroyed and the host's builder for
// that scene name (Runner.RegisterScene) makes the new scene.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        // Held just below complete until the scene is switched.
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        internal static Scene s_Active;

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        public static void LoadScene(string sceneName)
        {
            Runner.RequestScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            string name = Runner.SceneName(sceneBuildIndex);
            if (name != null)
                Runner.RequestScene(name);
            else
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not registered.");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Runner.RequestScene(sceneName);
        }
    }
}
