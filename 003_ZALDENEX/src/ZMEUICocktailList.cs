using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cocktail list of the empower: the cocktails the player holds for the focused card, one panel
/// each under the list (named "Cocktail" and its item template id); picking a stat cocktail
/// opens the window for how many to give (its OK sends them through the scene), picking an
/// ability cocktail sends it through the scene, and the result (how much the status rose) is
/// shown after the request.
/// </summary>
public class ZMEUICocktailList
{
	private GameObject m_Root;
	private ZMEUICocktail m_Window;
	private List<CocktailInfo> m_Items = new List<CocktailInfo>();
	private List<GameObject> m_Rows = new List<GameObject>();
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
		CreateRows();
	}

	/// <summary>After a use: the held counts are read again.</summary>
	public void UpdateList( CocktailInfo used )
	{
		m_Items = GameMng.Inst.PlayerInfo.Value.Item.GetCocktailList();
		CreateRows();
	}

	/// <summary>A panel for each cocktail held, under the list; pressed, it picks its cocktail.</summary>
	private void CreateRows()
	{
		foreach( GameObject row in m_Rows )
		{
			GameObject.Destroy( row );
		}
		m_Rows.Clear();
		GameObject prefab = MCSceneAssets.Load( "Merge/UI/UICocktailPanel" ) as GameObject;
		foreach( CocktailInfo item in m_Items )
		{
			CocktailInfo info = item;
			GameObject row = (GameObject)GameObject.Instantiate( prefab );
			row.name = "Cocktail" + info.TemplateID;
			row.transform.parent = m_Root.transform;
			row.transform.localScale = Vector3.one;
			row.GetComponent<ButtonMessageReaction>().DidCall = () => Select( info );
			m_Rows.Add( row );
		}
	}

	/// <summary>
	/// A cocktail picked: a stat cocktail opens its window; an ability cocktail goes to the scene
	/// (which asks for the slot to replace when the card's three are taken).
	/// </summary>
	private void Select( CocktailInfo info )
	{
		if( !IsEnable )
		{
			return;
		}
		if( info.Status == CocktailDefine.EStatus.eAbility )
		{
			GameMng.Inst.ThisScene<SceneZombieMergeEmpower>().onCocktailAbiSend( m_Card.CardAbility.GetAbilityNum() >= 3, info );
			return;
		}
		SetPopup( true, info, CreateRows );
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
