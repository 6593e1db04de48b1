// Stand-in for Unity's 3D and 2D physics. Colliders and rigidbodies keep their settings;
// Physics.Raycast and SphereCastAll test the ray against the active, enabled box, sphere and mesh
// colliders; a CharacterController's Move moves its transform and stands it on the collider below.
// There is no solver: triggers and collisions are sent by the host, and a Rigidbody keeps its
// velocity and the forces added to it without moving.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
        FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        // The nearest entry of a ray (normalized direction) swept with a sphere of the given radius.
        internal virtual bool Cast(Vector3 origin, Vector3 dir, float radius, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            return false;
        }
        internal virtual bool Overlaps(Vector3 p, float radius) { return false; }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
        internal static float MaxAbs(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        Vector3 HalfExtents { get { return Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f; } }
        public override Bounds bounds
        {
            get
            {
                Vector3 h = HalfExtents;
                Quaternion q = transform.rotation;
                Vector3 e = Abs(q * new Vector3(h.x, 0, 0)) + Abs(q * new Vector3(0, h.y, 0)) + Abs(q * new Vector3(0, 0, h.z));
                return new Bounds(transform.TransformPoint(center), e * 2f);
            }
        }
        // Slab test in the box's own (rotated, world-sized) frame; a sphere cast grows the box by its radius.
        internal override bool Cast(Vector3 origin, Vector3 dir, float radius, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            Quaternion q = transform.rotation, inv = Quaternion.Inverse(q);
            Vector3 o = inv * (origin - transform.TransformPoint(center)), d = inv * dir;
            Vector3 h = HalfExtents + Vector3.one * radius;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -h[i] || o[i] > h[i]) return false;
                    continue;
                }
                float t0 = (-h[i] - o[i]) / d[i], t1 = (h[i] - o[i]) / d[i];
                if (t0 > t1) { float tmp = t0; t0 = t1; t1 = tmp; }
                if (t0 > tMin) { tMin = t0; axis = i; }
                if (t1 < tMax) tMax = t1;
                if (tMin > tMax || tMax < 0f) return false;
            }
            if (tMin < 0f || axis < 0) return false;
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            distance = tMin; normal = q * n;
            return true;
        }
        internal override bool Overlaps(Vector3 p, float radius)
        {
            Vector3 o = Quaternion.Inverse(transform.rotation) * (p - transform.TransformPoint(center)), h = HalfExtents;
            Vector3 clamped = new Vector3(Mathf.Clamp(o.x, -h.x, h.x), Mathf.Clamp(o.y, -h.y, h.y), Mathf.Clamp(o.z, -h.z, h.z));
            return (o - clamped).sqrMagnitude <= radius * radius;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        float WorldRadius { get { return radius * MaxAbs(transform.lossyScale); } }
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2f); } }
        internal override bool Cast(Vector3 origin, Vector3 dir, float castRadius, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            Vector3 c = transform.TransformPoint(center), oc = origin - c;
            float r = WorldRadius + castRadius;
            float b = Vector3.Dot(oc, dir), cc = Vector3.Dot(oc, oc) - r * r;
            if (cc <= 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            distance = t; normal = (origin + dir * t - c) / r;
            return true;
        }
        internal override bool Overlaps(Vector3 p, float castRadius)
        {
            float r = WorldRadius + castRadius;
            return (p - transform.TransformPoint(center)).sqrMagnitude <= r * r;
        }
    }

    /// <summary>
    /// Raycasts and sphere casts never hit a capsule in this stub, since it keeps the base Cast
    /// that returns false, and its bounds are a zero-size box at the transform position; Unity
    /// tests and bounds the real capsule shape.
    /// </summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
        public override Bounds bounds { get { return sharedMesh == null ? base.bounds : Renderer.WorldBounds(transform, sharedMesh.bounds); } }
        // Tests the ray against the mesh's triangles (both faces); a sphere cast is treated as a ray.
        internal override bool Cast(Vector3 origin, Vector3 dir, float radius, out float distance, out Vector3 normal)
        {
            distance = float.PositiveInfinity; normal = Vector3.zero;
            if (sharedMesh == null) return false;
            Vector3[] v = sharedMesh.vertices;
            int[] tri = sharedMesh.triangles;
            for (int i = 0; i + 2 < tri.Length; i += 3)
            {
                Vector3 a = transform.TransformPoint(v[tri[i]]), b = transform.TransformPoint(v[tri[i + 1]]), c = transform.TransformPoint(v[tri[i + 2]]);
                Vector3 e1 = b - a, e2 = c - a, p = Vector3.Cross(dir, e2);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1e-9f) continue;
                Vector3 s = origin - a;
                float u = Vector3.Dot(s, p) / det;
                if (u < 0f || u > 1f) continue;
                Vector3 qv = Vector3.Cross(s, e1);
                float w = Vector3.Dot(dir, qv) / det;
                if (w < 0f || u + w > 1f) continue;
                float t = Vector3.Dot(e2, qv) / det;
                if (t < 0f || t >= distance) continue;
                Vector3 n = Vector3.Cross(e1, e2).normalized;
                distance = t; normal = Vector3.Dot(n, dir) > 0f ? -n : n;
            }
            return !float.IsPositiveInfinity(distance);
        }
    }

    public class WheelCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        /// <summary>
        /// Gives only the center point and the steer turn in this stub, with no suspension travel
        /// or wheel spin, unlike Unity, whose pose includes both.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.TransformPoint(center);
            quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f);
        }
    }

    /// <summary>
    /// Physics queries pass through the controller itself in this stub, as it keeps the base Cast
    /// that returns false; Unity's raycasts hit its capsule.
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float stepOffset { get; set; } = 0.3f;
        public bool isGrounded { get; private set; }
        Vector3 lastPosition;
        float floor;
        bool placed;

        // The controller walks through walls, but lands on the nearest solid collider under it; with
        // none under it, it stands on the height it was last grounded or placed at.
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            Vector3 start = transform.position;
            if (!placed || start != lastPosition) { floor = start.y; placed = true; }
            Vector3 target = start + motion;
            float feet = (center.y - height * 0.5f) * transform.lossyScale.y;
            float ground = floor;
            var below = Physics.Cast(new Ray(new Vector3(target.x, start.y + feet + stepOffset, target.z), Vector3.down), 0f,
                float.PositiveInfinity, Physics.AllLayers, QueryTriggerInteraction.Ignore, false)
                .Where(h => !h.collider.transform.IsChildOf(transform)).ToList();
            if (below.Count > 0) ground = below[0].point.y - feet;
            isGrounded = target.y <= ground + 1e-4f;
            if (isGrounded) { target.y = ground; floor = ground; }
            transform.position = target;
            lastPosition = target;
            // Only Below or None comes back in this stub; Unity also reports Sides and Above when
            // the move runs into something.
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = Frozen(value); } }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        Vector3 Frozen(Vector3 v)
        {
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            return v;
        }
        // The force changes the velocity at once, as one physics step would.
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        /// <summary>
        /// Sets the transform at once in this stub, unlike Unity, which moves the body during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
    public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }

    // What OnCollisionEnter and the like receive; the host makes one for the collider it reports.
    public class Collision
    {
        public Collision(Collider collider) : this(collider, Vector3.zero) { }
        public Collision(Collider collider, Vector3 relativeVelocity) { this.collider = collider; this.relativeVelocity = relativeVelocity; }
        public Collider collider { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Collider == null ? null : m_Collider.attachedRigidbody; } }
        public Transform transform
        {
            get
            {
                if (m_Collider == null) return null;
                Rigidbody rb = rigidbody;
                return rb != null ? rb.transform : m_Collider.transform;
            }
        }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
        /// <summary>
        /// Only the built-in names in the table resolve in this stub; any other name gives -1,
        /// where Unity also resolves the layers named in the project's settings.
        /// </summary>
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;
        internal static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); queriesHitTriggers = true; }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask, queryTriggerInteraction);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default(RaycastHit);
            if (direction.sqrMagnitude < 1e-12f) return false;
            List<RaycastHit> hits = Cast(new Ray(origin, direction), 0f, maxDistance, layerMask, queryTriggerInteraction, false);
            if (hits.Count == 0) return false;
            hitInfo = hits[0];
            return true;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out RaycastHit hit, maxDistance, layerMask, queryTriggerInteraction);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // Unity leaves the order of these hits undefined; in this stub Cast returns them
            // sorted by distance.
            return Cast(ray, radius, maxDistance, layerMask, queryTriggerInteraction, true).ToArray();
        }

        // Every hit along the ray within maxDistance, nearest first. A sphere cast (radius > 0) also
        // reports the colliders it overlaps at the start, at distance 0, as Unity does.
        internal static List<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q, bool overlaps)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            var hits = new List<RaycastHit>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || col.destroyed || !col.enabled || (col.isTrigger && !triggers)) continue;
                    if (col.Cast(ray.origin, ray.direction, radius, out float d, out Vector3 n))
                    {
                        if (d <= maxDistance) hits.Add(new RaycastHit { m_Collider = col, point = ray.GetPoint(d) - n * radius, normal = n, distance = d });
                    }
                    else if (overlaps && col.Overlaps(ray.origin, radius))
                        hits.Add(new RaycastHit { m_Collider = col, point = Vector3.zero, normal = -ray.direction, distance = 0f });
                }
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

    }
}
