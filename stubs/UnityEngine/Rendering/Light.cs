// Stand-in for the engine's Light: no light is cast; it keeps its colour, intensity, shadows and flare.
namespace UnityEngine
{
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public class Flare : Object { }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public LightShadows shadows { get; set; } = LightShadows.None;
        public Flare flare { get; set; }
    }
}
