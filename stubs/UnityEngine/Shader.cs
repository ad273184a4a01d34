// Stand-in for UnityEngine.Shader: a named shader; every named shader exists, and the device may not support one.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A shader found by name. The same name gives the same shader.
	/// </summary>
	public partial class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		/// <summary>Whether the device's graphics can run this shader (the device's answer; true unless set).</summary>
		public bool isSupported { get; set; } = true;

		/// <summary>
		/// The shader of that name; null for no name.
		/// </summary>
		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			Shader shader;
			if (!s_Shaders.TryGetValue(name, out shader) || !shader)
			{
				shader = new Shader();
				shader.name = name;
				s_Shaders[name] = shader;
			}
			return shader;
		}
	}
}
