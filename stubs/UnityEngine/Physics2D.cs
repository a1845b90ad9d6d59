// Stands in for Unity's 2D physics queries: lines cast against the box colliders (BoxCollider2D) of active objects.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    /// <summary>A box of the given size around the object's origin (x and y), scaled with its transform.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; } = new Vector2(1f, 1f);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>The first enabled box on a layer in the mask that the line from start to end meets. A line
        /// starting inside a box hits it at distance 0, with the normal against the line.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            Vector2 d = end - start;
            float nearest = float.PositiveInfinity;
            foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider2D)))
            {
                var box = (BoxCollider2D)o;
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Bounds b = new Bounds(Vector3.zero, new Vector3(box.size.x, box.size.y, 0f)).ToWorld(box.transform);
                if (Enter(start, d, b, out float t, out Vector2 normal) && t * d.magnitude < nearest)
                {
                    nearest = t * d.magnitude;
                    hit = new RaycastHit2D { collider = box, point = start + d * t, normal = normal, distance = nearest };
                }
            }
            return hit;
        }

        /// <summary>Where along the segment (0..1) it enters the box, and the face's outward normal.</summary>
        private static bool Enter(Vector2 o, Vector2 d, Bounds b, out float t, out Vector2 normal)
        {
            float tMin = 0f, tMax = 1f;
            normal = d.magnitude > 0f ? d * (-1f / d.magnitude) : Vector2.zero;
            float[] os = { o.x, o.y }, ds = { d.x, d.y };
            float[] lo = { b.center.x - b.extents.x, b.center.y - b.extents.y }, hi = { b.center.x + b.extents.x, b.center.y + b.extents.y };
            t = 0f;
            for (int i = 0; i < 2; i++)
            {
                if (ds[i] == 0f)
                {
                    if (os[i] < lo[i] || os[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                if (Math.Min(t1, t2) > tMin)
                {
                    tMin = Math.Min(t1, t2);
                    normal = i == 0 ? new Vector2(-Math.Sign(ds[i]), 0f) : new Vector2(0f, -Math.Sign(ds[i]));
                }
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            t = tMin;
            return tMin <= tMax;
        }
    }
}
