// Stand-in for UnityEngine's 2D physics: box colliders, gravity on Rigidbody2D and Physics2D.Linecast.
// The loop (Engine) moves the bodies and sends OnTriggerEnter2D.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A unit box scaled by its object's localScale, centred on its position.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal (Vector2 min, Vector2 max) Box()
        {
            Vector3 p = transform.position, s = transform.localScale;
            float hx = System.Math.Abs(s.x) / 2f, hy = System.Math.Abs(s.y) / 2f;
            return (new Vector2(p.x - hx, p.y - hy), new Vector2(p.x + hx, p.y + hy));
        }
    }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        internal float fallSpeed;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        /// <summary>A name met for the first time gets the next free user layer, from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }
    }

    public static class Physics2D
    {
        /// <summary>The first collider in the mask's layers whose box the segment crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (Collider2D c in Engine.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Box();
                if (Clip(start, end, min, max, out float t) && t < best) { best = t; hit.collider = c; }
            }
            return hit;
        }

        static bool Clip(Vector2 a, Vector2 b, Vector2 min, Vector2 max, out float t0)
        {
            float dx = b.x - a.x, dy = b.y - a.y, t1 = 1f;
            float[] p = { -dx, dx, -dy, dy }, q = { a.x - min.x, max.x - a.x, a.y - min.y, max.y - a.y };
            t0 = 0f;
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0f) { if (q[i] < 0f) return false; continue; }
                float r = q[i] / p[i];
                if (p[i] < 0f) { if (r > t1) return false; if (r > t0) t0 = r; }
                else { if (r < t0) return false; if (r < t1) t1 = r; }
            }
            return true;
        }
    }
}
