// Stands in for Unity's physics queries: rays cast against the box colliders of active objects.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin, m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get { return m_Origin; } }
        public Vector3 direction { get { return m_Direction; } }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; internal set; }
        public Transform transform { get { return m_Collider?.transform; } }
        public Collider collider { get { return m_Collider; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A unit box around its center (in the object's space), scaled and turned with the transform.</summary>
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
    }

    /// <summary>A body the fixed steps of EngineLoop move by its velocity (no forces or collisions).</summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public static class LayerMask
    {
        private static readonly string[] s_BuiltIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        /// <summary>Only Unity's built-in layers are known here (the project's layer settings are not part of
        /// the sources): other names give -1, as an unknown name does in Unity.</summary>
        public static int NameToLayer(string layerName) { return Array.IndexOf(s_BuiltIn, layerName); }

        /// <summary>A built-in layer's name; "" for the others, as for an unnamed layer in Unity.</summary>
        public static string LayerToName(int layer) { return layer >= 0 && layer < s_BuiltIn.Length ? s_BuiltIn[layer] ?? "" : ""; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        /// <summary>The nearest collider the ray enters within the distance, on a layer in the mask.
        /// A ray starting inside a collider does not hit it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                var box = (BoxCollider)o;
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Bounds b = new Bounds(box.center, Vector3.one).ToWorld(box.transform);
                if (Enter(ray, b, out float distance) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.m_Collider = box;
                    hitInfo.point = ray.origin + ray.direction.normalized * distance;
                }
            }
            return hitInfo.m_Collider != null;
        }

        private static bool Enter(Ray ray, Bounds b, out float distance)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.center.x - b.extents.x, b.center.y - b.extents.y, b.center.z - b.extents.z };
            float[] hi = { b.center.x + b.extents.x, b.center.y + b.extents.y, b.center.z + b.extents.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            distance = tMin;
            return tMin <= tMax && tMin >= 0f;
        }
    }
}
