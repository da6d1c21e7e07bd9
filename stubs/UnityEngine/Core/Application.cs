// Stand-in for the engine's Application: a standalone player (isEditor and platform come from
// EngineHost), its folders, the old level-loading calls (over SceneManager), Quit (sets
// EngineHost.QuitRequested), log callbacks, and plain values for the old web-player members.
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
        WebGLPlayer = 17, MetroPlayerX86 = 18, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
        PS4 = 25, PSP2 = 26, XboxOne = 27, SamsungTVPlayer = 28, WiiU = 30, tvOS = 31, Switch = 32
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    [Flags] public enum UserAuthorization { WebCam = 1, Microphone = 2 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback s_Callback, s_ThreadedCallback;
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        internal static void Reset()
        {
            s_Callback = s_ThreadedCallback = null;
            logMessageReceived = logMessageReceivedThreaded = null;
            runInBackground = false;
            targetFrameRate = -1;
            backgroundLoadingPriority = ThreadPriority.Normal;
        }

        internal static void Notify(string condition, string stackTrace, LogType type)
        {
            s_Callback?.Invoke(condition, stackTrace, type);
            s_ThreadedCallback?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }

        public static int loadedLevel => Engine.s_Active.buildIndex;
        public static string loadedLevelName => Engine.s_Active.name;
        public static bool isLoadingLevel => Engine.IsLoading;
        public static int levelCount => Engine.s_BuildScenes.Count;
        public static int streamedBytes => 0;
        /// <summary>
        /// Always true in this stub, whereas Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => EngineHost.IsEditor;
        public static bool isWebPlayer => false;
        public static RuntimePlatform platform => EngineHost.Platform;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Here this is a Data folder beside the program, whereas a Unity standalone player uses
        /// the folder named after its executable with _Data added.
        /// </summary>
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath => EngineHost.PersistentDataPath;
        public static string temporaryCachePath => Path.Combine(Path.GetTempPath(), "JALVOTOR");
        public static string srcValue => "";
        public static string absoluteURL => "";
        public static string unityVersion => "5.6.0f1";
        public static string version => "1.0";
        public static bool webSecurityEnabled => false;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Fixed at English here, whereas Unity reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        /// <summary>
        /// Fixed here, whereas Unity reports the device's current network state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool genuine => true;
        public static bool genuineCheckAvailable => false;

        /// <summary>
        /// Only sets a flag for the host to act on, whereas Unity closes the running player and
        /// ignores the call in the editor.
        /// </summary>
        public static void Quit() => EngineHost.QuitRequested = true;
        public static void CancelQuit() => EngineHost.QuitRequested = false;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static AsyncOperation LoadLevelAsync(string levelName) => SceneManager.LoadSceneAsync(levelName);
        public static AsyncOperation LoadLevelAsync(int index) => SceneManager.LoadSceneAsync(index);
        public static void LoadLevelAdditive(string name) => SceneManager.LoadScene(name, LoadSceneMode.Additive);
        public static void LoadLevelAdditive(int index) => SceneManager.LoadScene(index, LoadSceneMode.Additive);
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) => SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive);
        public static AsyncOperation LoadLevelAdditiveAsync(int index) => SceneManager.LoadSceneAsync(index, LoadSceneMode.Additive);
        public static float GetStreamProgressForLevel(string levelName) => CanStreamedLevelBeLoaded(levelName) ? 1f : 0f;
        public static float GetStreamProgressForLevel(int levelIndex) => CanStreamedLevelBeLoaded(levelIndex) ? 1f : 0f;
        public static bool CanStreamedLevelBeLoaded(string levelName) => Engine.InBuild(levelName);
        public static bool CanStreamedLevelBeLoaded(int levelIndex) => levelIndex >= 0 && levelIndex < Engine.s_BuildScenes.Count;

        // Nothing is drawn, so the shot is a black PNG of the screen's size (times superSize).
        public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 0);
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int k = Math.Max(1, superSize), w = Screen.width * k, h = Screen.height * k;
            string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(filename, BlackPng(w, h));
        }

        static byte[] BlackPng(int w, int h)
        {
            var raw = new byte[(w * 3 + 1) * h];
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) zs.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var hdr = new byte[13];
            BE(hdr, 0, w); BE(hdr, 4, h); hdr[8] = 8; hdr[9] = 2;
            Chunk(png, "IHDR", hdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BE(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            void Add(byte x) { crc ^= x; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1; }
            for (int i = 4; i < 8; i++) Add(head[i]);
            foreach (byte x in data) Add(x);
            var tail = new byte[4];
            BE(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }

        /// <summary>
        /// Empty body here, whereas Unity's web player called a JavaScript function on the hosting
        /// page.
        /// </summary>
        public static void ExternalCall(string functionName, params object[] args) { }
        /// <summary>
        /// Only logs the URL, whereas Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
        public static void RegisterLogCallback(LogCallback handler) => s_Callback = handler;
        public static void RegisterLogCallbackThreaded(LogCallback handler) => s_ThreadedCallback = handler;
        /// <summary>
        /// Finishes at once, and HasUserAuthorization always says yes, with no prompt, whereas
        /// Unity asks the user on platforms that need it.
        /// </summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { var op = new AsyncOperation(); op.Finish(); return op; }
        public static bool HasUserAuthorization(UserAuthorization mode) => true;
    }
}
