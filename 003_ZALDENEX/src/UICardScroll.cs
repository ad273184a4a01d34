using System;
using UnityEngine;

/// <summary>
/// The card list that slides in over a screen (deck edit, merge): a scroll of the player's cards
/// (AJUICardScroll) focused on a card, reporting the card picked (DidSelect) and the end of its
/// slide in or out (DidEnd). Only one is open at a time.
/// </summary>
public class UICardScroll : MonoBehaviour
{
	private const float MOVE_TIME = 0.3f;

	private static UICardScroll s_Inst;

	private AJUICardScroll m_Scroll;
	private MUIStatus m_StatusL;
	private float m_MoveRest;

	public Action<int> DidSelect;
	public Action DidEnd;

	/// <summary>Status panel of the focused card (left side).</summary>
	public MUIStatus UIStatusL
	{
		get
		{
			if( m_StatusL == null )
			{
				m_StatusL = MUIStatus.OpenL( false, true );
			}
			return m_StatusL;
		}
	}

	/// <summary>
	/// Opens the scroll focused on the card uniqueId (-1: the first), for the deck type, at the
	/// key layer depth; the deck edit opens the status panel of the focused card with it;
	/// noDispGear hides the gear marks.
	/// </summary>
	public static UICardScroll Open( int uniqueId, PlayerDeckInfo.EDeckType type, int depth = eUIDepth.Normal, bool isDeckEdit = false, bool noDispGear = false )
	{
		Close();
		s_Inst = PrefabView.Open<UICardScroll>( "Common/UICardScroll" );
		s_Inst.m_Scroll = s_Inst.GetComponentInChildren<AJUICardScroll>();
		if( s_Inst.m_Scroll == null )
		{
			s_Inst.m_Scroll = s_Inst.gameObject.AddComponent<AJUICardScroll>();
		}
		s_Inst.m_Scroll.Init( GameMng.Inst.PlayerInfo.Card.GetCardAry(), uniqueId, type, depth, noDispGear );
		UICardScroll inst = s_Inst;
		if( isDeckEdit )
		{
			inst.m_StatusL = MUIStatus.OpenL( false, true );
		}
		inst.m_Scroll.AJUICardScrollDidSelect = () =>
		{
			if( inst.DidSelect != null )
			{
				inst.DidSelect( inst.m_Scroll.UniqueCardId );
			}
		};
		return s_Inst;
	}

	/// <summary>Closes the open scroll, if any.</summary>
	public static void Close()
	{
		if( s_Inst != null )
		{
			s_Inst.Dispose();
		}
	}

	public AJUICardScroll getAJUICardScroll()
	{
		return m_Scroll;
	}

	/// <summary>Shows the cards of every deck, not only the free ones.</summary>
	public void setAllDeck( bool isAllDeck )
	{
		m_Scroll.isAllDeck = isAllDeck;
	}

	public void setNoDispGear( bool noDispGear )
	{
		m_Scroll.NoDispGear = noDispGear;
	}

	/// <summary>Slides in; DidEnd when it is in.</summary>
	public void In()
	{
		gameObject.SetActive( true );
		m_MoveRest = MOVE_TIME;
	}

	/// <summary>Slides out; DidEnd when it is out.</summary>
	public void Out()
	{
		m_MoveRest = MOVE_TIME;
	}

	public void SetDisp( bool isDisp )
	{
		gameObject.SetActive( isDisp );
	}

	public void Dispose()
	{
		if( s_Inst == this )
		{
			s_Inst = null;
		}
		if( m_StatusL != null )
		{
			m_StatusL.Dispose();
			m_StatusL = null;
		}
		DidSelect	= null;
		DidEnd		= null;
		Destroy( gameObject );
	}

	private void Update()
	{
		if( m_MoveRest <= 0f )
		{
			return;
		}
		m_MoveRest -= AppMng.DeltaTime;
		if( m_MoveRest <= 0f && DidEnd != null )
		{
			DidEnd();
		}
	}
}
