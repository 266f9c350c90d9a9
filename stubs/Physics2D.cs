// Stand-in for Unity's 2D physics, kept plain: gravity, drag and velocity for bodies, landing on
// top of solid colliders, and trigger and collision messages between touching boxes. Own code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        /// <summary>Host.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        internal static void Reset()
        {
            Array.Clear(ignored);
            contacts.Clear();
        }

        /// <summary>The collider's box in world space: (left, bottom, right, top).</summary>
        static (float l, float b, float r, float t) Box(Collider2D c)
        {
            Vector3 scale = c.transform.lossyScale;
            Vector2 size = c is BoxCollider2D box ? box.size : Vector2.zero;
            Vector3 center = c.transform.position + Vector3.Scale(scale, c.offset);
            float w = Math.Abs(size.x * scale.x) / 2, h = Math.Abs(size.y * scale.y) / 2;
            return (center.x - w, center.y - h, center.x + w, center.y + h);
        }

        static Rigidbody2D Body(Collider2D c)
        {
            for (var t = c.transform; t != null; t = t.parent)
            {
                var body = t.GetComponent<Rigidbody2D>();
                if (body) return body;
            }
            return null;
        }

        static bool Ignored(Collider2D a, Collider2D b) => ignored[a.gameObject.layer, b.gameObject.layer];

        internal static void Step()
        {
            var colliders = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            var bodies = colliders.Select(Body).ToList();
            var solids = colliders.Where((c, i) => !c.isTrigger && bodies[i] == null).ToList();
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody2D>()).Where(b => !b.isKinematic).ToList())
                Move(body, colliders.Where((c, i) => !c.isTrigger && bodies[i] == body).ToList(), solids);

            var boxes = colliders.Select(Box).ToList();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j] || Ignored(a, b)) continue;
                    var (al, ab, ar, at) = boxes[i];
                    var (bl, bb, br, bt) = boxes[j];
                    if (al > br || bl > ar || ab > bt || bb > at) continue;
                    now[a.id < b.id ? (a, b) : (b, a)] = a.isTrigger || b.isTrigger;
                }

            var before = contacts;
            var ended = before.Where(p => !now.ContainsKey(p.Key)).ToList();
            contacts = now;
            foreach (var pair in now.ToList())
                if (contacts.ContainsKey(pair.Key))
                    Tell(pair.Key, pair.Value, pair.Value ? before.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D"
                        : before.ContainsKey(pair.Key) ? null : "OnCollisionEnter2D");
            foreach (var pair in ended) Exit(pair);
        }

        /// <summary>Ends at once the contacts of colliders that were disabled, deactivated or destroyed.</summary>
        internal static void Forget()
        {
            foreach (var pair in contacts.Where(p => !Live(p.Key.Item1) || !Live(p.Key.Item2)).ToList())
                if (contacts.Remove(pair.Key)) Exit(pair);
        }

        static bool Live(Collider2D c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void Exit(KeyValuePair<(Collider2D, Collider2D), bool> pair) =>
            Tell(pair.Key, pair.Value, pair.Value ? "OnTriggerExit2D" : "OnCollisionExit2D");

        static void Tell((Collider2D a, Collider2D b) pair, bool trigger, string message)
        {
            if (message == null) return;
            if (pair.a.gameObject) Engine.Send(pair.a.gameObject, message, trigger ? pair.b : (object)new Collision2D(pair.b));
            if (pair.b.gameObject) Engine.Send(pair.b.gameObject, message, trigger ? pair.a : (object)new Collision2D(pair.a));
        }

        /// <summary>Gravity, drag and velocity; a box that crosses the top of a solid from above is set
        /// on top of it.</summary>
        static void Move(Rigidbody2D body, List<Collider2D> own, List<Collider2D> solids)
        {
            float dt = Time.deltaTime;
            Vector2 v = body.velocity;
            // Gravity is fixed at 9.81 downward here, while Unity takes it from Physics2D.gravity,
            // which can be changed.
            v.y -= 9.81f * body.gravityScale * dt;
            v /= 1 + body.drag * dt;
            var bottoms = own.Select(c => Box(c).b).ToList();
            body.transform.position += (Vector3)(v * dt);
            float lift = 0;
            for (int i = 0; i < own.Count; i++)
            {
                var box = Box(own[i]);
                foreach (var s in solids)
                {
                    var top = Box(s);
                    // Only a box that was above the solid's top before the move is pushed back up.
                    // Side and underside overlaps are never separated, unlike Unity, which
                    // resolves overlaps in every direction.
                    if (!Ignored(own[i], s) && box.l < top.r && box.r > top.l && bottoms[i] >= top.t - 1e-3f && box.b < top.t)
                        lift = Math.Max(lift, top.t - box.b);
                }
            }
            if (lift > 0)
            {
                body.transform.position += new Vector3(0, lift);
                v.y = 0;
            }
            body.velocity = v;
        }
    }
}
