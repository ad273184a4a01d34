// Stand-in for UnityEngine.Renderer: holds the materials an object would be drawn with (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// Holds the shared material; reading <see cref="material"/> first gives this renderer its own copy, as Unity does.
	/// </summary>
	public partial class Renderer : Component
	{
		private Material m_SharedMaterial;
		private bool m_OwnsMaterial;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set
			{
				m_SharedMaterial = value;
				m_OwnsMaterial = false;
			}
		}

		/// <summary>This renderer's own material: a copy of the shared one made on first use (a default one if none).</summary>
		public Material material
		{
			get
			{
				if (!m_OwnsMaterial)
				{
					m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material(Shader.Find("Diffuse"));
					m_OwnsMaterial = true;
				}
				return m_SharedMaterial;
			}
			set
			{
				m_SharedMaterial = value;
				m_OwnsMaterial = true;
			}
		}

		internal override void CopyEngineState(Component source)
		{
			Renderer r = (Renderer)source;
			enabled = r.enabled;
			m_SharedMaterial = r.m_SharedMaterial;
		}
	}
}
