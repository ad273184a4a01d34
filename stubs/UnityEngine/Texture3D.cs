// Stand-in for UnityEngine.Texture3D: a volume texture (a holder; nothing is rendered).
namespace UnityEngine
{
	public partial class Texture3D : Texture
	{
	}
}
