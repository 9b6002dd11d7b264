// Engine stand-in: scene loading by name through the builders the host registered.
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;
        readonly int m_BuildIndex;
        internal Scene(string name, int buildIndex) { m_Name = name; m_BuildIndex = buildIndex; }
        public string name { get { return m_Name; } }
        public int buildIndex { get { return m_BuildIndex; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Engine.s_Active; }
        /// <summary>Like Unity, the scene is replaced at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadSceneAsync(sceneName); }
    }
}
