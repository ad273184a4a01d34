// Stand-in helper (no Unity counterpart): copies a built-in component's own fields when Instantiate copies its object.
using System;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Field copy used by the CopyEngineState overrides of the built-in components of this stand-in.</summary>
	internal static class EngineFieldCopy
	{
		/// <summary>Copies the instance fields that <paramref name="declaringType"/> itself declares from source to target.</summary>
		internal static void Copy(Type declaringType, object source, object target)
		{
			foreach (FieldInfo f in declaringType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsInitOnly)
				{
					f.SetValue(target, f.GetValue(source));
				}
			}
		}
	}
}
