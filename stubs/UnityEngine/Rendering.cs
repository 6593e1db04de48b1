// Stand-in for Unity's renderers, MeshFilter and Mesh: nothing is drawn; a renderer keeps its
// materials (reading `material` gives this renderer its own copy, as in Unity), whether it is
// enabled, and knows its world bounds from its mesh or sprite.
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Renderer : Component
    {
        static readonly ConditionalWeakTable<Material, Renderer> owners = new ConditionalWeakTable<Material, Renderer>();
        bool m_Enabled = true;
        Material[] m_Materials = new Material[0];
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new[] { value }; else m_Materials[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }
        public Material material { get { return Own(0); } set { sharedMaterial = value; } }
        public Material[] materials
        {
            get { for (int i = 0; i < m_Materials.Length; i++) Own(i); return sharedMaterials; }
            set { sharedMaterials = value; }
        }
        Material Own(int i)
        {
            if (i >= m_Materials.Length || m_Materials[i] == null) return null;
            if (!owners.TryGetValue(m_Materials[i], out Renderer owner) || owner != this)
            {
                m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                owners.Add(m_Materials[i], this);
            }
            return m_Materials[i];
        }

        public Bounds bounds
        {
            get
            {
                Mesh mesh = GetComponent<MeshFilter>()?.sharedMesh;
                if (mesh != null) return WorldBounds(transform, mesh.bounds);
                if (this is SpriteRenderer sr && sr.sprite != null) return WorldBounds(transform, sr.sprite.bounds);
                // A LineRenderer, or any renderer with neither a mesh nor a sprite, gets an empty
                // box at its transform's position here; Unity bounds a LineRenderer around its
                // points.
                return new Bounds(transform.position, Vector3.zero);
            }
        }
        internal static Bounds WorldBounds(Transform t, Bounds local)
        {
            Vector3 c = local.center, e = local.extents;
            var b = new Bounds(t.TransformPoint(c), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            return b;
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };
        public bool useWorldSpace { get; set; } = true;
        public int positionCount
        {
            get { return m_Positions.Length; }
            set { System.Array.Resize(ref m_Positions, Mathf.Max(0, value)); }
        }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            m_Positions[index] = position;
        }
        public Vector3 GetPosition(int index) { return index >= 0 && index < m_Positions.Length ? m_Positions[index] : Vector3.zero; }
        /// <summary>
        /// This replaces the array, so positionCount becomes positions.Length; Unity's SetPositions
        /// leaves positionCount as it is and copies only that many points.
        /// </summary>
        public void SetPositions(Vector3[] positions) { m_Positions = (Vector3[])positions.Clone(); }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
        public Mesh mesh
        {
            get
            {
                if (m_Mesh != null && m_Mesh.owner != this) m_Mesh = new Mesh(m_Mesh) { name = m_Mesh.name + " Instance", owner = this };
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }

    public sealed class Mesh : Object
    {
        internal Component owner;
        Vector3[] m_Vertices = new Vector3[0];
        int[] m_Triangles = new int[0];

        public Mesh() { }
        internal Mesh(Mesh source)
        {
            m_Vertices = source.vertices; m_Triangles = source.triangles; bounds = source.bounds;
        }
        public Bounds bounds { get; set; }
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); RecalculateBounds(); } }
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); RecalculateBounds(); } }
        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = default(Bounds); return; }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
            bounds = b;
        }
    }
}
