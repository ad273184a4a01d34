// Replacement for NGUI 2.x UIDraggablePanel (with isDragging()): moves a clipped panel's contents when dragged.
using UnityEngine;

/// <summary>
/// Scroll view over a clipped <see cref="UIPanel"/>: moving the contents shifts the panel's transform one way and
/// its clip area the other, so the visible window stays put.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	public bool repositionClipping = false;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	public Vector3 scale = Vector3.one;

	/// <summary>
	/// Called when a drag ends.
	/// </summary>
	public System.Action onDragFinished;

	bool m_HasStart = false;
	Vector3 m_StartPosition;
	bool m_IsDragging = false;

	/// <summary>
	/// The panel this object clips with.
	/// </summary>
	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	/// <summary>
	/// True while the player holds the contents.
	/// </summary>
	public bool isDragging()
	{
		return m_IsDragging;
	}

	void KeepStart()
	{
		if (!m_HasStart)
		{
			m_HasStart = true;
			m_StartPosition = transform.localPosition;
		}
	}

	protected void Awake()
	{
		KeepStart();
	}

	/// <summary>
	/// Moves the contents by the given local offset.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		KeepStart();
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector4 cr = p.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			p.clipRange = cr;
		}
	}

	/// <summary>
	/// Scrolls the contents back to where they started.
	/// </summary>
	public void ResetPosition()
	{
		KeepStart();
		MoveRelative(m_StartPosition - transform.localPosition);
		if (horizontalScrollBar != null)
		{
			horizontalScrollBar.scrollValue = 0f;
		}
		if (verticalScrollBar != null)
		{
			verticalScrollBar.scrollValue = 0f;
		}
	}

	/// <summary>
	/// The player pressed or released the contents (a disabled panel takes neither, nor drags).
	/// </summary>
	public void Press(bool pressed)
	{
		if (!enabled)
		{
			return;
		}
		m_IsDragging = pressed;
		if (!pressed && onDragFinished != null)
		{
			onDragFinished();
		}
	}

	/// <summary>
	/// The player dragged the contents by a screen offset.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled)
		{
			return;
		}
		MoveRelative(Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale));
	}
}
