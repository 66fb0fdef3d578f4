// Stand-in for Unity's 2D physics (not Unity's code): boxes around transforms, gravity, push-out from
// solid colliders, and the contact messages; no rotation, friction or joints at work.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float angularVelocity;
        public float angularDrag;
        public float mass = 1f;
        public bool isKinematic;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public bool IsTouching(Collider2D collider) => gameObject.components.OfType<Collider2D>().Any(c => Physics2D.Touching(c, collider));
    }

    /// <summary>
    /// In Unity, Collider2D is abstract and size belongs to shapes such as BoxCollider2D; here
    /// every collider is this one axis-aligned box, its size multiplied by the transform's scale.
    /// </summary>
    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal Vector2 Center => (Vector2)transform.position + offset;
        internal Vector2 Half => new Vector2(Math.Abs(size.x * transform.localScale.x) / 2f, Math.Abs(size.y * transform.localScale.y) / 2f);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
    }

    public class HingeJoint2D : Component
    {
        public bool useLimits;
        public bool useMotor;
        public JointMotor2D motor;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public struct LayerMask
    {
        public int value;
        static string[] layers;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // The layer list of ProjectSettings/TagManager.asset, copied beside the program.
        static string[] Layers => layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
            .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.TrimStart().StartsWith("-"))
            .Select(l => l.Trim().TrimStart('-').Trim()).ToArray();

        public static string LayerToName(int layer) => layer >= 0 && layer < Layers.Length ? Layers[layer] : "";

        public static int NameToLayer(string layerName) => Array.IndexOf(Layers, layerName);
    }

    public static class Physics2D
    {
        internal static List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();
        const float Skin = 0.001f;

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Engine.Live<Collider2D>().FirstOrDefault(c =>
            {
                Vector2 center = c.Center, half = c.Half;
                float dx = point.x - Math.Clamp(point.x, center.x - half.x, center.x + half.x);
                float dy = point.y - Math.Clamp(point.y, center.y - half.y, center.y + half.y);
                return (layerMask & (1 << c.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius;
            });
        }

        static Vector2 Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.Center, ha = a.Half, cb = b.Center, hb = b.Half;
            return new Vector2(ha.x + hb.x - Math.Abs(ca.x - cb.x), ha.y + hb.y - Math.Abs(ca.y - cb.y));
        }

        internal static bool Touching(Collider2D a, Collider2D b)
        {
            Vector2 overlap = Overlap(a, b);
            return a != b && overlap.x >= -Skin && overlap.y >= -Skin;
        }

        static bool IsDynamic(Collider2D c)
        {
            Rigidbody2D body = c.GetComponent<Rigidbody2D>();
            return body != null && !body.isKinematic;
        }

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Engine.Live<Collider2D>();
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>().Where(b => !b.isKinematic))
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                body.position += body.velocity * dt;
                foreach (Collider2D a in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    // Only colliders without a non-kinematic body push back, so two dynamic bodies
                    // overlap freely here and are only reported as touching, while Unity would
                    // push them apart.
                    foreach (Collider2D solid in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger && !IsDynamic(c)))
                    {
                        Vector2 overlap = Overlap(a, solid);
                        if (overlap.x <= 0f || overlap.y <= 0f)
                        {
                            continue;
                        }
                        Vector2 away = a.Center - solid.Center;
                        if (overlap.x < overlap.y)
                        {
                            body.position += new Vector2(Math.Sign(away.x) * overlap.x, 0f);
                            body.velocity.x = 0f;
                        }
                        else
                        {
                            body.position += new Vector2(0f, Math.Sign(away.y) * overlap.y);
                            body.velocity.y = 0f;
                        }
                    }
                }
            }

            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && Touching(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                bool was = contacts.Contains((a, b)) || contacts.Contains((b, a));
                // Overlapping trigger pairs get no OnTriggerStay2D here, unlike Unity, which keeps
                // sending it for as long as they overlap.
                if (a.isTrigger || b.isTrigger)
                {
                    if (!was)
                    {
                        Tell(a, b, "OnTriggerEnter2D");
                    }
                }
                else
                {
                    Tell(a, b, was ? "OnCollisionStay2D" : "OnCollisionEnter2D");
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1)) && p.Item1 && p.Item2))
            {
                Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            }
            contacts = now;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            Engine.Send(a.gameObject, message, trigger ? b : new Collision2D { gameObject = b.gameObject });
            Engine.Send(b.gameObject, message, trigger ? a : new Collision2D { gameObject = a.gameObject });
        }
    }
}
