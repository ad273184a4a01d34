// Stand-in for UnityEngine.GUI (members the game calls): drawing a texture, which here only checks its argument.
namespace UnityEngine
{
	public static partial class GUI
	{
		/// <summary>Draws the texture over the rect; nothing is drawn here, a missing texture is reported as Unity does.</summary>
		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null)
			{
				Debug.LogError("Texture is null");
			}
		}
	}
}
