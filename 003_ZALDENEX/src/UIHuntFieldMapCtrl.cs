using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field map of the hunt selection: an icon for every open ground on its area, a cursor on the
/// area in focus. Tapping an icon reports its ground (didSelect).
/// </summary>
public class UIHuntFieldMapCtrl : MonoBehaviour
{
	private Action<int> m_DidSelect;
	private Dictionary<int, int> m_AreaOfHunt = new Dictionary<int, int>();

	/// <summary>Area the cursor is on (-1: none).</summary>
	public int CursorArea { get; private set; }

	/// <summary>Ground whose icon was last shown from the log (0: none).</summary>
	public int DisplayedHuntId { get; private set; }

	public void Init( Action<int> didSelect )
	{
		m_DidSelect	= didSelect;
		CursorArea	= -1;
		m_AreaOfHunt.Clear();
		foreach( HuntStageInfo info in GameMng.Inst.HuntInfo.GetValidFieldInfo() )
		{
			m_AreaOfHunt[info.HuntID] = info.AreaId;
		}
	}

	/// <summary>Shows the icon of a ground named in the hunt log.</summary>
	public void DisplayMapIcon( int huntTemplateId )
	{
		DisplayedHuntId = huntTemplateId;
		int area;
		if( m_AreaOfHunt.TryGetValue( huntTemplateId, out area ) )
		{
			FocusCursor( area );
		}
	}

	public void FocusCursor( int areaId )
	{
		CursorArea = areaId;
	}

	/// <summary>The list has settled on a ground: the cursor moves there and didFocus runs.</summary>
	public void Focus( int areaId, Action didFocus )
	{
		FocusCursor( areaId );
		if( didFocus != null )
		{
			didFocus();
		}
	}

	/// <summary>Icon tap (NGUI message with the ground's ID).</summary>
	public void OnSelectIcon( int huntTemplateId )
	{
		if( m_DidSelect != null )
		{
			m_DidSelect( huntTemplateId );
		}
	}
}
