// Stand-in for UnityEngine.Texture: an image's size (no pixels are drawn).
namespace UnityEngine
{
	/// <summary>Base of textures: width and height in pixels.</summary>
	public partial class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}
}
