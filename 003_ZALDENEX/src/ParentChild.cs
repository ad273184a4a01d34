using UnityEngine;

/// <summary>
/// Parenting helpers: puts an object under another keeping its local transform, and switches
/// parts of a field on and off.
/// </summary>
public class ParentChild
{
	/// <summary>
	/// Puts child under parent with its local position, rotation and scale unchanged.
	/// </summary>
	public static void MakeParentChild(GameObject parent, GameObject child)
	{
		MakeParentChild(parent, child, child.transform.localPosition);
	}

	/// <summary>
	/// Puts child under parent at the local position pos, keeping its local rotation and scale.
	/// </summary>
	public static void MakeParentChild(GameObject parent, GameObject child, Vector3 pos)
	{
		Quaternion rot = child.transform.localRotation;
		Vector3 scale = child.transform.localScale;
		child.transform.parent = (parent != null) ? parent.transform : null;
		child.transform.localPosition = pos;
		child.transform.localRotation = rot;
		child.transform.localScale = scale;
	}

	/// <summary>
	/// Shows or hides obj.
	/// </summary>
	protected void SetActiveObject(bool active, GameObject obj)
	{
		if (obj != null) obj.SetActive(active);
	}
}
