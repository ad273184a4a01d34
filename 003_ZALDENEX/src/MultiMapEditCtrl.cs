using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The editing side of the multi hunt map editor: scrolling the view, painting squares with the
/// chosen tool (a panel shows each square set), the square info window, and loading a map.
/// </summary>
public class MultiMapEditCtrl : MonoBehaviour
{
	/// <summary>Squares across and along the map (the grid the editor draws).</summary>
	private const int GRID_COUNT = 50;

	private MultiMapEditModel m_Model;
	private MultiMapEditView m_View;
	private Camera m_Camera2D;
	private Camera m_Camera3D;
	private GameObject m_LinePos;
	private UILabel m_HeightLabel;
	private Dictionary<int, GameObject> m_Panels = new Dictionary<int, GameObject>();

	public void Init(Camera camera2D, Camera camera3D, GameObject linePos, UILabel heightLabel)
	{
		m_Camera2D = camera2D;
		m_Camera3D = camera3D;
		m_LinePos = linePos;
		m_HeightLabel = heightLabel;
		m_Model = new MultiMapEditModel(GRID_COUNT, GRID_COUNT);
		m_View = gameObject.AddComponent<MultiMapEditView>();
		m_View.Init(m_Model, camera2D, camera3D, linePos);
	}

	public void SetScrollLock(bool isLock)
	{
		m_Model.isLockScroll = isLock;
	}

	/// <summary>Orthographic (looking down) in edit mode.</summary>
	public void SetCameraOrthographic(bool isOrthographic)
	{
		m_Model.isEditMode = isOrthographic;
		m_View.SetCameraOrthographic(isOrthographic);
	}

	public void LineRemake()
	{
		m_View.LineRemake();
	}

	public void LineClear()
	{
		m_View.LineClear();
	}

	public void SetEditSetting(MultiMapEditModel.EditSetting setting)
	{
		m_Model.editSetting = setting;
	}

	/// <summary>Switches birds on or off for the pop squares painted from now on.</summary>
	public void SetPopSetting()
	{
		m_Model.SetBird();
	}

	public MHMapInfo.MHEventSquaresInfo[] GetSquaresInfo()
	{
		return m_Model.SquaresInfo.ToArray();
	}

	public int GetHorizontalGridCount()
	{
		return m_Model.HorizontalGridCount;
	}

	public int GetVerticalGridCount()
	{
		return m_Model.VerticalGridCount;
	}

	public MHMapInfo.MHEventSquaresInfo GetSelectedSquaresInfo()
	{
		return m_Model.SelectedSquareInfo;
	}

	/// <summary>
	/// Shows a loaded map: its squares replace the ones being edited.
	/// </summary>
	public void LoadSquareInfo(MHMapInfo mapInfo)
	{
		foreach (GameObject panel in m_Panels.Values)
		{
			Destroy(panel);
		}
		m_Panels.Clear();
		m_Model.SetSquaresInfo(mapInfo);
		foreach (MHMapInfo.MHEventSquaresInfo info in m_Model.SquaresInfo.ToArray())
		{
			CreatePanel(info);
		}
		if (m_Model.isEditMode)
		{
			m_View.LineRemake();
		}
	}

	/// <summary>
	/// Each frame: scrolls while scrolling is free; otherwise the square under the pointer shows
	/// its info and, with an editing tool, is painted (or removed).
	/// </summary>
	void Update()
	{
		if (m_Model == null)
		{
			return;
		}
		if (!m_Model.isLockScroll)
		{
			m_Model.UpdateScroll(m_Camera3D);
			return;
		}
		if (!m_Model.isEditMode || !m_Model.CheckSquarePoint(m_Camera2D, m_Camera3D))
		{
			return;
		}
		m_View.SetInfoWindow(m_Model.IsValidInfoData, m_Model.GetSquareInfoText(), Input.mousePosition);
		if (m_Model.editSetting == MultiMapEditModel.EditSetting.Scroll || m_Model.editSetting == MultiMapEditModel.EditSetting.Max)
		{
			return;
		}
		int key = Key(m_Model.CurrenctIndexX, m_Model.CurrenctIndexY);
		int index = m_Model.SetSquare(m_HeightLabel.text);
		if (index >= 0)
		{
			CreatePanel(m_Model.SquaresInfo[index]);
		}
		else if (m_Model.isRemovePanel)
		{
			RemovePanel(key);
		}
	}

	void OnDestroy()
	{
		if (m_View != null)
		{
			m_View.Dispose();
		}
		if (m_Model != null)
		{
			m_Model.Dispose();
			m_Model = null;
		}
	}

	/// <summary>
	/// The square's panel, in place of the one it had.
	/// </summary>
	private void CreatePanel(MHMapInfo.MHEventSquaresInfo info)
	{
		int key = Key(info.PosIndexX, info.PosIndexY);
		RemovePanel(key);
		m_View.CreatePanel(info);
		// The view puts the new panel last under the line root.
		m_Panels[key] = m_LinePos.transform.GetChild(m_LinePos.transform.childCount - 1).gameObject;
	}

	private void RemovePanel(int key)
	{
		GameObject panel;
		if (m_Panels.TryGetValue(key, out panel))
		{
			Destroy(panel);
			m_Panels.Remove(key);
		}
	}

	private int Key(int x, int y)
	{
		return y * GRID_COUNT + x;
	}
}
