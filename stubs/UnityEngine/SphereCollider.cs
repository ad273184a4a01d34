// Stand-in for UnityEngine.SphereCollider: a sphere collider (centre and radius in local units).
namespace UnityEngine
{
	/// <summary>Sphere collider; ray tests use the box around the sphere.</summary>
	public partial class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get { return WorldBounds(center, Vector3.one * (radius * 2f)); }
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(SphereCollider), source, this);
		}
	}
}
