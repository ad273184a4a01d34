// Stand-in for UnityEngine.MeshRenderer: a Renderer for a mesh.
namespace UnityEngine
{
	/// <summary>A renderer of a mesh; see Renderer.</summary>
	public partial class MeshRenderer : Renderer
	{
	}
}
