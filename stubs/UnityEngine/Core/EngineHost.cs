// The engine stand-in's host-facing class: the members that the engine itself lacks, used by the
// start (example/) and the tests to do the Unity player's part.
//
//   Log                    every Debug message as given (an exception as "Type: message"); the console
//                          shows them too, warnings and errors with a "Warning: "/"Error: " prefix.
//   Reset()                destroys every object (no messages) and forgets coroutines, Invokes, pending
//                          destroys and loads; time 0, frameCount 0, timeScale 1, DeltaTime 1/60; input
//                          released; Screen, Cursor, Physics, Application settings back to defaults;
//                          isEditor false, platform LinuxPlayer; no scene loaded (name "", index -1);
//                          SceneManager.sceneLoaded and log callbacks cleared; Log cleared; PlayerPrefs read
//                          again from their file (a restart). Keeps the build list and scene builders.
//                          RenderSettings back to defaults too.
//   PersistentDataPath     Application.persistentDataPath: from UNITY_PERSISTENT_DATA_PATH, else
//                          ~/.config/unity3d/JALVOTOR; setting it reads PlayerPrefs from that folder.
//   DeltaTime              the frame step (default 1/60 s); Time.deltaTime = DeltaTime * timeScale.
//   RunFrames(n)           runs n frames (none once Application.Quit was called): pending scene loads asked
//                          for between frames, then FixedUpdate (once a frame), Update, coroutines,
//                          Invokes, LateUpdate, WaitForEndOfFrame, pending Destroys (OnDisable, OnDestroy),
//                          then the pending scene load or async activation.
//   RunUntil(cond, max)    runs frames until cond() holds (checked before each frame); true if it held.
//   SetBuildScenes(names)  the build's scene list (index = position); a scene not in it does not load.
//   SetSceneBuilder(name, build) / ClearSceneBuilders()
//                          build() runs when that scene loads, after the old scene's objects are destroyed
//                          and before OnLevelWasLoaded/sceneLoaded; it creates the scene's objects.
//   SetKey, SetAxis, SetMousePosition, SetMouseButton, SetJoystickNames
//                          input as the player would read it from the next frame on.
//   IsEditor, Platform     Application.isEditor / Application.platform.
//   QuitRequested          set by Application.Quit.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static readonly List<string> Log = new List<string>();

        static string s_Path = DefaultPath();

        static string DefaultPath()
        {
            string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
            if (!string.IsNullOrEmpty(env)) return env;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "JALVOTOR");
        }

        public static string PersistentDataPath
        {
            get => s_Path;
            set { s_Path = value; PlayerPrefs.Reload(); }
        }
        public static float DeltaTime { get; set; } = 1f / 60f;
        public static bool IsEditor { get; set; }
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool QuitRequested { get; internal set; }

        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Cursor.Reset();
            Physics.Reset();
            Application.Reset();
            UnityEngine.SceneManagement.SceneManager.ClearEvents();
            DeltaTime = 1f / 60f;
            IsEditor = false;
            Platform = RuntimePlatform.LinuxPlayer;
            QuitRequested = false;
            Log.Clear();
            PlayerPrefs.Reload();
            RenderSettings.ResetForHost();
        }

        public static void RunFrames(int n = 1)
        {
            if (Engine.s_InFrame) throw new InvalidOperationException("RunFrames was called from inside a frame.");
            for (int i = 0; i < n && !QuitRequested; i++) Engine.RunFrame();
        }

        public static bool RunUntil(Func<bool> condition, int maxFrames = 1000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                if (QuitRequested) return false;
                RunFrames(1);
            }
            return condition();
        }

        public static void SetBuildScenes(params string[] names)
        {
            Engine.s_BuildScenes.Clear();
            Engine.s_BuildScenes.AddRange(names);
        }
        public static void SetSceneBuilder(string sceneName, Action build) => Engine.s_Builders[sceneName] = build;
        public static void ClearSceneBuilders() => Engine.s_Builders.Clear();

        public static void SetKey(KeyCode key, bool held) => Input.SetKey(key, held);
        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
        public static void SetMousePosition(Vector3 p) => Input.SetMousePosition(p);
        public static void SetMouseButton(int button, bool held) => Input.SetKey(KeyCode.Mouse0 + button, held);
        public static void SetJoystickNames(params string[] names) => Input.s_Joysticks = (string[])(names ?? new string[0]).Clone();
    }
}
