// Stand-in for the engine's physics types: colliders and rigidbodies hold their shapes and motion; the queries are filled in by the physics step.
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

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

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
        // The axis of the height: 0 is X, 1 is Y, 2 is Z.
        public int direction = 1;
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

        // The hit Rigidbody's Transform, or else the hit collider's.
        public Transform transform
        {
            get
            {
                if (collider == null)
                {
                    return null;
                }
                Rigidbody body = collider.attachedRigidbody;
                return body != null ? body.transform : collider.transform;
            }
        }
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

        // The hit Rigidbody's object, or else the hit collider's.
        public GameObject gameObject
        {
            get
            {
                Rigidbody body = m_Collider.attachedRigidbody;
                return body != null ? body.gameObject : m_Collider.gameObject;
            }
        }

        public Transform transform
        {
            get
            {
                Rigidbody body = m_Collider.attachedRigidbody;
                return body != null ? body.transform : m_Collider.transform;
            }
        }
    }

    public static class Physics
    {
        // Every layer but "Ignore Raycast" (2).
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity
        {
            get { return s_Gravity; }
            set { s_Gravity = value; }
        }

        // One fixed step of the simulation; bodies and contacts come with the physics issue.
        internal static void Simulate(float step)
        {
        }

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
            throw new System.NotImplementedException();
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
            throw new System.NotImplementedException();
        }
    }
}
