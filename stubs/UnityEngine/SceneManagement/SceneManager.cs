// Stand-in for the Unity engine: scene loading. A load ends the frame: the old scene's objects go (but
// those kept by DontDestroyOnLoad), the host's builder for the new scene makes its objects, and
// OnLevelWasLoaded(buildIndex) is sent to the live scripts.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }

        public int buildIndex { get; }
        public string name { get; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene s_Active = new Scene(-1, "");

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseLoaded() { sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(EngineLoop.SceneIndex(sceneName)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            EngineLoop.RequestScene(sceneBuildIndex, op);
            return op;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
