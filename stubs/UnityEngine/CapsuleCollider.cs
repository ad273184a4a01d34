// Stand-in for UnityEngine.CapsuleCollider: a capsule collider (centre, radius, height, axis in local units).
namespace UnityEngine
{
	/// <summary>Capsule collider; ray tests use the box around the capsule.</summary>
	public partial class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		/// <summary>Axis of the capsule: 0 = x, 1 = y, 2 = z.</summary>
		public int direction = 1;

		public override Bounds bounds
		{
			get
			{
				Vector3 size = Vector3.one * (radius * 2f);
				size[direction] = Mathf.Max(height, radius * 2f);
				return WorldBounds(center, size);
			}
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(CapsuleCollider), source, this);
		}
	}
}
