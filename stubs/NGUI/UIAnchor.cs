// Replacement for NGUI 2.x UIAnchor: keeps its object at a side or corner of the UI camera's view.
using UnityEngine;

/// <summary>
/// Each frame, puts the object at <see cref="side"/> of <see cref="uiCamera"/>'s view (shifted by
/// <see cref="relativeOffset"/>, in parts of the view), keeping its depth.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	/// <summary>
	/// Point of the view the object sticks to.
	/// </summary>
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Camera uiCamera;
	public Side side = Side.Center;
	public bool halfPixelOffset = true;
	public Vector2 relativeOffset = Vector2.zero;

	protected void Update()
	{
		if (uiCamera == null)
		{
			return;
		}
		Vector3 v = new Vector3(0.5f, 0.5f, 0f);
		switch (side)
		{
			case Side.BottomLeft: v.x = 0f; v.y = 0f; break;
			case Side.Left: v.x = 0f; break;
			case Side.TopLeft: v.x = 0f; v.y = 1f; break;
			case Side.Top: v.y = 1f; break;
			case Side.TopRight: v.x = 1f; v.y = 1f; break;
			case Side.Right: v.x = 1f; break;
			case Side.BottomRight: v.x = 1f; v.y = 0f; break;
			case Side.Bottom: v.y = 0f; break;
		}
		v.x += relativeOffset.x;
		v.y += relativeOffset.y;
		v.z = uiCamera.WorldToViewportPoint(transform.position).z;
		Vector3 pos = uiCamera.ViewportToWorldPoint(v);
		if (transform.position != pos)
		{
			transform.position = pos;
		}
	}
}
