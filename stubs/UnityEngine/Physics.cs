// Stand-in for the engine's physics: colliders, rigidbodies, ray and sphere casts, and contact callbacks, plain and analytic with no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    public struct LayerMask
    {
        private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The Rigidbody on this object or the nearest parent that has one.
        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center = new Vector3(0f, 0f, 0f);
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center = new Vector3(0f, 0f, 0f);
        public float radius = 0.5f;
    }

    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center = new Vector3(0f, 0f, 0f);
        public float height = 2f;
        public float radius = 0.5f;
    }

    public sealed class MeshCollider : Collider
    {
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public bool freezeRotation;

        // The sum of the forces added since the last fixed step, which applies and clears it.
        internal Vector3 pendingForce;

        public void AddForce(Vector3 force)
        {
            pendingForce += force;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public class Collision
    {
        private readonly Collider m_Collider;

        internal Collision(Collider collider)
        {
            m_Collider = collider;
        }

        public Collider collider
        {
            get { return m_Collider; }
        }
    }

    public static class Physics
    {
        // Every layer but "Ignore Raycast" (2).
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// Gravity is a fixed read-only field in this stub, unlike the engine, where
        /// Physics.gravity is a property that scripts can set.
        /// </summary>
        public static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        #region Simulation
        // A touching pair from the last step and whether it was a trigger contact.
        sealed class Contact
        {
            public Collider a, b;
            public bool trigger;
        }

        static List<Contact> s_Contacts = new List<Contact>();

        internal static void Reset()
        {
            s_Contacts.Clear();
        }

        // One fixed step: moves the bodies, then raises Enter, Stay and Exit for the pairs that touch.
        internal static void Simulate(float step)
        {
            foreach (Rigidbody body in Engine.FindAll<Rigidbody>())
            {
                Vector3 force = body.pendingForce;
                body.pendingForce = Vector3.zero;
                if (body.isKinematic) continue;
                // Unit mass: a force adds force * step to the velocity.
                body.velocity += ((body.useGravity ? gravity : Vector3.zero) + force) * step;
                Transform t = body.transform;
                // Only the position is moved here: angularVelocity is never applied and nothing
                // stops a body at another collider. In the engine, the rotation is integrated as
                // well and the contacts push the bodies apart.
                t.position += body.velocity * step;
            }

            var colliders = new List<Collider>();
            foreach (Collider c in Engine.FindAll<Collider>())
            {
                if (c.enabled) colliders.Add(c);
            }
            var touching = new List<Contact>();
            // Every pair of enabled colliders is tested, whatever their layers, unlike the engine,
            // where the layer collision matrix can leave pairs of layers out.
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    // Triggers need a body on either side; collisions need one that is not kinematic.
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool live = trigger ? ra != null || rb != null : (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
                    if (live && Overlap(a, b)) touching.Add(new Contact { a = a, b = b, trigger = trigger });
                }
            }

            List<Contact> last = s_Contacts;
            s_Contacts = touching;
            foreach (Contact c in touching)
            {
                bool stay = last.Exists(o => ReferenceEquals(o.a, c.a) && ReferenceEquals(o.b, c.b));
                Send(c, stay ? "Stay" : "Enter");
            }
            foreach (Contact c in last)
            {
                // As in the engine, a collider disabled, deactivated or destroyed while touching sends no Exit.
                if (touching.Exists(o => ReferenceEquals(o.a, c.a) && ReferenceEquals(o.b, c.b))) continue;
                if (Usable(c.a) && Usable(c.b)) Send(c, "Exit");
            }
        }

        static bool Usable(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        static void Send(Contact c, string phase)
        {
            Send(c.a, c.b, (c.trigger ? "OnTrigger" : "OnCollision") + phase, c.trigger);
            Send(c.b, c.a, (c.trigger ? "OnTrigger" : "OnCollision") + phase, c.trigger);
        }

        // The collider's object and its body's object hear it, disabled scripts included, as in the engine.
        static void Send(Collider self, Collider other, string message, bool trigger)
        {
            object argument = trigger ? (object)other : new Collision(other);
            var receivers = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) receivers.Add(body.gameObject);
            foreach (GameObject go in receivers)
            {
                foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>()) Engine.Invoke(script, message, argument);
            }
        }
        #endregion

        #region Shapes
        // Every collider is a box core (centre, rotation, half size) grown by a radius: a box has
        // radius 0, a sphere a core of no size, a capsule a core that is a segment along its axis.
        struct Shape
        {
            public Vector3 center, half;
            public Quaternion rotation;
            public float radius;
            public bool box;
        }

        static bool GetShape(Collider c, out Shape s)
        {
            Transform t = c.transform;
            Vector3 ls = t.lossyScale;
            Vector3 scale = new Vector3(Mathf.Abs(ls.x), Mathf.Abs(ls.y), Mathf.Abs(ls.z));
            s = new Shape { rotation = t.rotation };
            switch (c)
            {
                case BoxCollider box:
                    s.box = true;
                    s.center = t.TransformPoint(box.center);
                    s.half = Vector3.Scale(box.size, scale) * 0.5f;
                    s.half = new Vector3(Mathf.Abs(s.half.x), Mathf.Abs(s.half.y), Mathf.Abs(s.half.z));
                    return true;
                case SphereCollider sphere:
                    s.center = t.TransformPoint(sphere.center);
                    s.radius = Mathf.Abs(sphere.radius) * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
                    return true;
                case CapsuleCollider capsule:
                    s.center = t.TransformPoint(capsule.center);
                    s.radius = Mathf.Abs(capsule.radius) * Mathf.Max(scale.x, scale.z);
                    // The core segment always runs along local Y in this stub, unlike the engine's
                    // CapsuleCollider, whose direction can also be X or Z.
                    s.half = Vector3.up * Mathf.Max(0f, Mathf.Abs(capsule.height) * scale.y * 0.5f - s.radius);
                    return true;
            }
            // A MeshCollider, or any other collider shape, has no shape here. It therefore never
            // overlaps anything and no cast ever hits it, unlike the engine, where mesh colliders
            // collide and can be hit.
            return false;
        }

        static Vector3 Axis(int k)
        {
            return k == 0 ? Vector3.right : k == 1 ? Vector3.up : Vector3.forward;
        }

        static float Get(Vector3 v, int k)
        {
            return k == 0 ? v.x : k == 1 ? v.y : v.z;
        }

        // The point of the core nearest to p.
        static Vector3 Core(Shape s, Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(s.rotation) * (p - s.center);
            l = new Vector3(Mathf.Clamp(l.x, -s.half.x, s.half.x), Mathf.Clamp(l.y, -s.half.y, s.half.y), Mathf.Clamp(l.z, -s.half.z, s.half.z));
            return s.center + s.rotation * l;
        }

        // How far p is outside the shape (0 or less inside).
        static float Distance(Shape s, Vector3 p)
        {
            return (p - Core(s, p)).magnitude - s.radius;
        }

        // How far a sphere of radius r moves from o along the unit d before it touches the shape, or
        // -1; o must start clear of it.
        static float Sweep(Shape s, Vector3 o, Vector3 d, float r)
        {
            Quaternion inverse = Quaternion.Inverse(s.rotation);
            Vector3 lo = inverse * (o - s.center), ld = inverse * d;
            float grow = s.radius + r;
            float best = RayBox(lo, ld, s.half);
            if (grow <= 0f) return best;
            // The box grown by a ball is the box grown along each axis in turn plus a capsule on each edge.
            for (int k = 0; k < 3; k++)
            {
                Vector3 axis = Axis(k);
                Vector3 u = Axis((k + 1) % 3) * Get(s.half, (k + 1) % 3), v = Axis((k + 2) % 3) * Get(s.half, (k + 2) % 3);
                Vector3 along = axis * Get(s.half, k);
                best = Nearest(best, RayBox(lo, ld, s.half + axis * grow));
                for (int corner = 0; corner < 4; corner++)
                {
                    Vector3 edge = (corner < 2 ? u : -u) + (corner % 2 == 0 ? v : -v);
                    best = Nearest(best, RaySphere(lo, ld, edge - along, grow));
                    best = Nearest(best, RaySphere(lo, ld, edge + along, grow));
                    best = Nearest(best, RayCylinder(lo, ld, edge - along, edge + along, grow));
                }
            }
            return best;
        }

        static float Nearest(float a, float b)
        {
            return a < 0f ? b : b < 0f ? a : Mathf.Min(a, b);
        }

        static float RayBox(Vector3 o, Vector3 d, Vector3 h)
        {
            float enter = 0f, exit = float.PositiveInfinity;
            for (int k = 0; k < 3; k++)
            {
                float ok = Get(o, k), dk = Get(d, k), hk = Get(h, k);
                if (Mathf.Abs(dk) < 1e-8f)
                {
                    if (ok < -hk || ok > hk) return -1f;
                    continue;
                }
                float t1 = (-hk - ok) / dk, t2 = (hk - ok) / dk;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            return enter <= exit ? enter : -1f;
        }

        static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), root = b * b - (Vector3.Dot(m, m) - r * r);
            if (root < 0f) return -1f;
            float t = -b - Mathf.Sqrt(root);
            return t >= 0f ? t : -1f;
        }

        // The side of the cylinder of radius r around the segment a to b.
        static float RayCylinder(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r)
        {
            Vector3 axis = b - a;
            float length = axis.magnitude;
            if (length < 1e-6f) return -1f;
            axis /= length;
            Vector3 m = o - a;
            Vector3 dp = d - axis * Vector3.Dot(d, axis), mp = m - axis * Vector3.Dot(m, axis);
            float qa = Vector3.Dot(dp, dp), qb = Vector3.Dot(mp, dp), root = qb * qb - qa * (Vector3.Dot(mp, mp) - r * r);
            if (qa < 1e-12f || root < 0f) return -1f;
            float t = (-qb - Mathf.Sqrt(root)) / qa;
            float y = Vector3.Dot(m + d * t, axis);
            return t >= 0f && y >= 0f && y <= length ? t : -1f;
        }

        static bool Overlap(Collider first, Collider second)
        {
            Shape a, b;
            if (!GetShape(first, out a) || !GetShape(second, out b)) return false;
            if (a.box && b.box) return BoxesOverlap(a, b);
            if (a.box)
            {
                Shape swap = a;
                a = b;
                b = swap;
            }
            // a is a sphere or capsule: its segment, grown by its radius, swept against b.
            Vector3 start = a.center - a.rotation * a.half, end = a.center + a.rotation * a.half;
            if (Distance(b, start) <= a.radius) return true;
            float length = (end - start).magnitude;
            if (length < 1e-6f) return false;
            float t = Sweep(b, start, (end - start) / length, a.radius);
            return t >= 0f && t <= length;
        }

        // Two boxes touch unless one of the 15 axes of separation parts them.
        static bool BoxesOverlap(Shape a, Shape b)
        {
            var axes = new List<Vector3>();
            for (int i = 0; i < 3; i++)
            {
                axes.Add(a.rotation * Axis(i));
                axes.Add(b.rotation * Axis(i));
                for (int j = 0; j < 3; j++) axes.Add(Vector3.Cross(a.rotation * Axis(i), b.rotation * Axis(j)));
            }
            Vector3 between = b.center - a.center;
            foreach (Vector3 axis in axes)
            {
                if (axis.sqrMagnitude < 1e-9f) continue;
                if (Mathf.Abs(Vector3.Dot(between, axis)) > Extent(a, axis) + Extent(b, axis)) return false;
            }
            return true;
        }

        static float Extent(Shape s, Vector3 axis)
        {
            float sum = 0f;
            for (int k = 0; k < 3; k++) sum += Get(s.half, k) * Mathf.Abs(Vector3.Dot(s.rotation * Axis(k), axis));
            return sum;
        }

        // Casts a sphere of radius r (0 for a ray); like the engine it skips colliders it starts in.
        static bool Cast(Vector3 origin, float r, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction query)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude < 0.5f) return false;
            bool found = false;
            foreach (Collider c in Engine.FindAll<Collider>())
            {
                Shape s;
                // UseGlobal hits triggers just as Collide does here, and only Ignore skips them.
                // In the engine, UseGlobal follows Physics.queriesHitTriggers, which is true by
                // default.
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && query == QueryTriggerInteraction.Ignore)) continue;
                if (!GetShape(c, out s) || Distance(s, origin) <= r) continue;
                float t = Sweep(s, origin, d, r);
                if (t < 0f || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                Vector3 p = origin + d * t;
                Vector3 normal = (p - Core(s, p)).normalized;
                if (s.radius + r <= 0f)
                {
                    // A ray on a box face: the face whose plane p lies on.
                    Vector3 l = Quaternion.Inverse(s.rotation) * (p - s.center);
                    int face = 0;
                    for (int k = 1; k < 3; k++)
                    {
                        if (Mathf.Abs(Get(l, k)) - Get(s.half, k) > Mathf.Abs(Get(l, face)) - Get(s.half, face)) face = k;
                    }
                    normal = s.rotation * (Axis(face) * Mathf.Sign(Get(l, face)));
                }
                hitInfo = new RaycastHit { point = p - normal * r, normal = normal, distance = t, collider = c };
                found = true;
            }
            return found;
        }
        #endregion

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return SphereCast(origin, radius, direction, out hitInfo, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return SphereCast(origin, radius, direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }
    }
}
