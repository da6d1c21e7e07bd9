// Stand-in for the engine's UI graphics (UnityEngine.UI Graphic, Text, Image, RawImage) and the raycaster that
// lets pointers reach them. Nothing is drawn: each keeps its state (colour, text, sprite, texture, enabled) for
// the game's code and the host to read.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    /// <summary>Only its enabled state is kept: no pointer is cast here.</summary>
    public class GraphicRaycaster : MonoBehaviour { }
}
