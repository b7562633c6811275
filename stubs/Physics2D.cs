// Stand-in for the Unity engine's 2D physics: a plain replacement, not Unity. Shapes are
// axis-aligned boxes (a circle by its bounding box); rotation and scale are ignored. Run in each
// fixed step of the player loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float drag;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Extents
        {
            get { return Vector2.zero; }
        }

        internal Vector2 Centre
        {
            get { return (Vector2)transform.position + offset; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents
        {
            get { return size * 0.5f; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents
        {
            get { return new Vector2(radius, radius); }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider.transform; }
        }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public static class Physics2D
    {
        // Colliders this close count as touching, so that a resting body stays in contact.
        const float Skin = 0.01f;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Gap(c.Centre - point, c.Extents).magnitude <= radius);
        }

        // How far apart two boxes are along each axis, for centres d apart and summed half sizes e.
        static Vector2 Gap(Vector2 d, Vector2 e)
        {
            return new Vector2(Math.Max(Math.Abs(d.x) - e.x, 0), Math.Max(Math.Abs(d.y) - e.y, 0));
        }

        static Collider2D[] Colliders()
        {
            return Engine.Live<Collider2D>().Where(c => c.enabled).ToArray();
        }

        internal static void Step(float dt)
        {
            Collider2D[] colliders = Colliders();
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
            {
                body.velocity += gravity * (body.gravityScale * dt);
                body.velocity *= 1 / (1 + body.drag * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (Collider2D own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger))
                    {
                        // Only the body moves: the other collider stays put even when its object
                        // has a Rigidbody2D of its own, unlike Unity, where dynamic bodies push
                        // each other.
                        PushOut(body, own, other);
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Vector2 gap = Gap(colliders[i].Centre - colliders[j].Centre, colliders[i].Extents + colliders[j].Extents);
                    // Any two touching colliders count, even with no Rigidbody2D on either,
                    // whereas Unity sends contact messages only where at least one has a
                    // Rigidbody2D.
                    if (colliders[i].gameObject != colliders[j].gameObject && gap.x <= Skin && gap.y <= Skin)
                    {
                        touching.Add((colliders[i], colliders[j]));
                    }
                }
            }
            // Only Enter and Exit are sent; Unity also sends the Stay messages each step while the
            // contact lasts.
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !contacts.Contains(p)))
            {
                Tell(a, b, "Enter");
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !touching.Contains(p)))
            {
                Tell(a, b, "Exit");
            }
            contacts = touching;
        }

        // Moves the body out of the other collider along the shallower axis and stops its motion into it.
        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D other)
        {
            Vector2 d = own.Centre - other.Centre;
            Vector2 overlap = own.Extents + other.Extents - new Vector2(Math.Abs(d.x), Math.Abs(d.y));
            if (overlap.x <= 0 || overlap.y <= 0)
            {
                return;
            }
            Vector2 velocity = body.velocity;
            Vector3 position = body.transform.position;
            // No friction or bounce: only the velocity into the other collider is zeroed, and
            // motion along its face is kept; Unity applies the physics material's friction and
            // bounciness.
            if (overlap.x < overlap.y)
            {
                float side = d.x >= 0 ? 1 : -1;
                position.x += side * overlap.x;
                velocity.x = velocity.x * side < 0 ? 0 : velocity.x;
            }
            else
            {
                float side = d.y >= 0 ? 1 : -1;
                position.y += side * overlap.y;
                velocity.y = velocity.y * side < 0 ? 0 : velocity.y;
            }
            body.transform.position = position;
            body.velocity = velocity;
        }

        // Sends the trigger or collision message to both objects, where they are still there.
        static void Tell(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                if (self.gameObject && self.gameObject.activeInHierarchy)
                {
                    if (trigger)
                    {
                        Engine.Send(self.gameObject, "OnTrigger" + phase + "2D", typeof(Collider2D), other);
                    }
                    else
                    {
                        Engine.Send(self.gameObject, "OnCollision" + phase + "2D", typeof(Collision2D), new Collision2D { collider = other });
                    }
                }
            }
        }
    }
}

namespace UnityEngine.Tilemaps
{
    // A box over the tilemap's area, which the host gives as size.
    public class TilemapCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents
        {
            get { return size * 0.5f; }
        }
    }
}
