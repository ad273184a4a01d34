// Stand-in for UnityEngine.TooltipAttribute: the inspector hint of a field.
using System;

namespace UnityEngine
{
	/// <summary>Hint text shown for a field in the editor; kept for reading only.</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public partial class TooltipAttribute : Attribute
	{
		public readonly string tooltip;

		public TooltipAttribute(string tooltip)
		{
			this.tooltip = tooltip;
		}
	}
}
