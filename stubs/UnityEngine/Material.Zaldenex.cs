// Stand-in for UnityEngine.Material (members the game calls): the main texture's scale.
namespace UnityEngine
{
	public partial class Material
	{
		/// <summary>Tiling of the main texture ("_MainTex").</summary>
		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}
	}
}
