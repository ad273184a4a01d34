// Stand-in for UnityEngine.Shader: a shader known by its name (no GPU program behind it).
namespace UnityEngine
{
	/// <summary>A shader by name; the stand-in draws nothing, so every named shader can be had.</summary>
	public partial class Shader : Object
	{
		/// <summary>The shader of that name.</summary>
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}
}
