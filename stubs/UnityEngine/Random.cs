// Stand-in for UnityEngine.Random: seeded pseudo-random numbers (seed 0 after EngineRuntime.Reset, so runs repeat).
namespace UnityEngine
{
	/// <summary>Pseudo-random numbers from one seeded generator; Range(int) excludes max, Range(float) includes it.</summary>
	public static partial class Random
	{
		private static int s_Seed;
		private static System.Random s_Rng = new System.Random(0);

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Rng = new System.Random(value);
			}
		}

		public static void InitState(int seed)
		{
			Random.seed = seed;
		}

		/// <summary>A float in [0, 1].</summary>
		public static float value
		{
			get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An int in [min, max); min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Rng.Next(min, max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = Range(0f, 2f * Mathf.PI);
				float r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
				{
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				}
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Quaternion rotation
		{
			get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
		}

		internal static void ResetState()
		{
			seed = 0;
		}
	}
}
