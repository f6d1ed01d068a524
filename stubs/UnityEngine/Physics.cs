// Stand-in for Unity's physics, plainly: Rigidbody, axis-aligned BoxCollider/SphereCollider, one step per FixedUpdate
// (gravity, drag, velocity; trigger and collision messages; bodies kept out of static solid colliders), Raycast, OverlapSphere.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool useGravity = true;

        /// <summary>The game only pushes with VelocityChange: the force is added to the velocity as it is.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        // The world shape: a box (half extents) or a sphere (radius), never turned.
        internal abstract Vector3 Center { get; }
        internal abstract Vector3 Extents { get; }
        internal virtual float Radius => -1;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal Vector3 Closest(Vector3 p)
        {
            Vector3 c = Center, e = Extents;
            if (Radius >= 0) { Vector3 d = p - c; return d.magnitude <= Radius ? p : c + d.normalized * Radius; }
            return new Vector3(Mathf.Clamp(p.x, c.x - e.x, c.x + e.x), Mathf.Clamp(p.y, c.y - e.y, c.y + e.y), Mathf.Clamp(p.z, c.z - e.z, c.z + e.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 Center => transform.TransformPoint(center);
        internal override Vector3 Extents { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Center => transform.TransformPoint(center);
        internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override Vector3 Extents => Vector3.one * Radius;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        const float Touch = 1e-3f;
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static Collider[] LiveColliders() => Object.FindObjectsOfType<Collider>().Where(c => c.Live).ToArray();

        /// <summary>Nearest collider (triggers too) the ray enters within maxDistance; one it starts inside is not hit, as in Unity.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in LiveColliders())
            {
                float t = c.Radius >= 0 ? EnterSphere(ray.origin, ray.direction, c.Center, c.Radius) : EnterBox(ray.origin, ray.direction, c.Center, c.Extents);
                if (t < 0 || t > best) continue;
                best = t;
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            LiveColliders().Where(c => (c.Closest(position) - position).magnitude <= radius).ToArray();

        // Distance along the unit direction d at which the ray enters the sphere, or -1.
        static float EnterSphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), q = m.sqrMagnitude - r * r, disc = b * b - q;
            if (q <= 0 || b > 0 || disc < 0) return -1;
            return -b - (float)Math.Sqrt(disc);
        }

        // Where the segment o + d*t enters the box (slabs), or -1 when it misses or starts inside; t is in units of d.
        static float EnterBox(Vector3 o, Vector3 d, Vector3 c, Vector3 e)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            float[] os = { o.x - c.x, o.y - c.y, o.z - c.z }, ds = { d.x, d.y, d.z }, es = { e.x, e.y, e.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > es[i]) return -1; continue; }
                float t1 = (-es[i] - os[i]) / ds[i], t2 = (es[i] - os[i]) / ds[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter > exit || enter < 0 ? -1 : enter;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a.Radius >= 0) return (b.Closest(a.Center) - a.Center).magnitude <= a.Radius + Touch;
            if (b.Radius >= 0) return Overlap(b, a);
            Vector3 d = a.Center - b.Center, e = a.Extents + b.Extents;
            return Math.Abs(d.x) <= e.x + Touch && Math.Abs(d.y) <= e.y + Touch && Math.Abs(d.z) <= e.z + Touch;
        }

        // Where, as a share of this step's move, a's shape moving by `move` (relative to b) first meets b's; -1 if it doesn't.
        static float Sweep(Collider a, Vector3 move, Collider b)
        {
            if (move.sqrMagnitude < 1e-12f) return -1;
            float t = EnterBox(a.Center - move, move, b.Center, a.Extents + b.Extents);
            return t <= 1 ? t : -1;
        }

        internal static void Reset() => contacts.Clear();

        /// <summary>One physics step, called by the frame loop after FixedUpdate.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var moves = new Dictionary<Rigidbody, Vector3>();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body.useGravity) body.velocity += gravity * dt;
                body.velocity *= 1f / (1f + body.drag * dt);
                moves[body] = body.velocity * dt;
                body.transform.position += moves[body];
            }
            Collider[] all = LiveColliders();
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            foreach (Rigidbody body in moves.Keys.ToList()) moves[body] = KeepOut(body, moves[body], all, bodies);

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null || ra == rb) continue;
                    Vector3 move = (ra != null && moves.TryGetValue(ra, out var ma) ? ma : Vector3.zero) - (rb != null && moves.TryGetValue(rb, out var mb) ? mb : Vector3.zero);
                    if (Overlap(all[i], all[j]) || Sweep(all[i], move, all[j]) >= 0) now.Add((all[i], all[j]));
                }
            var before = contacts;
            contacts = now;
            foreach (var (a, b) in now)
            {
                if (before.Contains((a, b))) continue;
                if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                else { Send(a, "OnCollisionEnter", new Collision { collider = b }); Send(b, "OnCollisionEnter", new Collision { collider = a }); }
            }
            foreach (var (a, b) in before)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.Live && b.Live) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
        }

        // A body's solid colliders don't stay inside static solid ones: back to where they met, or out the shortest way,
        // and its velocity into them is lost, so a falling body comes to rest on the ground. Gives the step's real move.
        static Vector3 KeepOut(Rigidbody body, Vector3 move, Collider[] all, Rigidbody[] bodies)
        {
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].isTrigger || bodies[i] != body) continue;
                for (int j = 0; j < all.Length; j++)
                {
                    if (all[j].isTrigger || bodies[j] != null) continue;
                    Vector3 push;
                    if (Overlap(all[i], all[j])) { push = Separation(all[i], all[j]); if (push == Vector3.zero) continue; }
                    else
                    {
                        float t = Sweep(all[i], move, all[j]);
                        if (t < 0) continue;
                        push = -move * (1 - t);
                    }
                    body.transform.position += push;
                    move += push;
                    Vector3 v = body.velocity;
                    if (push.x * v.x < 0) v.x = 0;
                    if (push.y * v.y < 0) v.y = 0;
                    if (push.z * v.z < 0) v.z = 0;
                    body.velocity = v;
                }
            }
            return move;
        }

        // The shortest move along one axis that takes a's box out of b's box (zero when they only touch).
        static Vector3 Separation(Collider a, Collider b)
        {
            Vector3 d = a.Center - b.Center, e = a.Extents + b.Extents;
            float px = e.x - Math.Abs(d.x), py = e.y - Math.Abs(d.y), pz = e.z - Math.Abs(d.z);
            if (Math.Min(px, Math.Min(py, pz)) <= 0) return Vector3.zero;
            if (py <= px && py <= pz) return new Vector3(0, d.y >= 0 ? py : -py, 0);
            if (px <= pz) return new Vector3(d.x >= 0 ? px : -px, 0, 0);
            return new Vector3(0, 0, d.z >= 0 ? pz : -pz);
        }

        static void Send(Collider self, string message, object arg)
        {
            if (!self.Live) return;
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy)
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
