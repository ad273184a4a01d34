// Replacement for NGUI 2.x NGUITools: helper functions over game objects and cameras.
using UnityEngine;

/// <summary>
/// Static helpers used by the widgets and the game.
/// </summary>
public static class NGUITools
{
	/// <summary>
	/// The first camera whose culling mask includes the layer, or null.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
		{
			if ((cam.cullingMask & mask) != 0)
			{
				return cam;
			}
		}
		return null;
	}

	/// <summary>
	/// The component of type T on the object or its nearest parent that has one.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}
}
