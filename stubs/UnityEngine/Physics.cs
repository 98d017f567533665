// Stand-in for the Unity engine: colliders, bodies, contacts, raycasts and the camera. Spheres and
// axis-aligned boxes only; bodies move by their velocity, with no gravity, and two solid bodies that
// meet are pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each Step moves each active body by its velocity and applies drag. It then tests each pair
    /// of colliders that sit on different roots where at least one has a body above it. Pairs
    /// touching now are compared with those of the last step to send enter and exit messages, and
    /// solid pairs are then pushed apart.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center = Vector3.zero;
        internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
        internal abstract Vector3 ClosestPoint(Vector3 point);
        internal abstract float Overlap(Collider other);
        internal abstract float Hit(Ray ray);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 d = point - worldCenter;
            return d.magnitude <= radius ? point : worldCenter + d.normalized * radius;
        }

        /// <summary>Negative when the two shapes overlap.</summary>
        internal override float Overlap(Collider other) { return Vector3.Distance(other.ClosestPoint(worldCenter), worldCenter) - radius; }

        internal override float Hit(Ray ray)
        {
            Vector3 o = ray.origin - worldCenter;
            float b = Vector3.Dot(o, ray.direction), c = o.sqrMagnitude - radius * radius, disc = b * b - c;
            if (disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc);
            // A ray that starts inside the sphere reports its exit distance, and inside a box it
            // reports 0, while Unity's raycasts do not detect a collider that the ray starts
            // inside.
            return t >= 0 ? t : -b + (float)Math.Sqrt(disc);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// Box bounds ignore the object's rotation, while a Unity BoxCollider turns with its
        /// transform.
        /// </summary>
        Vector3 min { get { return worldCenter - size / 2; } }
        Vector3 max { get { return worldCenter + size / 2; } }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }

        internal override float Overlap(Collider other)
        {
            BoxCollider box = other as BoxCollider;
            if (box == null) return other.Overlap(this);
            bool apart = min.x > box.max.x || box.min.x > max.x || min.y > box.max.y || box.min.y > max.y || min.z > box.max.z || box.min.z > max.z;
            return apart ? 1 : -1;
        }

        internal override float Hit(Ray ray)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        /// <summary>The share of its speed that a body loses per second when nothing drives it.</summary>
        public float drag;
    }

    public class Collision
    {
        readonly Collider collider;
        internal Collision(Collider other) { collider = other; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        internal static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>The nearest solid collider along the ray; triggers are passed through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            // Triggers are always skipped here, while Unity's raycasts hit triggers by default
            // unless queriesHitTriggers is turned off.
            foreach (Collider c in Colliders().Where(c => !c.isTrigger))
            {
                float t = c.Hit(ray);
                if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
            }
            return hitInfo.collider != null;
        }

        static List<Collider> Colliders() { return Object.FindObjectsOfType<Collider>().ToList(); }

        /// <summary>Moves the bodies, then tells both objects of each pair that began or ended touching.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * dt;
                body.velocity = body.velocity * Math.Max(0, 1 - body.drag * dt);
            }
            List<Collider> all = Colliders();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.transform.root == b.transform.root) continue;
                    if (a.GetComponentInParent<Rigidbody>() == null && b.GetComponentInParent<Rigidbody>() == null) continue;
                    if (a.Overlap(b) < 0) now.Add(a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a));
                }
            List<Tuple<Collider, Collider>> began = now.Where(p => !touching.Contains(p)).ToList();
            List<Tuple<Collider, Collider>> ended = touching.Where(p => !now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)).ToList();
            touching.Clear();
            touching.UnionWith(now);
            foreach (Tuple<Collider, Collider> p in began)
            {
                if (p.Item1.isTrigger || p.Item2.isTrigger) Tell(p, "OnTriggerEnter", x => x);
                else Tell(p, "OnCollisionEnter", x => new Collision(x));
            }
            // Only trigger pairs get an exit message here; Unity also sends OnCollisionExit and
            // the Stay messages, and neither is sent.
            foreach (Tuple<Collider, Collider> p in ended.Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
                Tell(p, "OnTriggerExit", x => x);
            foreach (Tuple<Collider, Collider> p in now.Where(p => !p.Item1.isTrigger && !p.Item2.isTrigger))
                Separate(p.Item1, p.Item2);
        }

        /// <summary>Pushes two solid bodies that overlap apart, half the depth each, on the ground plane.</summary>
        static void Separate(Collider a, Collider b)
        {
            Rigidbody bodyA = a.GetComponentInParent<Rigidbody>(), bodyB = b.GetComponentInParent<Rigidbody>();
            Vector3 apart = a.worldCenter - b.worldCenter;
            apart.y = 0;
            float depth = -a.Overlap(b);
            if (bodyA == null || bodyB == null || depth <= 0 || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
            apart = (apart.sqrMagnitude > 0 ? apart.normalized : Vector3.right) * (depth / 2);
            bodyA.transform.position += apart;
            bodyB.transform.position -= apart;
        }

        static void Tell(Tuple<Collider, Collider> pair, string message, Func<Collider, object> about)
        {
            pair.Item1.gameObject.SendMessage(message, about(pair.Item2));
            pair.Item2.gameObject.SendMessage(message, about(pair.Item1));
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

        float tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 local = new Vector3((2 * pos.x / Screen.width - 1) * tan * aspect, (2 * pos.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>Pixels from the bottom left, and z the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / local.z / (tan * aspect) + 1) / 2 * Screen.width, (local.y / local.z / tan + 1) / 2 * Screen.height, local.z);
        }
    }
}
