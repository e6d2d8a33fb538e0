// Stand-in for the Unity engine's 2D physics: axis-aligned boxes only, bodies that move by their
// velocity and stop at solid colliders, contact messages, and ray, box and overlap queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

        internal Rigidbody2D body => gameObject.GetComponentsInParent<Rigidbody2D>().FirstOrDefault();

        /// <summary>The world box as min and max corners.</summary>
        internal (Vector2 min, Vector2 max) Box
        {
            // Rotation and collider offset are ignored, so every collider is an axis-aligned box
            // centred on its transform, unlike in Unity.
            get
            {
                Vector3 s = transform.Scale, p = transform.position;
                Vector2 h = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
                return ((Vector2)p - h, (Vector2)p + h);
            }
        }
    }

    public class BoxCollider2D : Collider2D { }

    /// <summary>
    /// Collides as a plain box here, whereas Unity rounds the ends of a capsule.
    /// </summary>
    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        /// <summary>A force for one physics step of 0.02 s on a mass of 1.</summary>
        public void AddForce(Vector2 force) { velocity += force * Time.deltaTime; }
    }

    public static class Physics2D
    {
        const float skin = 0.01f;
        /// <summary>Ground friction as the engine's default material gives a body standing on the ground.</summary>
        const float friction = 0.4f * 9.81f;
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int a, int b) { ignored.Add((a, b)); ignored.Add((b, a)); }

        internal static void Clear() { contacts.Clear(); }

        static List<Collider2D> Colliders() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live).ToList();

        static bool Meet(Collider2D a, Collider2D b) => !ignored.Contains((a.gameObject.layer, b.gameObject.layer));

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b, float grow) =>
            a.min.x < b.max.x + grow && b.min.x < a.max.x + grow && a.min.y < b.max.y + grow && b.min.y < a.max.y + grow;

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.order < b.order ? (a, b) : (b, a);

        /// <summary>Moves the bodies, then sends the contact messages of pairs that met or parted.</summary>
        internal static void Step()
        {
            List<Collider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                List<Collider2D> own = all.Where(c => !c.isTrigger && c.body == body).ToList();
                List<Collider2D> solid = body.isKinematic ? new List<Collider2D>() : all.Where(c => !c.isTrigger && c.body != body).ToList();
                // Velocity changes here only by this x friction, which applies whether or not the
                // body stands on anything; Unity's physics also adds gravity and takes friction
                // from the surfaces in contact.
                if (!body.isKinematic)
                    body.velocity.x = Math.Sign(body.velocity.x) * Math.Max(0, Math.Abs(body.velocity.x) - friction * Time.deltaTime);
                Vector2 v = body.velocity * Time.deltaTime;
                for (int axis = 0; axis < 2; axis++)
                {
                    float d = axis == 0 ? v.x : v.y;
                    if (d == 0) continue;
                    bool stopped = false;
                    foreach (Collider2D a in own)
                        foreach (Collider2D b in solid.Where(b => Meet(a, b)))
                        {
                            var (amin, amax) = a.Box;
                            var (bmin, bmax) = b.Box;
                            float aLo = axis == 0 ? amin.x : amin.y, aHi = axis == 0 ? amax.x : amax.y;
                            float bLo = axis == 0 ? bmin.x : bmin.y, bHi = axis == 0 ? bmax.x : bmax.y;
                            bool across = axis == 0 ? amin.y < bmax.y && bmin.y < amax.y : amin.x < bmax.x && bmin.x < amax.x;
                            if (!across) continue;
                            if (d > 0 && bLo >= aHi - skin && bLo - aHi < d) { d = Math.Max(0, bLo - aHi); stopped = true; now.Add(Pair(a, b)); }
                            if (d < 0 && bHi <= aLo + skin && bHi - aLo > d) { d = Math.Min(0, bHi - aLo); stopped = true; now.Add(Pair(a, b)); }
                        }
                    body.transform.position += axis == 0 ? new Vector3(d, 0, 0) : new Vector3(0, d, 0);
                    if (stopped) body.velocity = axis == 0 ? new Vector2(0, body.velocity.y) : new Vector2(body.velocity.x, 0);
                }
            }

            all = Colliders();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ab = a.body, bb = b.body;
                    if ((ab == null && bb == null) || ab == bb || !Meet(a, b)) continue;
                    if (Overlap(a.Box, b.Box, a.isTrigger || b.isTrigger ? 0 : skin)) now.Add(Pair(a, b));
                }
            // Stay messages are never sent, unlike Unity, which sends OnCollisionStay2D and
            // OnTriggerStay2D on each step that a contact lasts.
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Tell(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
                Tell(b, a, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
            }
            // A pair that parted, or one whose collider was disabled or deactivated, ends, as the engine's default does.
            foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !now.Contains(p)).ToList())
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, b, "OnTriggerExit2D", true);
                    Tell(b, a, "OnTriggerExit2D", true);
                }
            contacts = now;
        }

        static void Tell(Collider2D self, Collider2D other, string message, bool trigger)
        {
            object arg = trigger ? other : new Collision2D { collider = other };
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            Rigidbody2D body = self.body;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                    if (m && m.enabled && g.activeInHierarchy) Engine.Send(m, message, arg);
        }

        /// <summary>Where a ray from o along dir first meets the box, or -1; grazing an edge is no hit.</summary>
        static float Enter(Vector2 o, Vector2 dir, (Vector2 min, Vector2 max) box)
        {
            double lo = 0, hi = double.MaxValue;
            for (int axis = 0; axis < 2; axis++)
            {
                double p = axis == 0 ? o.x : o.y, d = axis == 0 ? dir.x : dir.y;
                double min = axis == 0 ? box.min.x : box.min.y, max = axis == 0 ? box.max.x : box.max.y;
                if (Math.Abs(d) < 1e-9) { if (p <= min + 1e-4 || p >= max - 1e-4) return -1; continue; }
                double t1 = (min - p) / d, t2 = (max - p) / d;
                lo = Math.Max(lo, Math.Min(t1, t2));
                hi = Math.Min(hi, Math.Max(t1, t2));
            }
            return lo < hi - 1e-4 ? (float)lo : -1;
        }

        static RaycastHit2D Cast(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask)
        {
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 dir = direction * (1 / len);
            RaycastHit2D best = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var (min, max) = c.Box;
                float t = Enter(origin, dir, (min - half, max + half));
                if (t < 0 || t > distance || t >= nearest) continue;
                nearest = t;
                best = new RaycastHit2D { collider = c, distance = t };
            }
            return best;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            Cast(origin, Vector2.zero, direction, distance, layerMask);

        /// <summary>
        /// The angle is ignored, so the cast box never turns as it would in Unity.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask) =>
            Cast(origin, size * 0.5f, direction, distance, layerMask);

        /// <summary>The collider overlapping the box whose centre is nearest, or null.</summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            // The angle is ignored here too, so the query box stays axis-aligned.
            var box = (point - size * 0.5f, point + size * 0.5f);
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(c.Box, box, 0))
                .OrderBy(c => { var (min, max) = c.Box; Vector2 d = (min + max) * 0.5f - point; return d.x * d.x + d.y * d.y; })
                .FirstOrDefault();
        }
    }
}
