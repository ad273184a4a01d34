using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card picker of the access device. Open(target) lists the player's cards that may be given
/// away (not in a deck) and adds the chosen one to the present being written (ePresent) or to the
/// trade list of the current trade mode (eTrade, eSend). OpenSendSelect(requests) lists only the
/// cards that match what the other player asked for, and offers the chosen card for that request.
/// </summary>
public class AJUICardSelect : MonoBehaviour
{
	public enum EOpenTarget
	{
		ePresent,
		eTrade,
		eSend,
	}

	public event Action DidEnter;

	/// <summary>Called when no card can be chosen.</summary>
	public Action DidEmpty;

	private EOpenTarget m_Target;
	private AttachmentInfo[] m_Requests;
	private readonly List<CardInfo> m_List = new List<CardInfo>();

	public EOpenTarget Target { get { return m_Target; } }
	public IList<CardInfo> List { get { return m_List; } }

	public static AJUICardSelect Open( EOpenTarget target )
	{
		AJUICardSelect com = Create();
		com.Init( target, null );
		return com;
	}

	/// <summary>Opens the picker for the cards the other player requested.</summary>
	public static AJUICardSelect OpenSendSelect( AttachmentInfo[] requests )
	{
		AJUICardSelect com = Create();
		com.Init( EOpenTarget.eSend, requests ?? new AttachmentInfo[0] );
		return com;
	}

	private static AJUICardSelect Create()
	{
		GameObject prefab = MCSceneAssets.Load( AccessDefine.PrefabRoot + "AJUICardSelect" ) as GameObject;
		GameObject obj = prefab != null ? (GameObject)Instantiate( prefab ) : new GameObject( "AJUICardSelect" );
		return obj.GetComponent<AJUICardSelect>() ?? obj.AddComponent<AJUICardSelect>();
	}

	private void Init( EOpenTarget target, AttachmentInfo[] requests )
	{
		m_Target = target;
		m_Requests = requests;
		m_List.Clear();

		AttachmentMng attached = target == EOpenTarget.ePresent
			? GameMng.Inst.TradeMng.SendAttachmentMng
			: GameMng.Inst.TradeMng.GetActiveAttachment();
		List<AttachmentInfo> attachedCards = attached != null
			? attached.GetTypeInfo( AttachmentInfo.EItemType.eCard )
			: new List<AttachmentInfo>();

		PlayerDeckInfo deck = GameMng.Inst.PlayerInfo.Deck;
		foreach( CardInfo card in GameMng.Inst.PlayerInfo.Card.GetCardAry() )
		{
			if( card == null || deck.IsFindInDeck( card ) )
			{
				continue;
			}
			if( attachedCards.Exists( a => a.Index == card.UniqueCardID ) )
			{
				continue;
			}
			if( requests != null && FindRequest( card ) == null )
			{
				continue;
			}
			m_List.Add( card );
		}
	}

	private void Start()
	{
		if( m_List.Count == 0 && DidEmpty != null )
		{
			DidEmpty();
		}
	}

	private AttachmentInfo FindRequest( CardInfo card )
	{
		return Array.Find( m_Requests, r => r.IsCardMatch( card, false ) );
	}

	/// <summary>List row handler: attaches the card of row index.</summary>
	public void Select( int index )
	{
		if( index < 0 || index >= m_List.Count )
		{
			return;
		}
		Attach( m_List[index] );
	}

	public void Attach( CardInfo card )
	{
		AttachmentInfo attachment = new AttachmentInfo( card );
		if( m_Target == EOpenTarget.ePresent )
		{
			GameMng.Inst.TradeMng.SendAttachmentMng.AddInfo( attachment );
		}
		else
		{
			GameMng.Inst.TradeMng.AddTradeInfo( attachment );
		}
		if( DidEnter != null )
		{
			DidEnter();
		}
	}

	public void Dispose()
	{
		DidEnter = null;
		DidEmpty = null;
		if( this != null && gameObject != null )
		{
			Destroy( gameObject );
		}
	}
}
