// Stand-in for UnityEngine.Renderer (members the game calls): the material arrays of a renderer.
namespace UnityEngine
{
	public partial class Renderer
	{
		private Material[] m_ExtraMaterials = new Material[0];

		/// <summary>All shared materials: the shared material first, then any further ones set through the array.</summary>
		public Material[] sharedMaterials
		{
			get { return Join(sharedMaterial); }
			set { Split(value, false); }
		}

		/// <summary>All materials, the first one this renderer's own copy (see <see cref="material"/>).</summary>
		public Material[] materials
		{
			get { return Join(material); }
			set { Split(value, true); }
		}

		Material[] Join(Material first)
		{
			if (first == null && m_ExtraMaterials.Length == 0)
			{
				return new Material[0];
			}
			Material[] all = new Material[m_ExtraMaterials.Length + 1];
			all[0] = first;
			m_ExtraMaterials.CopyTo(all, 1);
			return all;
		}

		void Split(Material[] value, bool own)
		{
			Material first = (value != null && value.Length > 0) ? value[0] : null;
			if (own)
			{
				material = first;
			}
			else
			{
				sharedMaterial = first;
			}
			m_ExtraMaterials = (value != null && value.Length > 1) ? value[1..] : new Material[0];
		}
	}
}
