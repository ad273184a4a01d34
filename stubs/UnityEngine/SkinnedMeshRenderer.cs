// Stand-in for UnityEngine.SkinnedMeshRenderer: a renderer of a skinned (bone-deformed) mesh.
namespace UnityEngine
{
	/// <summary>Skinned mesh renderer; keeps its mesh besides what every Renderer keeps.</summary>
	public partial class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(SkinnedMeshRenderer), source, this);
		}
	}
}
