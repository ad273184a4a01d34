// Stand-in for UnityEngine.RenderTexture: a render target of a size; holds no pixels.
namespace UnityEngine
{
	/// <summary>
	/// A texture that can be rendered into.
	/// </summary>
	public partial class RenderTexture : Texture
	{
		/// <summary>The target that rendering currently goes to; null for the screen.</summary>
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		/// <summary>Depth buffer bits.</summary>
		public int depth { get; set; }
	}
}
