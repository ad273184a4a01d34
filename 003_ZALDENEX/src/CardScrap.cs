using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card scrap of the equip scene (when entered as the scrap screen): the cards that can be
/// scrapped (those with a scrap row), the one chosen, and the scrap request after the player
/// confirmed it.
/// </summary>
public class CardScrap : MonoBehaviour
{
	private List<CardInfo> m_Cards = new List<CardInfo>();

	public CardInfo Selected { get; private set; }

	public CardInfo[] Cards
	{
		get { return m_Cards.ToArray(); }
	}

	public void Init()
	{
		gameObject.SetActive( true );
		UpdateList();
	}

	/// <summary>Cards of the player that have a scrap reward.</summary>
	public void UpdateList()
	{
		m_Cards.Clear();
		Selected = null;
		ParamManager param = ZALDENEXApp.SharedInstance.ParamManager;
		for( int i = 0; i < GameMng.Inst.PlayerInfo.Card.Num; i++ )
		{
			CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByIdx( i );
			if( card != null && param.GetTmScrapViaID( card.BaseCard.TemplateID ) != null )
			{
				m_Cards.Add( card );
			}
		}
	}

	public void Select( int index )
	{
		Selected = ( index >= 0 && index < m_Cards.Count ) ? m_Cards[index] : null;
	}

	/// <summary>
	/// Asks to confirm, then scraps the chosen card; didEnd tells whether it was scrapped.
	/// </summary>
	public void Scrap( Action<bool> didEnd )
	{
		CardInfo card = Selected;
		if( card == null )
		{
			if( didEnd != null )
			{
				didEnd( false );
			}
			return;
		}
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open( Localization.Localize( "SYSTEMPOP_SCRAP_00", LocalizeName.CardName( card.BaseCard.TemplateID ) ), false, true );
		dialog.DidYes += () =>
		{
			dialog.Dispose();
			ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardScrap( card.UniqueCardID, ( bool success ) =>
			{
				if( success )
				{
					UpdateList();
				}
				if( didEnd != null )
				{
					didEnd( success );
				}
			});
		};
		dialog.DidNo += () =>
		{
			dialog.Dispose();
			if( didEnd != null )
			{
				didEnd( false );
			}
		};
	}
}
