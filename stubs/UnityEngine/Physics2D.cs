// Stand-in for the Unity engine: Physics2D, a small step of gravity, landing and touches.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each fixed step a body gains gravity and moves; it stops on top of a solid collider (no
    /// Rigidbody2D, not a trigger) that it falls onto, and is held back by one it walks into.
    /// Colliders that start or stop touching, one of them on a body, get the trigger or collision
    /// messages.
    /// </summary>
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        private const float EPSILON = 0.001f;

        /// <summary>
        /// Touching pairs, with whether they touch as triggers.
        /// </summary>
        private static Dictionary<(Collider2D, Collider2D), bool> _Contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Step()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            HashSet<Collider2D> onBodies = new HashSet<Collider2D>();
            foreach (GameObject go in Host.Objects)
            {
                // Only the first Collider2D on each object takes part in this stub, while Unity
                // uses every collider an object has.
                if (go.activeInHierarchy && go.GetComponent<Collider2D>() is Collider2D collider && collider.enabled)
                {
                    colliders.Add(collider);
                    if (collider.GetComponentInParent<Rigidbody2D>() != null) onBodies.Add(collider);
                }
            }
            foreach (GameObject go in Host.Objects.ToArray())
            {
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D body) Move(body, colliders, onBodies);
            }

            Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Touching is judged by bounding boxes alone in this stub, while Unity tests
                    // the colliders' real shapes.
                    if ((onBodies.Contains(a) || onBodies.Contains(b)) && a.bounds.Intersects(b.bounds))
                    {
                        contacts[(a, b)] = _Contacts.TryGetValue((a, b), out bool wasTrigger) ? wasTrigger : a.isTrigger || b.isTrigger;
                    }
                }
            }
            Dictionary<(Collider2D, Collider2D), bool> old = _Contacts;
            _Contacts = contacts;
            foreach (var pair in contacts)
            {
                if (!old.ContainsKey(pair.Key)) Tell(pair.Key.Item1, pair.Key.Item2, pair.Value, "Enter2D");
            }
            foreach (var pair in old)
            {
                if (!contacts.ContainsKey(pair.Key) && pair.Key.Item1 != null && pair.Key.Item2 != null) Tell(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit2D");
            }
        }

        private static void Move(Rigidbody2D body, List<Collider2D> colliders, HashSet<Collider2D> onBodies)
        {
            body.velocity += gravity * body.gravityScale * Time.FRAME;
            Vector3 previous = body.transform.position;
            body.transform.position = previous + (Vector3)(body.velocity * Time.FRAME);
            Collider2D own = body.GetComponent<Collider2D>();
            if (own == null || own.isTrigger) return;
            foreach (Collider2D solid in colliders)
            {
                // A body is stopped only by colliders with no Rigidbody2D, so two bodies pass
                // through each other here, unlike Unity, where dynamic bodies push each other
                // apart.
                if (solid.isTrigger || onBodies.Contains(solid) || !Overlaps(own.bounds, solid.bounds)) continue;
                Vector3 position = body.transform.position;
                if (body.velocity.y <= 0 && own.bounds.min.y - (position.y - previous.y) >= solid.bounds.max.y - EPSILON)
                {
                    position.y += solid.bounds.max.y - own.bounds.min.y;
                    body.velocity = new Vector2(body.velocity.x, 0);
                }
                else
                {
                    position.x = previous.x;
                    body.transform.position = position;
                    if (Overlaps(own.bounds, solid.bounds))
                    {
                        position.y = previous.y;
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
                }
                body.transform.position = position;
            }
        }

        private static bool Overlaps(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x - EPSILON && a.max.x > b.min.x + EPSILON && a.min.y < b.max.y - EPSILON && a.max.y > b.min.y + EPSILON;
        }

        private static void Tell(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            if (trigger)
            {
                Host.SendAll(a.gameObject, "OnTrigger" + phase, b);
                Host.SendAll(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Host.SendAll(a.gameObject, "OnCollision" + phase, new Collision2D(b));
                Host.SendAll(b.gameObject, "OnCollision" + phase, new Collision2D(a));
            }
        }
    }
}
