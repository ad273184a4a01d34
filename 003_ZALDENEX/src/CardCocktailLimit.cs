/*
 * Computes how far a cocktail may still raise one status of one card. The static GetLimit derives
 * a status cap from the card's base and max stats at ratio 20. An instance pairs a card with a
 * cocktail and caches the remaining room for the last count it was asked about.
 */
using UnityEngine;

public class CardCocktailLimit
{
	public static int GetLimit( CardInfo cardinfo, CocktailDefine.EStatus status )
	{
		BaseCardData card = cardinfo.BaseCard;
		
		// The curve's level span is always the pre-transmigration cap; maxLv picks the level read
		// on it.
		int tranceLv = CardInfo.GetLevelMaxBeforeTransmigration( card.TemplateID );
		int maxLv = 1;
		if ( cardinfo.ReincarnateCount == 0 )
		{
			maxLv = CardInfo.GetLevelMaxBeforeTransmigration( card.TemplateID );
		}
		else
		{
			maxLv = CardInfo.GetLevelMaxAfterTransmigration( card.TemplateID );
		}
		
		switch( status )
		{
		case CocktailDefine.EStatus.eHP:
			// Example: BaseHP 100, MaxHP 1000, both levels 50 gives floor(1000 * 0.2) = 200. A
			// larger maxLv after reincarnation extrapolates past MaxHP.
			return CardInfo.GetStatusVal( 20, card.BaseHP, card.MaxHP, tranceLv, maxLv );
		case CocktailDefine.EStatus.eMP:
			return CardInfo.GetStatusVal( 20, card.BaseMP, card.MaxMP, tranceLv, maxLv );
		case CocktailDefine.EStatus.eAtk:
			return CardInfo.GetStatusVal( 20, card.BaseAtk, card.MaxAtk, tranceLv, maxLv );
		case CocktailDefine.EStatus.eDef:
			return CardInfo.GetStatusVal( 20, card.BaseDef, card.MaxDef, tranceLv, maxLv );
		case CocktailDefine.EStatus.eSpd:
			return CardInfo.GetStatusVal( 20, card.BaseSpd, card.MaxSpd, tranceLv, maxLv );
		case CocktailDefine.EStatus.eInt:
			return CardInfo.GetStatusVal( 20, card.BaseInt, card.MaxInt, tranceLv, maxLv );
		}
		
		return 0;
	}
	
	public bool isValid
	{
		get
		{
			return m_Card != null && m_Cocktail != null;
		}
	}
	
	public bool isLimit
	{
		get
		{
			// A card or cocktail that is missing counts as limited.
			return isValid == false ? true : GetRest( m_Num ) <= 0;
		}
	}
	
	public CocktailInfo Info
	{
		get{ return m_Cocktail; }
	}
		
	public int GetRest( int num )
	{
		if ( isValid == false )
		{
			return 0;
		}
		
		// Cache hit when the same count is asked again. m_Num starts at -1, so the first call
		// always computes; -1 is treated as 0.
		if ( m_Num == num && num != -1 )
		{
			return m_Limit;
		}
		
		if ( num == -1 )
		{
			num = 0;
		}
		
		int tmpLimit = GetRest( m_Cocktail.Status, num ); 
		// Clamped so the remaining room is never negative.
		m_Limit = Mathf.Max( 0, tmpLimit );
		m_Num = num;
		return m_Limit;
	}
	
	private int GetRest( CocktailDefine.EStatus status, int num )
	{
		if ( status == CocktailDefine.EStatus.eAbility )
		{
			return 0;
		}
		
		// Example: limit 200, ExtHP 150, RiseVal 10, num 3 gives 200 - 150 - 30 = 20.
		return GetLimit( m_Card, status ) - GetCocktailVal( status ) - m_Cocktail.RiseVal * num;
	}
	
	private int GetCocktailVal( CocktailDefine.EStatus status )
	{
		if ( isValid == false )
		{
			return 0;
		}
		
		switch( status )
		{
		case CocktailDefine.EStatus.eHP:
			return m_Card.ExtHP;
		case CocktailDefine.EStatus.eMP:
			return m_Card.ExtMP;
		case CocktailDefine.EStatus.eAtk:
			return m_Card.ExtAtk;
		case CocktailDefine.EStatus.eDef:
			return m_Card.ExtDef;
		case CocktailDefine.EStatus.eSpd:
			return m_Card.ExtSpd;
		case CocktailDefine.EStatus.eInt:
			return m_Card.ExtInt;
		}
		
		return 0;
	}
	
	public CardCocktailLimit( CardInfo card, CocktailInfo cocktail )
	{
		m_Card = card;
		m_Cocktail = cocktail;
	}
	
	private CardInfo m_Card;
	private CocktailInfo m_Cocktail;
	
	private int m_Limit;
	/// <summary>
	/// -1 means nothing is cached yet.
	/// </summary>
	private int m_Num = -1;
}
