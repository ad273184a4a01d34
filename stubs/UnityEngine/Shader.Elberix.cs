// Stand-in for UnityEngine.Shader (ElbeRix's part): whether the device can run the shader.
namespace UnityEngine
{
	public partial class Shader
	{
		/// <summary>Whether the device's graphics can run this shader (the device's answer; true unless set).</summary>
		public bool isSupported { get; set; } = true;
	}
}
