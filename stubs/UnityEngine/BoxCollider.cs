// Stand-in for UnityEngine.BoxCollider: a box collider (centre and size in local units).
namespace UnityEngine
{
	/// <summary>Box collider; its world bounds are the transformed box.</summary>
	public partial class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return WorldBounds(center, size); }
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(BoxCollider), source, this);
		}
	}
}
