// Stand-in for the Unity engine's 2D physics: no solver. Colliders are circles and boxes centred on
// their transform; bodies move by their velocity each step; overlapping pairs get the trigger and
// collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal Vector2 center { get { return transform.position; } }
        internal float scale { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// Boxes here keep to the axes and ignore rotation and offset; a Unity BoxCollider2D turns
        /// and shifts with its transform and offset.
        /// </summary>
        internal Vector2 half { get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2); } }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public sealed class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        static HashSet<Tuple<Collider2D, Collider2D>> s_contacts = new HashSet<Tuple<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders()
        {
            return Engine.FindAll<Collider2D>().FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
        }

        /// <summary>With a zero direction the ray is a point: the topmost collider holding it.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is never read: only the origin is tested and the last collider holding
            // it wins, where Unity casts along the direction.
            RaycastHit2D hit = new RaycastHit2D();
            foreach (Collider2D c in Colliders())
                if (Distance(c, origin) <= 0) hit.collider = c;
            return hit;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().FindAll(c => Distance(c, point) < radius).ToArray();
        }

        /// <summary>How far the point lies outside the collider (0 or less: inside).</summary>
        static float Distance(Collider2D c, Vector2 p)
        {
            if (c is CircleCollider2D) return (p - c.center).magnitude - ((CircleCollider2D)c).radius * c.scale;
            return (p - Closest((BoxCollider2D)c, p)).magnitude - (Inside((BoxCollider2D)c, p) ? 1e-3f : 0);
        }

        static Vector2 Closest(BoxCollider2D b, Vector2 p)
        {
            Vector2 c = b.center, h = b.half;
            return new Vector2(Math.Max(c.x - h.x, Math.Min(p.x, c.x + h.x)), Math.Max(c.y - h.y, Math.Min(p.y, c.y + h.y)));
        }

        static bool Inside(BoxCollider2D b, Vector2 p)
        {
            return Math.Abs(p.x - b.center.x) < b.half.x && Math.Abs(p.y - b.center.y) < b.half.y;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D) return Distance(b, a.center) < ((CircleCollider2D)a).radius * a.scale;
            if (b is CircleCollider2D) return Distance(a, b.center) < ((CircleCollider2D)b).radius * b.scale;
            Vector2 d = a.center - b.center, ha = ((BoxCollider2D)a).half, hb = ((BoxCollider2D)b).half;
            return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y;
        }

        /// <summary>The contact normal, pointing from b towards a.</summary>
        static Vector2 Normal(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D && b is CircleCollider2D) return (a.center - b.center).normalized;
            BoxCollider2D box = b as BoxCollider2D ?? (BoxCollider2D)a;
            Collider2D other = box == b ? a : b;
            Vector2 n;
            if (other is CircleCollider2D && !Inside(box, other.center)) n = (other.center - Closest(box, other.center)).normalized;
            else
            {
                Vector2 d = other.center - box.center, h = box.half;
                n = h.x - Math.Abs(d.x) < h.y - Math.Abs(d.y) ? new Vector2(Math.Sign(d.x), 0) : new Vector2(0, Math.Sign(d.y));
            }
            return box == b ? n : n * -1;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody2D rb in Engine.FindAll<Rigidbody2D>())
                if (rb.gameObject.activeInHierarchy) rb.transform.position += (Vector3)(rb.velocity * deltaTime);
            List<Collider2D> cols = Colliders();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || !a || !b || !a.enabled || !b.enabled || !Overlap(a, b)) continue;
                    Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    bool stay = s_contacts.Contains(pair);
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = stay ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        SendAll(a.gameObject, message, b);
                        SendAll(b.gameObject, message, a);
                    }
                    else if (!stay)
                    {
                        Vector2 n = Normal(a, b);
                        SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, contacts = new[] { new ContactPoint2D { normal = n } } });
                        SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, contacts = new[] { new ContactPoint2D { normal = n * -1 } } });
                    }
                }
            // No Exit or OnCollisionStay2D message is ever sent, unlike Unity, and pairs are
            // reported even with no Rigidbody2D on either object.
            s_contacts = now;
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Engine.Send((MonoBehaviour)c, message, arg);
        }
    }
}
