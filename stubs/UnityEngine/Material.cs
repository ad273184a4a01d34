// Stand-in for UnityEngine.Material: holds a shader, colour, textures and their offsets/scales by property name.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Material properties kept by name: "_MainTex" for mainTexture and its offset/scale (scale (1, 1) unless set),
	/// "_Color" for color (white unless set).
	/// </summary>
	public partial class Material : Object
	{
		private Dictionary<string, Vector2> m_TexOffsets = new Dictionary<string, Vector2>();
		private Dictionary<string, Vector2> m_TexScales = new Dictionary<string, Vector2>();
		private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
		}

		/// <summary>A copy of <paramref name="source"/>'s shader and properties.</summary>
		public Material(Material source)
		{
			CopyPropertiesFromMaterial(source);
			name = source.name;
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			m_Colors[propertyName] = color;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_Textures[propertyName] = texture;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			m_TexOffsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return m_TexOffsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			m_TexScales[propertyName] = scale;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return m_TexScales.TryGetValue(propertyName, out v) ? v : Vector2.one;
		}

		/// <summary>
		/// Unlike Unity, which copies float properties too and leaves this material's shader as it
		/// is, this stub also takes mat's shader and copies only the colours, textures and texture
		/// offsets and scales. Values set with SetFloat are not copied, so the copy constructor and
		/// CloneObject lose them.
		/// </summary>
		public void CopyPropertiesFromMaterial(Material mat)
		{
			shader = mat.shader;
			m_TexOffsets = new Dictionary<string, Vector2>(mat.m_TexOffsets);
			m_TexScales = new Dictionary<string, Vector2>(mat.m_TexScales);
			m_Textures = new Dictionary<string, Texture>(mat.m_Textures);
			m_Colors = new Dictionary<string, Color>(mat.m_Colors);
		}

		internal override Object CloneObject()
		{
			Material copy = (Material)base.CloneObject();
			copy.CopyPropertiesFromMaterial(this);
			return copy;
		}
	}
}
