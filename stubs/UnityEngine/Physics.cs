// Stand-in for the Unity engine: plain 2D physics with axis-aligned boxes, falling, resting and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
        internal Vector2 moved;
        internal Collider2D ground;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// Every collider is a box sized by the transform's lossy scale, with no size or offset,
        /// and capsules are boxes too, unlike Unity.
        /// </summary>
        internal Vector2 half => new Vector2(Math.Abs(transform.lossyScale.x) / 2, Math.Abs(transform.lossyScale.y) / 2);

        internal bool Touches(Collider2D other)
        {
            Vector2 gap = (Vector2)transform.position - (Vector2)other.transform.position;
            return Math.Abs(gap.x) <= half.x + other.half.x + 0.01f && Math.Abs(gap.y) <= half.y + other.half.y + 0.01f;
        }

        internal float Distance(Vector2 point)
        {
            Vector2 gap = point - (Vector2)transform.position;
            return new Vector2(Math.Max(Math.Abs(gap.x) - half.x, 0), Math.Max(Math.Abs(gap.y) - half.y, 0)).magnitude;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.Components().OfType<Collider2D>().Where(c => c.enabled).ToList();

        static bool IsDynamic(GameObject obj) => obj.GetComponents<Rigidbody2D>().Any(b => b.bodyType == RigidbodyType2D.Dynamic);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Distance(point) <= radius);

        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider2D> colliders = Colliders();
            List<Rigidbody2D> bodies = Engine.Components().OfType<Rigidbody2D>().ToList();
            foreach (Rigidbody2D body in bodies.Where(b => b.bodyType == RigidbodyType2D.Kinematic))
            {
                body.moved = body.velocity * dt;
                body.transform.position += (Vector3)body.moved;
            }
            // Dynamic bodies are stopped only by landing on a non-dynamic solid, so walls and
            // other dynamic bodies never block them, unlike Unity.
            foreach (Rigidbody2D body in bodies.Where(b => b.bodyType == RigidbodyType2D.Dynamic))
            {
                Collider2D resting = body.ground;
                body.transform.position += (Vector3)Moved(resting);
                body.ground = null;
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * dt);
                Vector3 before = body.transform.position;
                body.transform.position += (Vector3)(body.velocity * dt);
                Land(body, before, resting, colliders);
            }
            Contacts(colliders);
        }

        // how far a kinematic body moved the collider in this step
        static Vector2 Moved(Collider2D collider)
        {
            Rigidbody2D body = collider ? collider.GetComponent<Rigidbody2D>() : null;
            return body && body.bodyType == RigidbodyType2D.Kinematic ? body.moved : new Vector2(0, 0);
        }

        // a dynamic body that comes down (the way its gravity pulls) onto a solid, or rested on it, rests on it and slows by friction
        static void Land(Rigidbody2D body, Vector3 before, Collider2D resting, List<Collider2D> colliders)
        {
            Collider2D own = body.gameObject.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger);
            float down = Math.Sign(body.gravityScale);
            if (own == null || down * body.velocity.y > 0) { return; }
            foreach (Collider2D solid in colliders.Where(c => !c.isTrigger && !IsDynamic(c.gameObject)))
            {
                Vector3 at = body.transform.position;
                float face = solid.transform.position.y + down * solid.half.y, shift = Moved(solid).y;
                bool above = Math.Abs(at.x - solid.transform.position.x) < own.half.x + solid.half.x;
                if (above && down * (before.y - down * own.half.y - face + shift) >= (solid == resting ? -0.1f : -0.01f) && down * (at.y - down * own.half.y - face) < 0)
                {
                    float slide = Math.Max(Math.Abs(body.velocity.x) - 0.4f * 9.81f * Math.Abs(body.gravityScale) * Time.deltaTime, 0);
                    body.transform.position = new Vector3(at.x, face + down * own.half.y, at.z);
                    body.velocity = new Vector2(Math.Sign(body.velocity.x) * slide, 0);
                    body.ground = solid;
                }
            }
        }

        static void Contacts(List<Collider2D> colliders)
        {
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Contacts and their messages need no Rigidbody2D here, while Unity reports
                    // none for pairs without a rigidbody.
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Touches(colliders[j])) { now.Add((colliders[i], colliders[j])); }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                Message(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)))
            {
                Message(a, b, "Exit");
            }
            touching = now;
        }

        static void Message(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // Trigger pairs get no Stay message, while Unity sends OnTriggerStay2D each step.
            if (trigger && phase == "Stay") { return; }
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                object arg = trigger ? other : new Collision2D { collider = other };
                foreach (MonoBehaviour script in self.gameObject.GetComponents<MonoBehaviour>().ToList())
                {
                    Engine.Send(script, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
                }
            }
        }
    }
}
