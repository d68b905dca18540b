// Stand-in for the Unity engine's physics (Rigidbody, colliders, Physics.Raycast,
// CharacterController): the Unity engine is not rebuilt here. There is no simulation: nothing falls,
// moves or collides by itself. Forces change a body's velocity at once, rays test spheres, and a
// character controller moves its transform and stops at the ground plane y = 0.
namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
        public float mass = 1;

        /// <summary>Force acts for one fixed step of 0.02 s; Impulse at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Force ? 0.02f : 1f);

        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest sphere on the masked layers that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            var d = direction.normalized;
            float best = float.MaxValue;
            foreach (var o in Engine.objects)
            {
                var sphere = o.GetComponent<SphereCollider>();
                if (sphere == null || !o.activeInHierarchy || (layerMask & (1 << o.layer)) == 0) continue;
                var toCentre = o.transform.position - origin;
                float along = Vector3.Dot(toCentre, d);
                float miss = toCentre.magnitude * toCentre.magnitude - along * along;
                float r2 = sphere.radius * sphere.radius;
                if (miss > r2 || toCentre.magnitude < sphere.radius) continue;
                float t = along - (float)System.Math.Sqrt(r2 - miss);
                if (t < 0 || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { point = origin + d * t, collider = sphere };
            }
            return best != float.MaxValue;
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }
}
