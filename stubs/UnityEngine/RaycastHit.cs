// Stand-in for UnityEngine.RaycastHit: what a ray struck.
namespace UnityEngine
{
	/// <summary>Result of <see cref="Physics.Raycast(Ray, out RaycastHit)"/>: the collider hit, where, and how far.</summary>
	public partial struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }

		public Transform transform
		{
			get { return (collider != null) ? collider.transform : null; }
		}

		public Rigidbody rigidbody
		{
			get { return (collider != null) ? collider.attachedRigidbody : null; }
		}
	}
}
