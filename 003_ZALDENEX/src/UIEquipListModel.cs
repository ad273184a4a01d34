using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Model of the gear list: the player's gear as filtered and sorted for display, the gear picked
/// (one, or up to a maximum in multi mode) and the last gear in focus. With a card given, the gear
/// that card wears is picked first.
/// </summary>
public class UIEquipListModel : MonoBehaviour
{
	private EquipDefine.ESelectedMode m_Mode;
	private int m_CardIndexID = -1;
	private int m_MaxSelect = -1;
	private EquipDefine.ESortType m_Sort = EquipDefine.ESortType.eNew;
	private EquipDefine.EFilterType m_Filter = EquipDefine.EFilterType.eAll;
	private List<EquipInfo> m_Display = new List<EquipInfo>();
	private List<EquipInfo> m_Selected = new List<EquipInfo>();
	private EquipInfo m_LastFocus;

	public void Init( EquipDefine.ESelectedMode mode, int cardIndexID, int maxSelect )
	{
		m_Mode			= mode;
		m_CardIndexID	= cardIndexID;
		m_MaxSelect		= maxSelect;
		m_Selected.Clear();
		m_LastFocus		= null;
		UpdateEquipInfo( false );
		CardInfo card = GetSelectBaseCard();
		if( card != null )
		{
			EquipInfo worn = m_Display.Find( e => e.IsEquippedCard && e.EquippedCardIndex == card.UniqueCardID );
			if( worn != null )
			{
				m_Selected.Add( worn );
				m_LastFocus = worn;
			}
		}
	}

	/// <summary>The card the gear is chosen for, or null.</summary>
	public CardInfo GetSelectBaseCard()
	{
		return ( m_CardIndexID < 0 ) ? null : GameMng.Inst.PlayerInfo.Card.GetCardByID( m_CardIndexID );
	}

	public EquipInfo[] GetDisplayEquips()
	{
		return m_Display.ToArray();
	}

	/// <summary>Reads the player's gear again; keepSelected keeps the picks that still exist.</summary>
	public void UpdateEquipInfo( bool keepSelected )
	{
		List<EquipInfo> all = new List<EquipInfo>( GameMng.Inst.PlayerInfo.Equip.EquipItems );
		EquipFilter filter = EquipFilter.Generate( m_Filter );
		m_Display = all.FindAll( e => filter.IsMatch( e ) );
		Sort();
		if( keepSelected )
		{
			m_Selected = m_Selected.ConvertAll( s => all.Find( e => e.EquipIndex == s.EquipIndex ) );
			m_Selected.RemoveAll( s => s == null );
			m_LastFocus = ( m_LastFocus != null ) ? all.Find( e => e.EquipIndex == m_LastFocus.EquipIndex ) : null;
		}
		else
		{
			m_Selected.Clear();
			m_LastFocus = null;
		}
	}

	public void UpdateSort( EquipDefine.ESortType sort )
	{
		m_Sort = sort;
		Sort();
	}

	/// <summary>A new filter; in single mode the pick is dropped when the filter hides it.</summary>
	public void UpdateFilter( bool isSingle, EquipDefine.EFilterType filter )
	{
		m_Filter = filter;
		UpdateEquipInfo( true );
		if( isSingle )
		{
			m_Selected.RemoveAll( s => !m_Display.Exists( e => e.EquipIndex == s.EquipIndex ) );
		}
	}

	private void Sort()
	{
		switch( m_Sort )
		{
		case EquipDefine.ESortType.eIdHi:	m_Display.Sort( ( a, b ) => b.EquipTemplateID.CompareTo( a.EquipTemplateID ) ); break;
		case EquipDefine.ESortType.eIdLow:	m_Display.Sort( ( a, b ) => a.EquipTemplateID.CompareTo( b.EquipTemplateID ) ); break;
		case EquipDefine.ESortType.eLvHi:	m_Display.Sort( ( a, b ) => b.Level.CompareTo( a.Level ) ); break;
		case EquipDefine.ESortType.eLvLow:	m_Display.Sort( ( a, b ) => a.Level.CompareTo( b.Level ) ); break;
		case EquipDefine.ESortType.eNew:	m_Display.Sort( ( a, b ) => b.RegisterDate.CompareTo( a.RegisterDate ) ); break;
		case EquipDefine.ESortType.eOld:	m_Display.Sort( ( a, b ) => a.RegisterDate.CompareTo( b.RegisterDate ) ); break;
		}
	}

	/// <summary>
	/// Picks (single mode) or toggles (multi mode, up to the maximum) the gear with this index.
	/// </summary>
	public void SetSelectedEquip( int equipIndex, bool isDecision )
	{
		EquipInfo equip = m_Display.Find( e => e.EquipIndex == equipIndex );
		if( equip == null )
		{
			return;
		}
		m_LastFocus = equip;
		if( m_Mode == EquipDefine.ESelectedMode.eSingle )
		{
			m_Selected.Clear();
			m_Selected.Add( equip );
			return;
		}
		int index = m_Selected.FindIndex( e => e.EquipIndex == equipIndex );
		if( index >= 0 )
		{
			m_Selected.RemoveAt( index );
		}
		else if( m_MaxSelect < 0 || m_Selected.Count < m_MaxSelect )
		{
			m_Selected.Add( equip );
		}
	}

	public List<EquipInfo> GetSelectedEquips()
	{
		return m_Selected;
	}

	public EquipInfo[] GetSelectedArray()
	{
		return m_Selected.ToArray();
	}

	/// <summary>The gear last touched; with fallback the first pick when none was touched.</summary>
	public EquipInfo GetLastFocusEquip( bool fallback )
	{
		if( m_LastFocus == null && fallback && m_Selected.Count > 0 )
		{
			return m_Selected[0];
		}
		return m_LastFocus;
	}

	/// <summary>The single pick (the first one in multi mode).</summary>
	public EquipInfo GetSelectedEquipBase()
	{
		return ( m_Selected.Count > 0 ) ? m_Selected[0] : null;
	}

	/// <summary>Marks or unmarks the picked gear as favourite (sent with PlayerEquipInfo.ReqFavorite).</summary>
	public void UpdateFavorite_forSelected()
	{
		foreach( EquipInfo equip in m_Selected )
		{
			GameMng.Inst.PlayerInfo.Equip.Favorite( equip );
		}
	}
}
