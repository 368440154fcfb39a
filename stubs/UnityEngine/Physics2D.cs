// Stand-in for Unity's 2D physics (plain boxes, no rotation): bodies fall and land on solid colliders
// without a body; contacts send OnTriggerEnter2D, OnCollisionEnter2D and OnCollisionExit2D by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        public void AddForce(Vector2 force)
        {
            velocity += force * 0.02f / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// Only the root object's Rigidbody2D counts here, unlike Unity, where a collider joins the
        /// nearest Rigidbody2D on its own object or a parent.
        /// </summary>
        internal Rigidbody2D body => transform.root.gameObject.GetComponent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// These edges ignore the transform's scale, unlike Unity, whose collider bounds grow and
        /// shrink with it.
        /// </summary>
        internal float Left => transform.position.x - size.x / 2;
        internal float Right => transform.position.x + size.x / 2;
        internal float Bottom => transform.position.y - size.y / 2;
        internal float Top => transform.position.y + size.y / 2;
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        const float Touch = 0.01f;
        internal static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<BoxCollider2D> colliders = World.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            // Each collider's body is looked up once a step.
            Dictionary<BoxCollider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => c.body);
            List<BoxCollider2D> grounds = colliders.Where(c => !c.isTrigger && bodies[c] == null).ToList();
            foreach (Rigidbody2D body in bodies.Values.Where(b => b != null).Distinct().ToList())
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                List<BoxCollider2D> solids = colliders.Where(c => !c.isTrigger && bodies[c] == body).ToList();
                List<float> before = solids.Select(s => s.Bottom).ToList();
                body.transform.position += (Vector3)(body.velocity * dt);
                for (int i = 0; i < solids.Count; i++)
                {
                    foreach (BoxCollider2D ground in grounds)
                    {
                        BoxCollider2D s = solids[i];
                        // Only a fall onto a ground's top is stopped here; unlike Unity, sides and
                        // undersides of solid colliders let bodies through.
                        if (s.Bottom < ground.Top && before[i] >= ground.Top - 0.001f && s.Left < ground.Right && ground.Left < s.Right)
                        {
                            body.transform.position += new Vector3(0, ground.Top - s.Bottom, 0);
                            body.velocity.y = System.Math.Max(body.velocity.y, 0);
                        }
                    }
                }
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i].id < colliders[j].id ? colliders[i] : colliders[j];
                    BoxCollider2D b = a == colliders[i] ? colliders[j] : colliders[i];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Two solid colliders that both have a body never meet here, unlike Unity,
                    // where two dynamic bodies collide.
                    if (a.transform.root == b.transform.root || (!trigger && bodies[a] != null && bodies[b] != null)
                        || a.Left > b.Right + Touch || b.Left > a.Right + Touch || a.Bottom > b.Top + Touch || b.Bottom > a.Top + Touch)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        Send(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                    }
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)))
            {
                // Triggers that part get no OnTriggerExit2D here, unlike Unity, which sends it.
                if (!a.isTrigger && !b.isTrigger && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Send(a, b, "OnCollisionExit2D");
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send(BoxCollider2D a, BoxCollider2D b, string message)
        {
            bool trigger = message == "OnTriggerEnter2D";
            World.SendTo(a.gameObject, message, trigger ? b : (object)new Collision2D { collider = b });
            World.SendTo(b.gameObject, message, trigger ? a : (object)new Collision2D { collider = a });
        }
    }
}
