// Stand-in for UnityEngine.MeshFilter: the component that holds an object's mesh.
namespace UnityEngine
{
	/// <summary>Holds the mesh drawn by the object's MeshRenderer.</summary>
	public sealed partial class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(MeshFilter), source, this);
		}
	}
}
