// Stand-in for Unity's physics and animator (UnityEngine): box colliders and triggers, rays,
// the CharacterController, a Rigidbody moved by impulse and a ray sweep, and animator parameters
// whose clips send their events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box around its object (size, centre offset, turned with the object), or a trigger.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal virtual Vector3 Half => size / 2;
        Vector3 WorldCenter => transform.position + transform.rotation * center;

        /// <summary>Where a ray enters the box; a ray whose origin is inside does not hit it.</summary>
        internal bool Ray(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 o = inverse * (origin - WorldCenter), d = inverse * direction, h = Half, face = Vector3.zero;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (Math.Abs(o[i]) > h[i]) { distance = 0; normal = face; return false; }
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); face = Vector3.zero; face[i] = d[i] > 0 ? -1 : 1; }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            normal = transform.rotation * face;
            return near >= 0 && near <= far;
        }

        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 min = WorldCenter, max = WorldCenter, h = Half;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = WorldCenter + transform.rotation * new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                for (int k = 0; k < 3; k++) { min[k] = Math.Min(min[k], corner[k]); max[k] = Math.Max(max[k], corner[k]); }
            }
            return (min, max);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public class Collision
    {
        public Collider collider;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>The solid colliders on the ray, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (!c.isTrigger && c.Ray(origin, d, out float t, out Vector3 n) && t <= maxDistance)
                    hits.Add(new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c });
            return hits.OrderBy(h => h.distance).ToArray();
        }

        internal static void Step()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step();
            Collider[] all = Object.FindObjectsOfType<Collider>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
                foreach (Collider other in all.Where(c => c.gameObject != trigger.gameObject))
                {
                    var (a, b) = (trigger.Bounds(), other.Bounds());
                    bool overlap = Enumerable.Range(0, 3).All(k => a.min[k] <= b.max[k] && b.min[k] <= a.max[k]);
                    if (overlap == touching.Contains((trigger, other))) continue;
                    string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    if (overlap) touching.Add((trigger, other)); else touching.Remove((trigger, other));
                    trigger.gameObject.SendMessage(message, other);
                    other.gameObject.SendMessage(message, trigger);
                }
        }

        internal static void Reset() => touching.Clear();
    }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        public bool isGrounded;
        public Vector3 velocity;
        internal override Vector3 Half => new Vector3(radius, height / 2, radius);

        /// <summary>Slides along what stands in the way, and rests the feet on the ground it meets.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position, flat = new Vector3(motion.x, 0, motion.z);
            if (flat != Vector3.zero && Physics.Raycast(start + Vector3.up * center.y, flat, out RaycastHit wall, flat.magnitude + radius))
            {
                flat -= wall.normal * Vector3.Dot(flat, wall.normal);
                flat.y = 0;
            }
            float feet = center.y - height / 2;
            Vector3 bottom = start + flat + Vector3.up * feet;
            const float step = 0.5f, skin = 0.001f;
            isGrounded = Physics.Raycast(bottom + Vector3.up * step, Vector3.down, out RaycastHit ground, step - motion.y);
            bottom.y = isGrounded ? ground.point.y + skin : bottom.y + motion.y;
            transform.position = bottom - Vector3.up * feet;
            velocity = (transform.position - start) / Time.deltaTime;
        }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true, freezeRotation;
        public Vector3 velocity;
        bool resting;

        /// <summary>An impulse: velocity grows by force / mass.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;
            resting = false;
        }

        internal void Step()
        {
            if (resting) return;
            if (useGravity) velocity.y -= 9.81f * Time.deltaTime;
            Vector3 move = velocity * Time.deltaTime;
            if (!Physics.Raycast(transform.position, move, out RaycastHit hit, move.magnitude))
            {
                transform.position += move;
                return;
            }
            transform.position = hit.point;
            velocity = Vector3.zero;
            resting = true;
            gameObject.SendMessage("OnCollisionEnter", new Collision { collider = hit.collider });
            hit.collider.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = GetComponent<Collider>() });
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The clip events of the prefab's controller: parameter to (method, clip length).</summary>
        public Dictionary<string, (string method, float length)> clipEvents = new Dictionary<string, (string, float)>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, float> timers = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && v is true;

        /// <summary>A set trigger, or a bool while true, plays its clip: the event is sent once per clip length.</summary>
        internal void Step()
        {
            foreach (var (parameter, (method, length)) in clipEvents)
            {
                if (!triggers.Contains(parameter) && !GetBool(parameter)) { timers.Remove(parameter); continue; }
                float t = timers.GetValueOrDefault(parameter) + Time.deltaTime;
                if (t >= length)
                {
                    t -= length;
                    triggers.Remove(parameter);
                    gameObject.SendMessage(method);
                }
                timers[parameter] = t;
            }
        }
    }
}
