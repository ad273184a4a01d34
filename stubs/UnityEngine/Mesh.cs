// Stand-in for UnityEngine.Mesh: vertex, triangle and UV arrays of a mesh (held, not rendered).
namespace UnityEngine
{
	/// <summary>Mesh data; bounds and normals are computed from the vertices and triangles.</summary>
	public sealed partial class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		int[] m_Triangles = new int[0];
		Vector2[] m_UV = new Vector2[0];
		Vector3[] m_Normals = new Vector3[0];
		Bounds m_Bounds;

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = (Vector2[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])value.Clone(); } }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		/// <summary>Removes all vertex data and triangles.</summary>
		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Triangles = new int[0];
			m_UV = new Vector2[0];
			m_Normals = new Vector3[0];
			m_Bounds = new Bounds();
		}

		/// <summary>Normals as the normalized sum of the face normals of the triangles around each vertex.</summary>
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face;
				n[b] += face;
				n[c] += face;
			}
			for (int i = 0; i < n.Length; i++)
			{
				n[i] = n[i].normalized;
			}
			m_Normals = n;
		}

		/// <summary>Bounds as the box around the vertices.</summary>
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices)
			{
				b.Encapsulate(v);
			}
			m_Bounds = b;
		}
	}
}
