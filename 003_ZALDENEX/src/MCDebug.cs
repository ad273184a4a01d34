using UnityEngine;

/// <summary>
/// Debug switches of the client.
/// </summary>
public static class MCDebug
{
	/// <summary>
	/// True in development builds, where debug dumps are made.
	/// </summary>
	public static bool IsEnable { get { return Debug.isDebugBuild; } }
}
