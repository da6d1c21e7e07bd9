// Stand-in for the engine's scene management: scenes are not files here; a load destroys what
// DontDestroyOnLoad does not keep, names the active scene from the host's build list and calls the
// host's scene builder (EngineHost.SetSceneBuilder), then sends OnLevelWasLoaded and sceneLoaded.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public string name => m_Data?.name;
        public int buildIndex => m_Data?.buildIndex ?? -1;
        public int handle => m_Data?.handle ?? 0;
        public bool IsValid() => m_Data != null;
        public static bool operator ==(Scene a, Scene b) => a.m_Data == b.m_Data;
        public static bool operator !=(Scene a, Scene b) => a.m_Data != b.m_Data;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseSceneLoaded(Scene s, LoadSceneMode mode) => sceneLoaded?.Invoke(s, mode);
        internal static void ClearEvents() => sceneLoaded = null;

        public static Scene GetActiveScene() => new Scene(Engine.s_Active);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName, -1, mode, false);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.RequestLoad(null, sceneBuildIndex, mode, false);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName, -1, mode, true);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Engine.RequestLoad(null, sceneBuildIndex, mode, true);
    }
}
