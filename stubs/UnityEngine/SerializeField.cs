// Stand-in for UnityEngine.SerializeField: marks a private field that the scene saves (and Instantiate copies).
using System;

namespace UnityEngine
{
	/// <summary>A non-public field kept by the scene; Instantiate copies it as it copies public fields.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class SerializeField : Attribute
	{
	}
}
