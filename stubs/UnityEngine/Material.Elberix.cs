// Stand-in for UnityEngine.Material (ElbeRix's part): float properties kept by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Material
	{
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public void SetFloat(string propertyName, float value)
		{
			m_Floats[propertyName] = value;
		}

		/// <summary>The value set under the name; 0 unless set.</summary>
		public float GetFloat(string propertyName)
		{
			float value;
			return m_Floats.TryGetValue(propertyName, out value) ? value : 0f;
		}
	}
}
