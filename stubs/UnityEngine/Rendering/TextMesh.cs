// Stand-in for the engine's TextMesh: 3D text that is not drawn here; it keeps its text.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
