// Stand-in for Unity's physics (no physics engine here): colliders as boxes and spheres, raycasts,
// trigger messages each fixed step, and gravity for a non-kinematic Rigidbody.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField]
        bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        internal virtual bool Raycast(Ray ray, out float distance)
        {
            // Tests the axis-aligned box around the collider, so a rotated BoxCollider is hit
            // anywhere in its enclosing box, unlike Unity, which tests the rotated box itself.
            return WorldBounds().IntersectRay(ray, out distance);
        }

        internal bool Live
        {
            get { return IsAlive && m_Enabled && gameObject.Live; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds()
        {
            Vector3 h = size * 0.5f;
            Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            }
            return b;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override Bounds WorldBounds()
        {
            float r = WorldRadius;
            return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
        }

        internal override bool Raycast(Ray ray, out float distance)
        {
            Vector3 oc = ray.origin - transform.TransformPoint(center);
            float r = WorldRadius;
            float b = Vector3.Dot(oc, ray.direction);
            float c = Vector3.Dot(oc, oc) - r * r;
            float disc = b * b - c;
            distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0f));
            return disc >= 0f && c > 0f && distance >= 0f;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders()
        {
            return GameObject.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, DefaultRaycastLayers);
        }

        // Every enabled collider on the ray within maxDistance whose layer is in the mask, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                float d;
                // A ray that starts inside a collider does not hit it.
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out d) && d >= 0f && d <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // One fixed step: gravity, then OnTriggerEnter/Stay/Exit for overlapping pairs where one side has a Rigidbody and one is a trigger.
        internal static void Step(float dt)
        {
            List<Collider> all = Colliders().ToList();
            foreach (Rigidbody rb in all.Select(c => c.attachedRigidbody).Where(r => r != null).Distinct())
            {
                // The body only falls: nothing stops it at other colliders and no OnCollision
                // messages are sent, unlike Unity, where solid colliders block it.
                if (!rb.isKinematic && rb.useGravity)
                {
                    rb.velocity += gravity * dt;
                    rb.transform.position += rb.velocity * dt;
                }
            }
            var bounds = all.ToDictionary(c => c, c => c.WorldBounds());
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all.Where(c => c.attachedRigidbody != null))
            {
                foreach (Collider b in all)
                {
                    if (a == b || (!a.isTrigger && !b.isTrigger) || a.attachedRigidbody == b.attachedRigidbody)
                    {
                        continue;
                    }
                    if (b.attachedRigidbody != null && a.GetInstanceID() > b.GetInstanceID())
                    {
                        continue;
                    }
                    // Overlap is judged on axis-aligned bounds, so spheres and rotated boxes touch
                    // sooner than in Unity, which uses their real shapes.
                    if (bounds[a].Intersects(bounds[b]))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in now)
            {
                string message = s_contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Notify(pair, message);
            }
            foreach (var pair in s_contacts)
            {
                // A pair that stops overlapping because a collider was disabled or its object
                // deactivated still gets OnTriggerExit here, unlike Unity, which sends no exit in
                // that case.
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                {
                    Notify(pair, "OnTriggerExit");
                }
            }
            s_contacts = now;
        }

        static void Notify((Collider, Collider) pair, string message)
        {
            Send(pair.Item1, pair.Item2, message);
            Send(pair.Item2, pair.Item1, message);
        }

        static void Send(Collider self, Collider other, string message)
        {
            if (!self || !other)
            {
                return;
            }
            foreach (MonoBehaviour mb in self.GetComponents<MonoBehaviour>())
            {
                if (mb.IsAlive && mb.gameObject.Live)
                {
                    Messages.Send(mb, message, other);
                }
            }
        }
    }
}
