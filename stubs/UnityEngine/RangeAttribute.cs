// Stand-in for UnityEngine.RangeAttribute: the editor's allowed range of a number field.
using System;

namespace UnityEngine
{
	/// <summary>Smallest and largest value the editor lets a field take.</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed partial class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}
}
