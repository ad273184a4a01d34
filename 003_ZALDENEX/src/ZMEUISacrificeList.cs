using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sacrifice side of the merge screen: the buttons that pick one or several sacrifice cards, the
/// count of picked cards, the picked card (single pick) or the list of picked cards (several),
/// and the base card. A base card at its level cap cannot take sacrifices.
/// </summary>
public class ZMEUISacrificeList : MonoBehaviour
{
	private const float ROW_HEIGHT = 40f;

	private SceneZombieMergeEmpower m_Scene;
	private ZMEUISacrificeBtn m_BtnSingle;
	private ZMEUISacrificeBtn m_BtnMulti;
	private GameObject m_SelectRoot;
	private GameObject m_CardRoot;
	private UILabel m_Number;
	private UILabel m_CardName;
	private UILabel m_BaseName;
	private List<ZMEUIMergeList> m_Rows = new List<ZMEUIMergeList>();

	public bool IsButtonEnable { get; private set; }

	public void Init( SceneZombieMergeEmpower scene )
	{
		m_Scene		= scene;
		m_BtnSingle	= FindPart<ZMEUISacrificeBtn>( "Single" );
		m_BtnMulti	= FindPart<ZMEUISacrificeBtn>( "Multi" );
		if( m_BtnSingle != null ) { m_BtnSingle.Init( scene, "Single" ); }
		if( m_BtnMulti != null ) { m_BtnMulti.Init( scene, "Multi" ); }
		Transform select = transform.Find( "Select" );
		Transform card = transform.Find( "Card" );
		m_SelectRoot	= ( select != null ) ? select.gameObject : null;
		m_CardRoot		= ( card != null ) ? card.gameObject : null;
		m_Number		= FindPart<UILabel>( "Label_Number" );
		m_CardName		= FindPart<UILabel>( "Label_CardName" );
		m_BaseName		= FindPart<UILabel>( "Label_BaseName" );
	}

	private T FindPart<T>( string name ) where T : Component
	{
		Transform part = transform.Find( name );
		return ( part != null ) ? part.GetComponent<T>() : null;
	}

	/// <summary>isLevelMax: the base card is at its cap, so the sacrifice buttons are off.</summary>
	public void SetButton( bool isLevelMax )
	{
		IsButtonEnable = !isLevelMax;
		if( m_BtnSingle != null ) { m_BtnSingle.gameObject.SetActive( IsButtonEnable ); }
		if( m_BtnMulti != null ) { m_BtnMulti.gameObject.SetActive( IsButtonEnable ); }
	}

	public void SetDisp( bool isDisp )
	{
		gameObject.SetActive( isDisp );
	}

	public void SetDispSelect( bool isDisp )
	{
		if( m_SelectRoot != null ) { m_SelectRoot.SetActive( isDisp ); }
	}

	public void SetDispSacrificeCard( bool isDisp )
	{
		if( m_CardRoot != null ) { m_CardRoot.SetActive( isDisp ); }
	}

	public void SetNumber( bool isDisp, int num )
	{
		if( m_Number == null )
		{
			return;
		}
		m_Number.gameObject.SetActive( isDisp );
		m_Number.text = num.ToString();
	}

	/// <summary>Shows the base card of the merge.</summary>
	public void SetSacrificeCardTexture( MergeCardInfo baseCard, bool isDisp )
	{
		if( m_BaseName != null )
		{
			m_BaseName.gameObject.SetActive( isDisp && baseCard != null );
			m_BaseName.text = ( baseCard != null ) ? baseCard.Name : string.Empty;
		}
	}

	/// <summary>Shows the one picked sacrifice (the first of cards).</summary>
	public void SetSacrificeCardTextureS( MergeCardInfo[] cards )
	{
		MergeCardInfo card = ( cards != null && cards.Length > 0 ) ? cards[0] : null;
		if( m_CardName != null )
		{
			m_CardName.text = ( card != null ) ? card.Name : string.Empty;
		}
		SetNumber( card != null, ( cards != null ) ? cards.Length : 0 );
	}

	/// <summary>One row for each picked sacrifice.</summary>
	public void CreateList( MergeCardInfo[] cards )
	{
		DeleteList();
		if( cards == null )
		{
			return;
		}
		for( int i = 0; i < cards.Length; i++ )
		{
			ZMEUIMergeList row = PrefabView.Open<ZMEUIMergeList>( "ZombieMerge/MergeList" );
			row.transform.parent		= transform;
			row.transform.localScale	= Vector3.one;
			row.transform.localPosition	= new Vector3( 0f, -ROW_HEIGHT * i, 0f );
			row.Init( cards[i] );
			m_Rows.Add( row );
		}
		SetNumber( true, cards.Length );
	}

	public void DeleteList()
	{
		foreach( ZMEUIMergeList row in m_Rows )
		{
			if( row != null )
			{
				Destroy( row.gameObject );
			}
		}
		m_Rows.Clear();
	}
}
