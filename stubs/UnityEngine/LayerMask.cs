// Stand-in for UnityEngine.LayerMask: layer names and masks.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Bit mask of layers. Layer names: Unity's built-in layers, "Ground" at 8 (the layer the game's ground rays
	/// test with 1 &lt;&lt; 8); any other name gets the next free user layer the first time it is asked for.
	/// </summary>
	public partial struct LayerMask
	{
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "UI", 5 },
			{ "Ground", 8 },
		};
		static int s_NextUserLayer = 9;

		int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		/// <summary>The layer index of the name (-1 for an empty name or when all 32 layers are taken).</summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			lock (s_Layers)
			{
				int layer;
				if (!s_Layers.TryGetValue(layerName, out layer))
				{
					if (s_NextUserLayer > 31)
					{
						return -1;
					}
					layer = s_NextUserLayer++;
					s_Layers[layerName] = layer;
				}
				return layer;
			}
		}
	}
}
