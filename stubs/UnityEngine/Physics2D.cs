// Stand-in for Unity's engine: 2D physics with box colliders, raycasts, bodies moved by their
// velocity, and trigger and collision messages when two colliders start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class LayerMask
    {
        public static int NameToLayer(string layerName) { return Array.IndexOf(UnityPlayer.Layers, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal virtual Vector2 Size { get { return Vector2.zero; } }

        internal (Vector2 min, Vector2 max) Box
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
                Vector2 half = new Vector2(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y)) / 2f;
                return (c - half, c + half);
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        static bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            ignored = new bool[32, 32];
            touching.Clear();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        /// <summary>The nearest collider on the masked layers that the ray meets; one that holds
        /// the origin is met at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        /// <summary>Every collider on the masked layers that the ray meets, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var (min, max) = c.Box;
                float near = 0f, far = distance;
                if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far))
                    continue;
                hits.Add(new RaycastHit2D { collider = c, distance = near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        static List<Collider2D> Colliders()
        {
            return UnityPlayer.LiveBehaviours().OfType<Collider2D>().ToList();
        }

        /// <summary>One physics step: bodies move by their velocity, then each pair of colliders
        /// that starts to overlap gets OnTriggerEnter2D (either one a trigger) or
        /// OnCollisionEnter2D, once.</summary>
        internal static void Step(float dt)
        {
            // A body only moves by velocity times dt here, with no gravity and no push-out, so it
            // passes through others; in Unity a Rigidbody2D falls and solid colliders stop it.
            foreach (Rigidbody2D body in UnityPlayer.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
                body.transform.position += (Vector3)(body.velocity * dt);
            List<Collider2D> colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    var (aMin, aMax) = a.Box;
                    var (bMin, bMax) = b.Box;
                    // Any two overlapping colliders count here, even with no Rigidbody2D on
                    // either, unlike Unity, where one of the pair needs one.
                    if (aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y) now.Add((a, b));
                }
            // Only the start of an overlap is reported here; no Stay or Exit messages follow,
            // unlike Unity.
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (!a.live || !b.live) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    UnityPlayer.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                    UnityPlayer.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    UnityPlayer.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    UnityPlayer.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            touching = now;
        }
    }
}
