// Stand-in for the engine's RenderSettings: the scene's fog and ambient light, kept as state
// (ambientLight is the same value as ambientSkyColor). Host-facing: ResetForHost() puts back the
// defaults of a new scene (EngineHost.Reset calls it).
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static Rendering.AmbientMode ambientMode { get; set; }
        public static float ambientIntensity { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static Color ambientLight { get => ambientSkyColor; set => ambientSkyColor = value; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }

        static RenderSettings() { ResetForHost(); }

        internal static void ResetForHost()
        {
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogStartDistance = 0f;
            fogEndDistance = 300f;
            ambientMode = Rendering.AmbientMode.Skybox;
            ambientIntensity = 1f;
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
            ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f, 1f);
            ambientGroundColor = new Color(0.047f, 0.043f, 0.035f, 1f);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
}
