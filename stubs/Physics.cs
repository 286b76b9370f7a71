// Engine stand-in: colliders as spheres of a radius the host sets, ray and overlap queries, and bodies
// that keep their velocity (forces add to it) with no simulation. The host delivers the collision and
// trigger messages itself.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only two modes exist here; Unity's ForceMode also has Acceleration and VelocityChange.
    /// </summary>
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;
    }

    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;

        static Vector3 Change(Vector3 force, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return force / mass;
                // A force is scaled by the frame's deltaTime here, where Unity applies it over the
                // fixed physics step.
                default: return force * Time.deltaTime / mass;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode, mass); }
        /// <summary>
        /// Torque is divided by mass here; in Unity it acts through the body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode, mass); }

        /// <summary>Pushes away from the point, with a force that falls to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius)
                return;
            Vector3 direction = distance > 1e-5f ? away / distance : Vector3.up;
            AddForce(direction * explosionForce * (1f - distance / explosionRadius));
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }

        /// <summary>Made by the host: the other collider, the contact point and the speed between the two.</summary>
        public Collision(Collider other, Vector3 point, Vector3 relativeVelocity)
        {
            collider = other;
            contacts = new[] { new ContactPoint { point = point } };
            this.relativeVelocity = relativeVelocity;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        static Collider[] Live()
        {
            return Scene.LiveObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Live())
            {
                Vector3 centre = c.transform.position;
                float along = Vector3.Dot(centre - ray.origin, ray.direction);
                Vector3 nearest = ray.origin + ray.direction * along;
                float off = Vector3.Distance(nearest, centre);
                if (off > c.radius)
                    continue;
                float distance = along - Mathf.Sqrt(c.radius * c.radius - off * off);
                if (distance < 0 || distance > maxDistance || (found && distance >= hitInfo.distance))
                    continue;
                found = true;
                hitInfo = new RaycastHit { collider = c, distance = distance, point = ray.origin + ray.direction * distance };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Live().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
        }
    }
}
