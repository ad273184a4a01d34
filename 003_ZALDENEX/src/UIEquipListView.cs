using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// View of the gear list: shows the gear it is given, one panel each (named "Equip" and the gear
/// index) in its grid, marks the picked gear and the gear in focus, and reports taps (a panel
/// pressed picks its gear; sort, filter) to its controller. With cursor-link callbacks it is
/// driven by the PS Vita cursor.
/// </summary>
public class UIEquipListView : MonoBehaviour
{
	/// <summary>The panel of one gear, copied into the grid for each gear shown.</summary>
	[SerializeField] private GameObject _PanelPrefab;
	[SerializeField] private UIGrid _Grid;

	private Action<int, bool> m_DidSelect;
	private Action<int> m_DidSort;
	private Action<int> m_DidFilter;
	private Action<Action<PSP2CursorBase, bool>> m_LinkRight;
	private Action<Action<PSP2CursorBase, bool>> m_LinkLeft;
	private List<EquipInfo> m_Equips = new List<EquipInfo>();
	private List<EquipInfo> m_Selected = new List<EquipInfo>();

	/// <summary>Index of the gear under the cursor (uint.MaxValue: none).</summary>
	public uint CursorIndex { get; private set; }

	public EquipInfo FocusEquip { get; private set; }

	public CardInfo BaseCard { get; private set; }

	/// <summary>The list is moved by the cursor rather than by touch.</summary>
	public bool isControllCursor
	{
		get { return m_LinkRight != null || m_LinkLeft != null; }
	}

	public EquipInfo[] Equips
	{
		get { return m_Equips.ToArray(); }
	}

	public void Init( EquipInfo[] equips, uint cursorIndex, CardInfo baseCard, Action<int, bool> didSelect, Action<int> didSort, Action<int> didFilter,
		Action<Action<PSP2CursorBase, bool>> linkRight, Action<Action<PSP2CursorBase, bool>> linkLeft )
	{
		m_DidSelect	= didSelect;
		m_DidSort	= didSort;
		m_DidFilter	= didFilter;
		m_LinkRight	= linkRight;
		m_LinkLeft	= linkLeft;
		BaseCard	= baseCard;
		CursorIndex	= cursorIndex;
		UpdatePanelList( equips );
	}

	public void UpdatePanelList( System.Collections.Generic.List<EquipInfo> equips )
	{
		UpdatePanelList( equips.ToArray() );
	}

	public void UpdatePanelList( EquipInfo[] equips )
	{
		m_Equips = new List<EquipInfo>( equips != null ? equips : new EquipInfo[0] );
		if( CursorIndex != uint.MaxValue && CursorIndex >= m_Equips.Count )
		{
			CursorIndex = ( m_Equips.Count > 0 ) ? (uint)( m_Equips.Count - 1 ) : uint.MaxValue;
		}
		foreach( Transform panel in _Grid.transform )
		{
			Destroy( panel.gameObject );
		}
		_Grid.transform.DetachChildren();
		foreach( EquipInfo equip in m_Equips )
		{
			GameObject panel = (GameObject)Instantiate( _PanelPrefab );
			panel.name = "Equip" + equip.EquipIndex;
			panel.transform.parent = _Grid.transform;
			panel.transform.localScale = Vector3.one;
			UIButtonMessage message = panel.GetComponent<UIButtonMessage>();
			message.target = gameObject;
			message.functionName = "OnPanel";
		}
		_Grid.repositionNow = true;
	}

	/// <summary>A gear panel was pressed: its gear is picked (a tap decides, as the cursor's button does).</summary>
	private void OnPanel( GameObject panel )
	{
		EquipInfo equip = m_Equips.Find( e => "Equip" + e.EquipIndex == panel.name );
		if( equip != null )
		{
			OnSelect( equip.EquipIndex, true );
		}
	}

	/// <summary>Marks the picked gear and the one in focus (isImmediate: without the move animation).</summary>
	public void UpdateSelectedIcon( List<EquipInfo> selected, EquipInfo focus, bool isImmediate )
	{
		m_Selected	= new List<EquipInfo>( selected != null ? selected : new List<EquipInfo>() );
		FocusEquip	= focus;
		if( focus != null )
		{
			int index = m_Equips.FindIndex( e => e.EquipIndex == focus.EquipIndex );
			if( index >= 0 )
			{
				CursorIndex = (uint)index;
			}
		}
	}

	public bool IsSelected( EquipInfo equip )
	{
		return m_Selected.Exists( e => e.EquipIndex == equip.EquipIndex );
	}

	/// <summary>Tap on a gear panel.</summary>
	public void OnSelect( int equipIndex, bool isDecision )
	{
		if( m_DidSelect != null )
		{
			m_DidSelect( equipIndex, isDecision );
		}
	}

	public void OnSort( int sortType )
	{
		if( m_DidSort != null )
		{
			m_DidSort( sortType );
		}
	}

	public void OnFilter( int filterType )
	{
		if( m_DidFilter != null )
		{
			m_DidFilter( filterType );
		}
	}

	/// <summary>Cursor target the list's right edge leads to (set by the screen on the right).</summary>
	public PSP2CursorBase LinkedRight { get; private set; }

	/// <summary>Cursor target the list's left edge leads to.</summary>
	public PSP2CursorBase LinkedLeft { get; private set; }

	/// <summary>Hands the screen on the right the function that links its cursor to this list.</summary>
	public void UpdateCursorLink_Right()
	{
		if( m_LinkRight != null )
		{
			m_LinkRight( ( PSP2CursorBase cursor, bool isFirst ) => { LinkedRight = cursor; } );
		}
	}

	public void UpdateCursorLink_Left()
	{
		if( m_LinkLeft != null )
		{
			m_LinkLeft( ( PSP2CursorBase cursor, bool isFirst ) => { LinkedLeft = cursor; } );
		}
	}
}
