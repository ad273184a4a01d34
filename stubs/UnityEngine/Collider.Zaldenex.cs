// Stand-in for UnityEngine.Collider (members the game's 3D code calls): world bounds and the ray test against them.
namespace UnityEngine
{
	/// <summary>
	/// Collider: world-space bounds that <see cref="Physics.Raycast(Ray, out RaycastHit)"/> tests.
	/// </summary>
	public partial class Collider : Component
	{
		/// <summary>The Rigidbody on this object or a parent, or null.</summary>
		public Rigidbody attachedRigidbody
		{
			get { return GetComponentInParent<Rigidbody>(); }
		}

		/// <summary>World-space box around the collider; a bare collider is a point at its transform.</summary>
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		/// <summary>Bounds of a local box (centre, size) carried into world space by the transform.</summary>
		protected Bounds WorldBounds(Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(transform.TransformPoint(center - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				Vector3 corner = new Vector3(((i & 1) != 0) ? e.x : -e.x, ((i & 2) != 0) ? e.y : -e.y, ((i & 4) != 0) ? e.z : -e.z);
				b.Encapsulate(transform.TransformPoint(center + corner));
			}
			return b;
		}

		/// <summary>Tests the ray against this collider's bounds, up to maxDistance.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float distance;
			if (!bounds.IntersectRay(ray, out distance) || distance > maxDistance)
			{
				return false;
			}
			hitInfo.collider = this;
			hitInfo.distance = distance;
			hitInfo.point = ray.GetPoint(distance);
			hitInfo.normal = -ray.direction;
			return true;
		}
	}
}
