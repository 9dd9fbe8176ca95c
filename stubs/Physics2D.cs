// Stand-in for Unity's 2D physics: box colliders, point and circle queries, and trigger
// messages between colliders that begin or stop overlapping.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center => transform.TransformPoint(offset);

        /// <summary>Half the axis-aligned size, scaled with the transform.</summary>
        internal abstract Vector2 HalfSize { get; }

        /// <summary>The point of this shape nearest to p, p itself when inside.</summary>
        internal Vector2 Closest(Vector2 p)
        {
            Vector2 c = Center, h = HalfSize;
            return new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 da = HalfSize, db = other.HalfSize, ca = Center, cb = other.Center;
            return System.Math.Abs(ca.x - cb.x) <= da.x + db.x && System.Math.Abs(ca.y - cb.y) <= da.y + db.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(System.Math.Abs(size.x * s.x) / 2f, System.Math.Abs(size.y * s.y) / 2f);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Host.Live<Collider2D>().Where(c => c.enabled).ToList();

        /// <summary>With the zero direction that src/ uses: the colliders containing the point, nearest the camera first. There are no layers, so any mask takes every collider.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1) =>
            Colliders().Where(c => Vector2.Distance(c.Closest(origin), origin) <= 0f)
                .OrderBy(c => c.transform.position.z).Select(c => new RaycastHit2D { collider = c }).ToArray();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1) =>
            RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c => Vector2.Distance(c.Closest(point), point) <= radius).ToArray();

        /// <summary>Sends OnTriggerEnter2D and OnTriggerExit2D to both sides of each pair with a trigger.</summary>
        internal static void StepTriggers()
        {
            List<Collider2D> all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Send(pair, "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (self != null)
                    foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        mb.Send(message, other);
        }
    }
}
