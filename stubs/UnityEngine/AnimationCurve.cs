// Stand-in for UnityEngine.AnimationCurve: a Hermite curve through keyframes, evaluated for real.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Curve through keys sorted by time; between two keys the value follows the cubic Hermite spline of their values and
	/// slopes; outside the keys it holds the first or last value.
	/// </summary>
	public partial class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set
			{
				m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
				m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
			}
		}
		/// <summary>
		/// Sets the in and out slopes of the key at index to one slope: the average of the two by weight (0 = the
		/// in slope, 1 = the out slope, 0.5 = their mean).
		/// </summary>
		public void SmoothTangents(int index, float weight)
		{
			if (index < 0 || index >= m_Keys.Count)
			{
				return;
			}
			Keyframe k = m_Keys[index];
			float slope = Mathf.Lerp(k.inTangent, k.outTangent, weight);
			k.inTangent = slope;
			k.outTangent = slope;
			m_Keys[index] = k;
		}

		/// <summary>Value of the curve at the time.</summary>
		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0)
			{
				return 0f;
			}
			if (n == 1 || time <= m_Keys[0].time)
			{
				return m_Keys[0].value;
			}
			if (time >= m_Keys[n - 1].time)
			{
				return m_Keys[n - 1].value;
			}
			int i = 0;
			while (time > m_Keys[i + 1].time)
			{
				i++;
			}
			Keyframe a = m_Keys[i];
			Keyframe b = m_Keys[i + 1];
			float dt = b.time - a.time;
			if (dt <= 0f)
			{
				return b.value;
			}
			float t = (time - a.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
		}
	}
}
