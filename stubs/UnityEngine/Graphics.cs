// Stand-in for UnityEngine.Graphics: draws nothing; Blit makes the destination the active target with the source as the material's main texture.
namespace UnityEngine
{
	/// <summary>
	/// Drawing calls of the engine.
	/// </summary>
	public static partial class Graphics
	{
		/// <summary>
		/// Copies source into dest through mat: the material gets source as its main texture, and dest
		/// becomes the active render target.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			mat.mainTexture = source;
			RenderTexture.active = dest;
		}
	}
}
