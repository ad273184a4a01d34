// Stand-in for UnityEngine.Bounds: an axis-aligned box.
namespace UnityEngine
{
	/// <summary>Axis-aligned box given by its centre and half-size.</summary>
	public partial struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		/// <summary>Grows the box to take in the point.</summary>
		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = Vector3.Min(min, point);
			Vector3 hi = Vector3.Max(max, point);
			m_Center = (lo + hi) * 0.5f;
			m_Extents = (hi - lo) * 0.5f;
		}

		/// <summary>Slab test: whether the ray meets the box, and the distance along it where it enters (0 when it starts inside).</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			float tMin = 0f;
			float tMax = float.MaxValue;
			Vector3 lo = min;
			Vector3 hi = max;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = ray.origin[axis];
				float d = ray.direction[axis];
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < lo[axis] || o > hi[axis])
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[axis] - o) / d;
				float t2 = (hi[axis] - o) / d;
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				tMin = Mathf.Max(tMin, t1);
				tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax)
				{
					distance = 0f;
					return false;
				}
			}
			distance = tMin;
			return true;
		}
	}
}
