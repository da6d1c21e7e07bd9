// Stand-in for the engine's Material and Shader: no shader runs. A material keeps its named
// colours, floats and textures in dictionaries ("_Color" is `color`, "_MainTex" is `mainTexture`).
// Shader.Find gives a placeholder shader of that name (missing art is blank); every shader is supported.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Shader m_Shader;
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        int m_RenderQueue = -1;
        internal Renderer m_Owner; // the renderer whose own copy this is, if any

        internal Material() { }
        public Material(Shader shader) { m_Shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            name = source.name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_RenderQueue = source.m_RenderQueue;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => m_Textures.TryGetValue("_MainTex", out Texture t) ? t : null; set => m_Textures["_MainTex"] = value; }
        // -1 means "the shader's queue"; the placeholder shaders all sit in the geometry queue (2000).
        public int renderQueue { get => m_RenderQueue < 0 ? 2000 : m_RenderQueue; set => m_RenderQueue = value; }

        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : (name == "_Color" ? Color.white : Color.clear);
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out float f) ? f : 0f;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public bool isSupported => true;
    }
}
