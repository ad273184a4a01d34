// Stand-in for UnityEngine.ExecuteInEditMode: marks a script that also runs in the editor; there is no editor here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class ExecuteInEditMode : Attribute
	{
	}
}
