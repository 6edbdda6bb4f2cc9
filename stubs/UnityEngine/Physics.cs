// Stand-in for the Unity engine: just enough physics for the scripts' hits and triggers on a flat world
// (ground at y = 0). Colliders are spheres, boxes or capsules; Raycast and OverlapSphere test them;
// a Rigidbody moves by its velocity with its constraints; overlaps with a trigger send OnTriggerEnter.
// There is no solver: bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names = new string[32];

        static LayerMask()
        {
            s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast"; s_Names[4] = "Water"; s_Names[5] = "UI";
        }

        /// <summary>Stand-in only: names a user layer, as the project's settings do.</summary>
        public static void SetLayerName(int layer, string name) { s_Names[layer] = name; }

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }

    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

        internal virtual float Radius { get { return 0.5f; } }

        internal virtual Vector3 Center { get { return transform.position; } }

        /// <summary>
        /// A cube around the bounding sphere, not Unity's tight world-space box.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Center, Vector3.one * Radius * 2f); } }

        /// <summary>The point of the collider nearest to p (p itself when inside).</summary>
        public virtual Vector3 ClosestPoint(Vector3 p)
        {
            var d = p - Center;
            return d.magnitude <= Radius ? p : Center + d.normalized * Radius;
        }

        /// <summary>Distance along the ray to the collider's surface, or -1.</summary>
        internal virtual float Intersect(Ray ray, out Vector3 normal)
        {
            var oc = ray.origin - Center;
            var b = Vector3.Dot(oc, ray.direction);
            var c = oc.sqrMagnitude - Radius * Radius;
            normal = Vector3.up;
            if (c > 0f && b > 0f) return -1f;
            var disc = b * b - c;
            if (disc < 0f) return -1f;
            // Clamped to 0, so an origin inside gives a hit at distance 0; Unity's raycasts do not
            // detect colliders that hold the origin. The box test starts tmin at 0 and does the
            // same.
            var t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
            normal = (ray.GetPoint(t) - Center).normalized;
            return t;
        }

        internal static float MaxScale(Transform t)
        {
            var s = t.lossyScale;
            return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override float Radius { get { return radius * MaxScale(transform); } }
        internal override Vector3 Center { get { return transform.TransformPoint(center); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>
        /// The capsule is treated as a sphere that encloses it, unlike Unity's true capsule shape.
        /// </summary>
        internal override float Radius { get { return Math.Max(radius, height / 2f) * MaxScale(transform); } }
        internal override Vector3 Center { get { return transform.TransformPoint(center); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override float Radius { get { return Vector3.Scale(size, transform.lossyScale).magnitude / 2f; } }
        internal override Vector3 Center { get { return transform.TransformPoint(center); } }

        public override Vector3 ClosestPoint(Vector3 p)
        {
            var local = transform.InverseTransformPoint(p) - center;
            var h = size * 0.5f;
            var clamped = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
            return transform.TransformPoint(clamped + center);
        }

        internal override float Intersect(Ray ray, out Vector3 normal)
        {
            var o = transform.InverseTransformPoint(ray.origin) - center;
            var d = transform.InverseTransformDirection(ray.direction);
            var s = transform.lossyScale;
            d = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            var h = size * 0.5f;
            float tmin = 0f, tmax = float.MaxValue;
            var axis = -1;
            for (var i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -h[i] || o[i] > h[i]) { normal = Vector3.up; return -1f; }
                    continue;
                }
                var t1 = (-h[i] - o[i]) / d[i];
                var t2 = (h[i] - o[i]) / d[i];
                if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { normal = Vector3.up; return -1f; }
            }
            var n = Vector3.zero;
            if (axis >= 0) n[axis] = -Math.Sign(d[axis]);
            normal = transform.TransformDirection(n).normalized;
            var world = transform.TransformPoint(o + d * tmin + center);
            return Vector3.Distance(ray.origin, world);
        }
    }

    /// <summary>
    /// Acts as a box here, where Unity uses the mesh's own shape.
    /// </summary>
    public class MeshCollider : BoxCollider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>
        /// Moves the transform at once; Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = Constrain(transform.position, position); }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Velocity changes at once here, while Unity applies added forces in the next physics
            // step.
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
        /// upwardsModifier is ignored; Unity uses it to shift the apparent explosion point so that
        /// bodies are lifted.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            var d = transform.position - explosionPosition;
            if (d.magnitude > explosionRadius) return;
            AddForce(d.normalized * explosionForce * (1f - d.magnitude / Math.Max(explosionRadius, 1e-3f)), mode);
        }

        Vector3 Constrain(Vector3 from, Vector3 to)
        {
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) to.x = from.x;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) to.y = from.y;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) to.z = from.z;
            return to;
        }

        /// <summary>
        /// Only linear motion is simulated, with no angular velocity, so rotation constraints have
        /// no effect.
        /// </summary>
        internal void Simulate(float dt)
        {
            if (isKinematic) return;
            var v = velocity;
            if (useGravity) v += Physics.gravity * dt;
            if (drag > 0f) v *= Math.Max(0f, 1f - drag * dt);
            var p = Constrain(transform.position, transform.position + v * dt);
            if (useGravity && p.y < 0f && (constraints & RigidbodyConstraints.FreezePositionY) == 0)
            {
                p.y = 0f;
                if (v.y < 0f) v.y = 0f;
            }
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            velocity = v;
            transform.position = p;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = ~0;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (var go in EngineLoop.LiveObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.m_Components) if (c is Collider col && col.enabled && !col.m_Destroyed) yield return col;
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(origin, direction, out _); }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(origin, direction, out _, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            var best = float.MaxValue;
            foreach (var c in Colliders(layerMask))
            {
                if (c.isTrigger && !queriesHitTriggers) continue;
                var t = c.Intersect(ray, out var normal);
                if (t < 0f || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = normal, distance = t, collider = c };
            }
            return best < float.MaxValue;
        }

        /// <summary>
        /// Unlike Raycast here and Unity's RaycastAll, triggers are hit whatever queriesHitTriggers
        /// says; results are sorted by distance, where Unity gives no order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(layerMask))
            {
                var t = c.Intersect(ray, out var normal);
                if (t >= 0f && t <= maxDistance) hits.Add(new RaycastHit { point = ray.GetPoint(t), normal = normal, distance = t, collider = c });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>
        /// Triggers are always included, unlike Unity, which honours queriesHitTriggers.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return Colliders(layerMask).Where(c => (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }

        static bool Overlap(Collider a, Collider b)
        {
            var p = b.ClosestPoint(a.Center);
            return (a.ClosestPoint(p) - p).sqrMagnitude <= 1e-6f || (p - a.Center).magnitude <= a.Radius;
        }

        /// <summary>One fixed step: bodies move by their velocity, then new overlaps with a trigger are reported.</summary>
        internal static void Simulate(float dt)
        {
            foreach (var go in EngineLoop.LiveObjects().ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_Components.ToArray()) if (c is Rigidbody rb && !rb.m_Destroyed) rb.Simulate(dt);
            }
            var all = Colliders(AllLayers).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < all.Length; i++)
            {
                for (var j = i + 1; j < all.Length; j++)
                {
                    var a = all[i]; var b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    var ra = a.attachedRigidbody; var rbb = b.attachedRigidbody;
                    if (ra == null && rbb == null) continue;
                    if (ra != null && ra == rbb) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (s_Touching.Contains((a, b))) continue;
                    // Only OnTriggerEnter is sent; Unity also sends OnTriggerStay, OnTriggerExit
                    // and the OnCollision messages.
                    SendTrigger(a, b);
                    SendTrigger(b, a);
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        static void SendTrigger(Collider self, Collider other)
        {
            if (self == null || other == null) return;
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.isActiveAndEnabled && EngineLoop.Has(mb, "OnTriggerEnter")) EngineLoop.Call(mb, "OnTriggerEnter", other);
        }
    }
}
