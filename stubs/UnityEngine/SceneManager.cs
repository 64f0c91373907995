// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's EngineHost.SceneBuilder.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string s_Active = "";

        public static Scene GetActiveScene() => new Scene { name = s_Active };

        public static void LoadScene(string sceneName)
        {
            // Unity loads next frame; this stub swaps scenes at once.
            foreach (GameObject go in EngineHost.s_Objects.ToArray())
                if (go.m_Transform.m_Parent == null && !go.m_DontDestroy && !go.m_Asset)
                    EngineHost.DestroyNow(go);
            s_Active = sceneName;
            EngineHost.SceneBuilder?.Invoke(sceneName);
        }
    }
}
