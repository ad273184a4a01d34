// Replacement for NGUI 2.x UICenterOnChild (with the maker's page members): centres its draggable panel on a child.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a grid inside a <see cref="UIDraggablePanel"/>. When a drag ends, it moves the panel so that the child nearest
/// the middle of the clip area is centred, records that child's index as <see cref="LastViewPage"/> and calls <see cref="onFinished"/>.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	/// <summary>
	/// Called after the panel has been centred.
	/// </summary>
	public System.Action onFinished;

	int m_LastViewPage = 0;
	UIDraggablePanel m_Drag;

	/// <summary>
	/// Index of the child last centred.
	/// </summary>
	public int LastViewPage
	{
		get { return m_LastViewPage; }
	}

	/// <summary>
	/// Records the page currently shown.
	/// </summary>
	public void SetLastPage(int page)
	{
		m_LastViewPage = page;
	}

	protected void OnEnable()
	{
		m_Drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (m_Drag != null)
		{
			m_Drag.onDragFinished = Recenter;
		}
	}

	List<Transform> Children()
	{
		UIGrid grid = GetComponent<UIGrid>();
		if (grid != null)
		{
			return grid.GetChildList();
		}
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			list.Add(transform.GetChild(i));
		}
		return list;
	}

	/// <summary>
	/// Centres the panel on the child nearest the middle of its clip area.
	/// </summary>
	public void Recenter()
	{
		if (m_Drag == null || m_Drag.panel == null)
		{
			return;
		}
		UIPanel panel = m_Drag.panel;
		List<Transform> children = Children();
		float best = float.MaxValue;
		int bestIndex = -1;
		for (int i = 0; i < children.Count; i++)
		{
			Vector3 local = panel.transform.InverseTransformPoint(children[i].position);
			float dist = (new Vector2(local.x, local.y) - new Vector2(panel.clipRange.x, panel.clipRange.y)).sqrMagnitude;
			if (dist < best)
			{
				best = dist;
				bestIndex = i;
			}
		}
		if (bestIndex < 0)
		{
			return;
		}
		CenterOn(children[bestIndex], m_Drag, panel);
		m_LastViewPage = bestIndex;
		if (onFinished != null)
		{
			onFinished();
		}
	}

	/// <summary>
	/// Moves the panel at once so that the grid's child at the page index is centred.
	/// </summary>
	public void JumpPage(int page, UIGrid grid, UIPanel panel)
	{
		List<Transform> children = grid.GetChildList();
		UIDraggablePanel drag = panel.GetComponent<UIDraggablePanel>();
		if (page < 0 || page >= children.Count || drag == null)
		{
			return;
		}
		CenterOn(children[page], drag, panel);
		m_LastViewPage = page;
	}

	static void CenterOn(Transform child, UIDraggablePanel drag, UIPanel panel)
	{
		Vector3 local = panel.transform.InverseTransformPoint(child.position);
		drag.MoveRelative(new Vector3(panel.clipRange.x - local.x, panel.clipRange.y - local.y, 0f));
	}
}
