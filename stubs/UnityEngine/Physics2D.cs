// Stand-in for the Unity engine: plain 2D physics (axis-aligned boxes, falling bodies, trigger and landing contacts).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>How AddForce applies.</summary>
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>A 2D collider, treated as an axis-aligned box of `size` (world units, scaled by lossyScale).</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;
        public bool isTrigger;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                Vector3 center = new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z);
                // Rotation is ignored and every collider becomes an axis-aligned box with zero
                // depth, whereas Unity's bounds follow the real shape and rotation.
                return new Bounds(center, new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0));
            }
        }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = (Rigidbody2D)t.gameObject.FindComponent(typeof(Rigidbody2D));
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            return bounds.Contains(point);
        }
    }

    /// <summary>A box collider.</summary>
    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>A polygon collider, treated as its box.</summary>
    public class PolygonCollider2D : Collider2D
    {
    }

    /// <summary>A circle collider, treated as the box of side 2r.</summary>
    public class CircleCollider2D : Collider2D
    {
        /// <summary>
        /// Here the radius is just half of size.x and the collider stays a box scaled per axis,
        /// unlike Unity's round circle collider.
        /// </summary>
        public float radius
        {
            get { return size.x / 2; }
            set { size = new Vector2(value * 2, value * 2); }
        }
    }

    /// <summary>A 2D body: falls with gravityScale and moves by velocity unless kinematic.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public float mass = 1f;

        /// <summary>Impulse changes the velocity by force/mass; a force acts over one frame.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            float m = mass > 0 ? mass : 1f;
            velocity += mode == ForceMode2D.Impulse ? force / m : force / m * Time.FrameSeconds;
        }
    }

    /// <summary>A contact passed to OnCollisionEnter2D.</summary>
    public class Collision2D
    {
        public Collider2D collider;
    }

    /// <summary>The result of a 2D ray test; its collider is null when nothing was hit.</summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    /// <summary>2D physics queries and the per-frame step.</summary>
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The collider at the ray's x,y on the mask's layers with the smallest z.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float bestZ = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float z = c.transform.position.z;
                // Only the ray's origin is tested, and direction and distance are ignored, so the
                // overlapping collider with the lowest z wins; Unity casts along the ray and
                // returns the first hit along it.
                if (c.OverlapPoint(ray.origin) && z < bestZ)
                {
                    bestZ = z;
                    hit.collider = c;
                }
            }
            return hit;
        }

        private static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Behaviour b in Engine.Behaviours)
            {
                Collider2D c = b as Collider2D;
                if (c != null && !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        /// <summary>One frame: bodies fall and move, then new overlaps send trigger or collision messages.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (go.isAsset || !go.activeInHierarchy)
                {
                    continue;
                }
                Rigidbody2D body = (Rigidbody2D)go.FindComponent(typeof(Rigidbody2D));
                if (body == null)
                {
                    continue;
                }
                if (!body.isKinematic)
                {
                    body.velocity += gravity * body.gravityScale * dt;
                }
                go.transform.position += (Vector3)(body.velocity * dt);
            }

            List<Collider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i];
                    Collider2D b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody;
                    Rigidbody2D rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb))
                    {
                        continue;
                    }
                    if (!a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    bool solid = !a.isTrigger && !b.isTrigger;
                    if (solid && (ra == null || rb == null) && (ra ?? rb).isKinematic)
                    {
                        continue;
                    }
                    if (solid && (ra == null || rb == null))
                    {
                        Land(ra ?? rb, ra == null ? b : a, ra == null ? a : b);
                    }
                    var key = (a, b);
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        entered.Add(key);
                    }
                }
            }
            touching = now;
            // Only enter messages are sent; Unity also sends Stay and Exit messages and reports
            // solid contacts between two dynamic bodies, which here pass through each other with
            // no message.
            foreach (var pair in entered)
            {
                Collider2D a = pair.Item1;
                Collider2D b = pair.Item2;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendMessage(a.gameObject, "OnTriggerEnter2D", b, true);
                    Engine.SendMessage(b.gameObject, "OnTriggerEnter2D", a, true);
                }
                else if (a.attachedRigidbody == null || b.attachedRigidbody == null)
                {
                    Engine.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b }, true);
                    Engine.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a }, true);
                }
            }
        }

        /// <summary>A body that meets a collider without a body stops on top of it.</summary>
        private static void Land(Rigidbody2D body, Collider2D own, Collider2D ground)
        {
            // Unity separates bodies along the shortest direction and keeps sliding velocity; this
            // stub only lifts the body upward onto the top of the ground and zeroes its whole
            // velocity.
            float lift = ground.bounds.max.y - own.bounds.min.y;
            if (lift > 0)
            {
                body.transform.position += new Vector3(0, lift, 0);
            }
            body.velocity = Vector2.zero;
        }
    }
}
