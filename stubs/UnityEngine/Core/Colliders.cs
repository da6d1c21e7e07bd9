// Stand-in for the engine's colliders, CharacterController and Rigidbody: a collider's world
// bounds come from its shape and its transform (an axis-aligned box), for the physics queries.
// CharacterController.Move moves the transform and stands it on the top of a collider it would
// sink into; Rigidbody keeps its state (MovePosition/MoveRotation move the transform).
using System;

namespace UnityEngine
{
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        /// <summary>
        /// Uses the world box from bounds, so for spheres and capsules the point lies on that box,
        /// not on the real shape as in Unity.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Cast(ray.origin, ray.direction.normalized, maxDistance, out hitInfo);

        // A ray that starts inside the box does not hit it, as with the engine's convex shapes.
        internal bool Cast(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            Bounds b = bounds;
            if (b.Contains(origin) || !b.IntersectRay(new Ray(origin, dir), out float d) || d > maxDistance) return false;
            Vector3 p = origin + dir * d, rel = p - b.center, e = b.extents;
            float ax = e.x > 0f ? Math.Abs(rel.x) / e.x : 0f, ay = e.y > 0f ? Math.Abs(rel.y) / e.y : 0f, az = e.z > 0f ? Math.Abs(rel.z) / e.z : 0f;
            Vector3 n = ax >= ay && ax >= az ? new Vector3(Math.Sign(rel.x), 0f, 0f) : ay >= az ? new Vector3(0f, Math.Sign(rel.y), 0f) : new Vector3(0f, 0f, Math.Sign(rel.z));
            hit = new RaycastHit { point = p, normal = n, distance = d, collider = this };
            return true;
        }

        // The world box around a local box turned and scaled with the transform.
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 h = size * 0.5f, lo = Vector3.zero, hi = Vector3.zero;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = t.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z));
                if (i == 0) { lo = hi = p; continue; }
                lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
            }
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }

        internal static Vector3 CapsuleSize(float radius, float height, int direction)
        {
            float d = radius * 2f, l = Math.Max(height, d);
            return direction == 0 ? new Vector3(l, d, d) : direction == 2 ? new Vector3(d, d, l) : new Vector3(d, l, d);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => WorldBox(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public override Bounds bounds => WorldBox(center, CapsuleSize(radius, height, direction));
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float skinWidth { get; set; } = 0.08f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        public override Bounds bounds => WorldBox(center, CapsuleSize(radius, height, 1));

        /// <summary>
        /// Unlike Unity, nothing blocks sideways or upward motion, and there is no slope or step
        /// handling: the move is applied whole, then the body is only lifted onto tops it sinks
        /// into, so the flags are only Below or None.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Transform t = transform;
            Vector3 start = t.position;
            float bottom = bounds.min.y;
            t.position = start + motion;
            bool grounded = false;
            Bounds me = bounds;
            foreach (Collider c in Physics.Colliders(Physics.AllLayers, QueryTriggerInteraction.Ignore))
            {
                if (ReferenceEquals(c, this)) continue;
                Bounds o = c.bounds;
                bool across = me.min.x < o.max.x && me.max.x > o.min.x && me.min.z < o.max.z && me.max.z > o.min.z;
                if (!across || o.max.y > bottom + skinWidth || o.max.y < me.min.y - skinWidth) continue;
                if (o.max.y > me.min.y) { t.position += new Vector3(0f, o.max.y - me.min.y, 0f); me = bounds; }
                grounded = true;
            }
            float dt = Time.deltaTime;
            velocity = dt > 0f ? (t.position - start) / dt : Vector3.zero;
            isGrounded = grounded;
            collisionFlags = grounded ? CollisionFlags.Below : CollisionFlags.None;
            return collisionFlags;
        }
    }

    /// <summary>
    /// Holds values only: velocity and gravity move nothing, unlike Unity's physics, and
    /// MovePosition and MoveRotation set the transform at once rather than at the next physics
    /// step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }
}
