// Stand-in for the engine's Screen, Cursor and SystemInfo: state only (a 1920x1080 screen by
// default with a short list of resolutions); nothing is shown.
using System;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        static readonly int[,] s_Sizes = { { 1024, 768 }, { 1280, 720 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 } };

        internal static void Reset() { width = 1920; height = 1080; fullScreen = true; }

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static Resolution[] resolutions
        {
            get
            {
                var r = new Resolution[s_Sizes.GetLength(0)];
                for (int i = 0; i < r.Length; i++) r[i] = new Resolution { width = s_Sizes[i, 0], height = s_Sizes[i, 1], refreshRate = 60 };
                return r;
            }
        }
        public static void SetResolution(int width, int height, bool fullscreen) => SetResolution(width, height, fullscreen, 0);
        /// <summary>
        /// The preferred refresh rate is ignored and the new width and height apply immediately,
        /// each clamped to at least 1, whereas Unity performs the switch only when the current
        /// frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = Math.Max(1, width);
            Screen.height = Math.Max(1, height);
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Cursor
    {
        internal static Texture2D s_Texture;
        internal static Vector2 s_Hotspot;

        internal static void Reset() { visible = true; lockState = CursorLockMode.None; s_Texture = null; s_Hotspot = Vector2.zero; }

        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { s_Texture = texture; s_Hotspot = hotspot; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The shader level is fixed at 50 here, while Unity reports the level the graphics device
        /// supports.
        /// </summary>
        public static int graphicsShaderLevel => 50;
        public static bool supportsImageEffects => true;
    }
}
