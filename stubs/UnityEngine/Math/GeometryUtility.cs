// Stand-in for the engine's GeometryUtility: the six frustum planes of a perspective camera
// (normals pointing inwards) and the box-against-planes test.
namespace UnityEngine
{
    public static class GeometryUtility
    {
        // Order: left, right, bottom, top, near, far.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 pos = t.position;
            Quaternion rot = t.rotation;
            float tan = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), at = camera.aspect * tan;
            Vector3 fwd = rot * Vector3.forward;
            return new[]
            {
                new Plane(rot * new Vector3(1f, 0f, at), pos),
                new Plane(rot * new Vector3(-1f, 0f, at), pos),
                new Plane(rot * new Vector3(0f, 1f, tan), pos),
                new Plane(rot * new Vector3(0f, -1f, tan), pos),
                new Plane(fwd, pos + fwd * camera.nearClipPlane),
                new Plane(-fwd, pos + fwd * camera.farClipPlane),
            };
        }

        // False as soon as the box lies wholly behind one plane.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 n = p.normal, e = bounds.extents;
                float reach = System.Math.Abs(n.x) * e.x + System.Math.Abs(n.y) * e.y + System.Math.Abs(n.z) * e.z;
                if (p.GetDistanceToPoint(bounds.center) + reach < 0f) return false;
            }
            return true;
        }
    }
}
