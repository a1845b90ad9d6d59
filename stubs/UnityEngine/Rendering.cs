// Stands in for Unity's mesh and renderer types. Nothing is drawn; meshes keep their data and bounds.
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get { return extents * 2f; } }

        internal static Bounds Around(Vector3[] points)
        {
            if (points == null || points.Length == 0) return new Bounds();
            Vector3 min = points[0], max = points[0];
            foreach (Vector3 p in points)
            {
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>The 8 corners carried through the transform, bounded again.</summary>
        internal Bounds ToWorld(Transform t)
        {
            var corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
                corners[i] = t.TransformPoint(center + Vector3.Scale(extents,
                    new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f)));
            return Around(corners);
        }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private int[] m_Triangles = new int[0];

        /// <summary>Setting the vertices recalculates the bounds, as in Unity.</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); bounds = Bounds.Around(m_Vertices); }
        }

        public Vector2[] uv { get; set; }
        public Vector3[] normals { get; set; }
        public Bounds bounds { get; private set; }

        /// <summary>Each vertex's normal: the normalized sum of its triangles' face normals.</summary>
        public void RecalculateNormals()
        {
            var sums = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]).normalized;
                sums[a] += face; sums[b] += face; sums[c] += face;
            }
            normals = sums.Select(n => n.normalized).ToArray();
        }

        public void RecalculateBounds() { bounds = Bounds.Around(m_Vertices); }

        /// <summary>Reorders the data for the GPU's cache in Unity; nothing to reorder here.</summary>
        public void Optimize() { }

        /// <summary>Refused (with an error) when an index points past the vertices.</summary>
        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set
            {
                value = value ?? new int[0];
                if (value.Any(i => i < 0 || i >= m_Vertices.Length))
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: "
                        + value.Length + ", VertexCount: " + m_Vertices.Length);
                    return;
                }
                m_Triangles = (int[])value.Clone();
            }
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public sealed class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        /// <summary>Draw order; 2000 is the default shaders' (geometry) queue.</summary>
        public int renderQueue { get; set; } = 2000;
    }

    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private bool m_OwnMaterials;

        /// <summary>The materials shared with every renderer using them.</summary>
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } }
        public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } }

        /// <summary>This renderer's own copies, made on first use, so changes stay on this object.</summary>
        public Material[] materials
        {
            get
            {
                if (!m_OwnMaterials)
                {
                    m_Materials = m_Materials.Select(m => m == null ? null : new Material { name = m.name + " (Instance)", color = m.color, mainTexture = m.mainTexture, renderQueue = m.renderQueue }).ToArray();
                    m_OwnMaterials = true;
                }
                return sharedMaterials;
            }
        }

        /// <summary>The first of this renderer's own materials; one set here is copied on the next read.</summary>
        public Material material
        {
            get { Material[] own = materials; return own.Length > 0 ? own[0] : null; }
            set { m_Materials = new[] { value }; m_OwnMaterials = false; }
        }

        /// <summary>World-space box around the object's mesh (a point at its position without one).</summary>
        public Bounds bounds
        {
            get
            {
                Mesh mesh = GetComponent<MeshFilter>()?.mesh;
                return mesh == null ? new Bounds(transform.position, Vector3.zero) : mesh.bounds.ToWorld(transform);
            }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer { }

    /// <summary>Line drawing settings; nothing is drawn here.</summary>
    public sealed class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }
}
