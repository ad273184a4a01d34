// Stand-in for UnityEngine.Physics: ray casts against the world bounds of the enabled colliders.
namespace UnityEngine
{
	/// <summary>Ray queries: the nearest enabled collider on an active object, in the layer mask, within the distance.</summary>
	public static partial class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		/// <summary>Finds the nearest collider the ray meets; false when none.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider col in Object.FindObjectsOfType<Collider>())
			{
				if (!col.enabled || !col.gameObject.activeInHierarchy || ((1 << col.gameObject.layer) & layerMask) == 0)
				{
					continue;
				}
				RaycastHit hit;
				if (col.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}
	}
}
