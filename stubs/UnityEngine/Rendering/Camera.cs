// Stand-in for the engine's Camera: nothing is rendered. A perspective pinhole camera at its
// transform, looking along its forward axis, over the whole screen (Screen.width x Screen.height):
// WorldToScreenPoint and ScreenPointToRay project through it, GeometryUtility takes its frustum, and
// renderers ask it whether they are in view (frustum and per-layer cull distances).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

        // One distance per layer; 0 leaves the layer at the far clip plane.
        float[] m_LayerCullDistances = new float[32];
        public float[] layerCullDistances
        {
            get => (float[])m_LayerCullDistances.Clone();
            set { m_LayerCullDistances = new float[32]; if (value != null) System.Array.Copy(value, m_LayerCullDistances, System.Math.Min(32, value.Length)); }
        }

        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
        float TanHalfFov => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        // x, y in pixels from the bottom-left corner; z is the depth in world units in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float t = TanHalfFov, z = v.z == 0f ? 1e-6f : v.z;
            float nx = v.x / (z * t * aspect), ny = v.y / (z * t);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, v.z);
        }

        // From the near plane through the pixel (z ignored).
        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = TanHalfFov;
            var d = new Vector3((position.x / Screen.width * 2f - 1f) * t * aspect, (position.y / Screen.height * 2f - 1f) * t, 1f);
            Quaternion q = transform.rotation;
            return new Ray(transform.position + q * (d * nearClipPlane), q * d);
        }

        internal bool Sees(Bounds b, int layer)
        {
            float cull = layer >= 0 && layer < 32 ? m_LayerCullDistances[layer] : 0f;
            if (cull > 0f && Vector3.Distance(transform.position, b.ClosestPoint(transform.position)) > cull) return false;
            return GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(this), b);
        }
    }
}
