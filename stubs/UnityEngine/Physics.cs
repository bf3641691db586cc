// A plain stand-in for the Unity engine, written for this project: sphere colliders, rigid bodies,
// contacts, overlap and ray queries, and the camera's screen rays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public enum QueryTriggerInteraction
    {
        Ignore,
        Collide
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// Adds to the velocity along the body's own axes.
        /// </summary>
        public void AddRelativeForce(float x, float y, float z, ForceMode mode)
        {
            velocity = velocity + transform.rotation * new Vector3(x, y, z);
        }
    }

    public class Collision
    {
        internal Collision(Transform other)
        {
            transform = other;
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return transform.gameObject; }
        }
    }

    public struct Ray
    {
        internal Vector3 origin;
        internal Vector3 direction;

        internal Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / direction.magnitude;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        static bool InMask(Component c, int layerMask)
        {
            return (layerMask & (1 << c.gameObject.layer)) != 0;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Host.Live<SphereCollider>()
                .Where(c => InMask(c, layerMask) && (c.transform.position - position).magnitude <= radius + c.radius)
                .ToArray();
        }

        /// <summary>
        /// The nearest sphere that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (SphereCollider c in Host.Live<SphereCollider>().Where(c => InMask(c, layerMask)))
            {
                Vector3 toCentre = c.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float squaredMiss = Vector3.Dot(toCentre, toCentre) - along * along;
                if (squaredMiss > c.radius * c.radius)
                {
                    continue;
                }
                float halfChord = System.MathF.Sqrt(c.radius * c.radius - squaredMiss);
                // A ray starting inside a sphere hits at its exit point here, unlike Unity, whose
                // raycasts do not detect a collider that contains the origin.
                float distance = along - halfChord >= 0 ? along - halfChord : along + halfChord;
                if (distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }

        /// <summary>
        /// Moves the bodies, then calls OnCollisionEnter on both sides of every pair that began to
        /// overlap, where one side has a body and their layers are not ignored.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Host.Live<Rigidbody>())
            {
                // Bodies move by velocity alone here, with no gravity and no push apart on
                // contact. In Unity a Rigidbody falls by default and overlapping bodies are
                // separated.
                body.transform.position = body.transform.position + body.velocity * deltaTime;
            }
            List<SphereCollider> colliders = Host.Live<SphereCollider>();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            var begun = new List<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i];
                    SphereCollider b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                        || ignored[a.gameObject.layer, b.gameObject.layer]
                        || (a.transform.position - b.transform.position).magnitude > a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        begun.Add((a, b));
                    }
                }
            }
            touching = now;
            foreach ((SphereCollider a, SphereCollider b) in begun)
            {
                Host.Send(a.gameObject, "OnCollisionEnter", new Collision(b.transform));
                Host.Send(b.gameObject, "OnCollisionEnter", new Collision(a.transform));
            }
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The screen size and field of view are fixed here, unlike Unity, which uses the real
        /// screen size and the camera's fieldOfView.
        /// </summary>
        const float ScreenWidth = 800;
        const float ScreenHeight = 600;
        const float FieldOfView = 60;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Host.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        /// <summary>
        /// A perspective ray through a point of an 800 by 600 screen, 60 degrees high.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = System.MathF.Tan(FieldOfView * System.MathF.PI / 360);
            var local = new Vector3(
                (pos.x / ScreenWidth * 2 - 1) * tan * ScreenWidth / ScreenHeight,
                (pos.y / ScreenHeight * 2 - 1) * tan,
                1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
