// Stand-in for UnityEngine.AndroidJavaException: a Java exception raised through the bridge.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Thrown when the bridge finds no class, method or field for a name.
	/// </summary>
	public sealed partial class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message)
			: base(message)
		{
		}
	}
}
