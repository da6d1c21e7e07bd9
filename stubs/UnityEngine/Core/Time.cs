// Stand-in for the engine's Time: simulated time advanced by the frame loop by a fixed step
// (EngineHost.DeltaTime, or 1/captureFramerate when that is set); scaled time uses timeScale,
// unscaled time and realtimeSinceStartup use the step alone. FixedUpdate runs once a frame.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_Unscaled, s_FixedTime;
        static int s_Frame;
        internal static bool s_InFixed;

        internal static float Step => captureFramerate > 0 ? 1f / captureFramerate : EngineHost.DeltaTime;
        internal static void Advance() { s_Frame++; s_Time += Step * timeScale; s_Unscaled += Step; }
        internal static void AdvanceFixed() => s_FixedTime = s_Time;
        internal static void Reset()
        {
            s_Time = s_Unscaled = s_FixedTime = 0f;
            s_Frame = 0;
            s_InFixed = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
            captureFramerate = 0;
        }

        public static float time => s_InFixed ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : Step * timeScale;
        public static float unscaledDeltaTime => Step;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => s_Frame;
        public static float realtimeSinceStartup => s_Unscaled;
        public static int captureFramerate { get; set; }
    }
}
