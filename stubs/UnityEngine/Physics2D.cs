// Stand-in for the Unity engine's 2D physics, without a solver: bodies move by their velocity each step,
// and colliders that start to overlap, one of them on a body, get OnCollisionEnter2D or, if either is a
// trigger, OnTriggerEnter2D. Edges that only touch do not overlap.
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        /// <summary>
        /// Unity also has FreezePositionY (2), but this stub has no such member, so vertical
        /// movement can't be frozen.
        /// </summary>
        FreezeRotation = 4,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1.0f;
        public RigidbodyConstraints2D constraints;

        internal Vector2 force;

        // An impulse over one step, on a mass of 1.
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t is not null; t = t.parentValue)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body && !body.dying)
                        return body;
                }
                return null;
            }
        }

        // Destroyed this frame, itself or with an object above it.
        internal bool leaving
        {
            get
            {
                bool gone = base.dying;
                for (Transform t = transform; t is not null; t = t.parentValue)
                    gone |= t.gameObject.dying;
                return gone;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1.0f, 1.0f);
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    internal static class Physics2D
    {
        const float GRAVITY = -9.81f;

        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Engine.activeComponents<Rigidbody2D>())
            {
                Vector2 v = body.velocity + body.force * dt;
                body.force = Vector2.zero;
                v.y += GRAVITY * body.gravityScale * dt;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
                    v.x = 0.0f;
                body.velocity = v;
                body.transform.position += new Vector3(v.x * dt, v.y * dt, 0.0f);
            }

            // Only BoxCollider2D is tested for contacts here, where Unity detects overlaps for
            // every kind of 2D collider.
            List<BoxCollider2D> colliders = Engine.activeComponents<BoxCollider2D>().FindAll(c => c.enabled && !c.leaving);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Rigidbody2D bodyA = colliders[i].attachedRigidbody;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D bodyB = colliders[j].attachedRigidbody;
                    if ((bodyA is null && bodyB is null) || ReferenceEquals(bodyA, bodyB) || !overlap(colliders[i], colliders[j]))
                        continue;
                    now.Add((colliders[i], colliders[j]));
                    if (!contacts.Contains((colliders[i], colliders[j])))
                        begun.Add((colliders[i], colliders[j]));
                }
            }
            contacts = now;

            foreach ((Collider2D a, Collider2D b) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.sendAll(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.sendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.sendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, collider = b });
                    Engine.sendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, collider = a });
                }
            }
        }

        /// <summary>
        /// Boxes are compared axis-aligned at their given size, ignoring the transform's rotation
        /// and scale, both of which Unity applies to a BoxCollider2D.
        /// </summary>
        static bool overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position;
            Vector3 pb = b.transform.position;
            return Mathf.Abs(pa.x + a.offset.x - pb.x - b.offset.x) < (a.size.x + b.size.x) / 2
                && Mathf.Abs(pa.y + a.offset.y - pb.y - b.offset.y) < (a.size.y + b.size.y) / 2;
        }
    }
}
