using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cocktail list of the empower: the cocktails the player holds for the focused card; picking one
/// opens the window for how many to give (its OK sends them through the scene), and the result
/// (how much the status rose) is shown after the request.
/// </summary>
public class ZMEUICocktailList
{
	private GameObject m_Root;
	private ZMEUICocktail m_Window;
	private List<CocktailInfo> m_Items = new List<CocktailInfo>();
	private CardInfo m_Card;
	private int m_UseNum;

	public bool IsEnable { get; private set; }

	public CocktailInfo[] Items
	{
		get { return m_Items.ToArray(); }
	}

	public void Init()
	{
		m_Root = GameObject.Find( "CocktailList" );
		m_Items.Clear();
		m_UseNum = 0;
	}

	public void SetDisp( bool isDisp )
	{
		if( m_Root != null )
		{
			m_Root.SetActive( isDisp );
		}
	}

	/// <summary>The held cocktails, for card; isEnable lets them be picked.</summary>
	public void CreateList( CardInfo card, bool isEnable )
	{
		m_Card		= card;
		IsEnable	= isEnable;
		m_Items		= GameMng.Inst.PlayerInfo.Value.Item.GetCocktailList();
	}

	/// <summary>After a use: the held counts are read again.</summary>
	public void UpdateList( CocktailInfo used )
	{
		m_Items = GameMng.Inst.PlayerInfo.Value.Item.GetCocktailList();
	}

	/// <summary>How many cocktails the last send used.</summary>
	public int GetUseNum()
	{
		return m_UseNum;
	}

	/// <summary>
	/// Opens the count window for info (OK sends through the scene; didClose when it closes), or
	/// closes it.
	/// </summary>
	public void SetPopup( bool isOpen, CocktailInfo info, Action didClose )
	{
		if( !isOpen || info == null || !IsEnable )
		{
			if( m_Window != null )
			{
				m_Window.Close();
				m_Window = null;
			}
			return;
		}
		m_Window = ZMEUICocktail.Open( info, ( int num ) =>
		{
			m_Window = null;
			m_UseNum = num;
			GameMng.Inst.ThisScene<SceneZombieMergeEmpower>().onCocktailSend( num, info, didClose );
		}, () =>
		{
			m_Window = null;
			if( didClose != null )
			{
				didClose();
			}
		} );
	}

	/// <summary>Tells how much the status rose, then didEnd.</summary>
	public void SetDispEmPowerNum( CocktailDefine.EStatus status, int successLevel, Action didEnd )
	{
		Dialog_SystemOk dialog = Dialog_SystemOk.Open( Localization.Localize( "ZOMBIE_EMPOWER_RESULT_" + ( (int)status ).ToString( "00" ), successLevel ), false, true, true );
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			if( didEnd != null )
			{
				didEnd();
			}
		};
	}
}
