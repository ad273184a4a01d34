// Replacement for NGUI 2.x UIDragPanelContents: passes presses and drags on an item to its draggable panel.
using UnityEngine;

/// <summary>
/// Forwards press and drag events on this object to <see cref="draggablePanel"/> (the nearest one up the hierarchy when unset).
/// </summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	UIDraggablePanel Panel()
	{
		if (draggablePanel == null)
		{
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
		return draggablePanel;
	}

	protected void OnPress(bool pressed)
	{
		UIDraggablePanel p = Panel();
		if (enabled && p != null)
		{
			p.Press(pressed);
		}
	}

	protected void OnDrag(Vector2 delta)
	{
		UIDraggablePanel p = Panel();
		if (enabled && p != null)
		{
			p.Drag(delta);
		}
	}
}
