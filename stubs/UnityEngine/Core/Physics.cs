// Stand-in for the engine's physics queries: Raycast, Linecast, OverlapCapsule and the like
// test the world bounds (axis-aligned boxes) of the enabled colliders on active objects, honouring
// layer masks and triggers. Nothing is simulated: rigidbodies keep their state, and contacts
// (OnTrigger*/OnCollision*) are sent by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// This gives the collider's own transform; Unity gives the transform of the attached
        /// Rigidbody when there is one.
        /// </summary>
        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>
    /// Unity's LayerMask also has GetMask(params string[]), which this stub lacks.
    /// </summary>
    public struct LayerMask
    {
        // The built-in layers and the project's own (user layers start at 8).
        static readonly string[] s_Names = {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Clip60", "Clip90", "Clip120", "Clip170", "ShortClip", "scanCamera" };

        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_Names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < s_Names.Length ? s_Names[layer] : "";
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider, float separation = 0f)
        {
            this.point = point; this.normal = normal; this.thisCollider = thisCollider; this.otherCollider = otherCollider; this.separation = separation;
        }
        public Vector3 point { get; }
        public Vector3 normal { get; }
        public Collider thisCollider { get; }
        public Collider otherCollider { get; }
        public float separation { get; }
    }

    // Built by the host for the OnCollision* messages it sends.
    public class Collision
    {
        public Collision() { contacts = new ContactPoint[0]; }
        public Collision(Collider collider, Vector3 relativeVelocity, params ContactPoint[] contacts)
        {
            this.collider = collider; this.relativeVelocity = relativeVelocity; this.contacts = contacts ?? new ContactPoint[0];
        }
        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;
        internal static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); queriesHitTriggers = true; }

        // The enabled colliders on active objects that the mask and trigger setting let through.
        internal static List<Collider> Colliders(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            var r = new List<Collider>();
            foreach (GameObject go in Engine.s_Objects)
            {
                if (go.m_Destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is Collider col && !col.m_Destroyed && col.enabled && (triggers || !col.isTrigger)) r.Add(col);
            }
            return r;
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return hits;
            foreach (Collider c in Colliders(layerMask, q))
                if (c.Cast(origin, d, maxDistance, out RaycastHit h)) hits.Add(h);
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction).Count > 0;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(start, end - start, (end - start).magnitude, layerMask, queryTriggerInteraction);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, queryTriggerInteraction);

        // The capsule is tested as spheres along its segment, no more than half a radius apart.
        public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var r = new List<Collider>();
            float len = (point1 - point0).magnitude;
            // Unity tests the capsule exactly, but here the sample count is capped at 1000. A
            // capsule 100 long with radius 0.01 would need 100 / 0.005 = 20000 steps but gets
            // 1000, so samples lie 0.1 apart while each sphere spans only 0.02, and a box lying
            // between two samples can be missed.
            int steps = radius > 0f ? Math.Min(1000, (int)Math.Ceiling(len / (radius * 0.5f))) : 1;
            float r2 = radius * radius;
            foreach (Collider c in Colliders(layerMask, queryTriggerInteraction))
            {
                Bounds b = c.bounds;
                for (int i = 0; i <= steps; i++)
                {
                    Vector3 p = Vector3.Lerp(point0, point1, steps == 0 ? 0f : (float)i / steps);
                    if ((b.ClosestPoint(p) - p).sqrMagnitude <= r2) { r.Add(c); break; }
                }
            }
            return r.ToArray();
        }
    }
}
