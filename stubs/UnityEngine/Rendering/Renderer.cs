// Stand-in for the engine's renderers: nothing is drawn; they keep their state.
// - material/materials hand out per-renderer copies of the materials on first read, as the engine
//   does (a renderer with no material gets a blank placeholder from `material`); the array that
//   `materials` returns is a copy, so a change to it counts only once it is assigned back.
// - bounds: a unit cube centred on the transform, scaled and turned with it.
// - isVisible: enabled, active, and inside the frustum (and the layer cull distance) of an enabled
//   camera. The host may force it with SetVisibleForHost(true/false) and go back with null.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool? m_HostVisible;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material { name = "Default-Material", m_Owner = this } };
                return Own(0);
            }
        }

        public Material[] materials
        {
            get
            {
                var copy = new Material[m_Materials.Length];
                for (int i = 0; i < copy.Length; i++) copy[i] = Own(i);
                return copy;
            }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // A slot's material becomes this renderer's own copy unless it already is one.
        Material Own(int i)
        {
            Material m = m_Materials[i];
            if (m is null || m.m_Owner == this) return m;
            m = new Material(m) { name = m.name + " (Instance)", m_Owner = this };
            return m_Materials[i] = m;
        }

        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
                Quaternion q = transform.rotation;
                Vector3 ax = q * new Vector3(s.x * 0.5f, 0f, 0f), ay = q * new Vector3(0f, s.y * 0.5f, 0f), az = q * new Vector3(0f, 0f, s.z * 0.5f);
                var e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(transform.position, e * 2f);
            }
        }

        public bool isVisible
        {
            get
            {
                if (m_HostVisible.HasValue) return m_HostVisible.Value;
                if (!enabled || !gameObject.activeInHierarchy) return false;
                Bounds b = bounds;
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c != null && c.isActiveAndEnabled && c.Sees(b, gameObject.layer)) return true;
                return false;
            }
        }

        // Host-facing: force isVisible (true/false), or null to compute it from the cameras again.
        public void SetVisibleForHost(bool? visible) { m_HostVisible = visible; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }
}
