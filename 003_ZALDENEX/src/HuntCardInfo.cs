/*
 * Wraps one card shown in a hunt by joining its card template row with one of two sources. The
 * first constructor takes a local CardInfo and has no server record. The second takes a server
 * hunt card record, builds a casino drum view and derives the CardInfo from the template. Most
 * getters read the server record and fall back to false, 0 or -1 when there is none, so a card
 * built the first way reports no bonus, break, medal or equip. Only the first way supplies a
 * tutorial personality and scripted damage counts.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// HuntCardInfo class.
/// </summary>
public class HuntCardInfo
{
	ZALDENEX.Net.Tm_card_list				m_TmCardList;		//!< TmCardList
	ZALDENEX.Net.RocHuntCard					m_RocCard;			//!< RocHuntCard
	/// <summary>
	/// Only the first constructor sets this. GetTutorialPersonality returns it when there is no
	/// server record.
	/// </summary>
	CardDefine.EPersonality				m_Personality;		//!< tutorial personality

	//-------------------------------------------
	/// <summary>
	/// Initializes a new instance of the <see cref="HuntCardInfo"/> class.
	/// </summary>
	public HuntCardInfo( ZALDENEX.Net.Tm_card_list tmCardList, CardInfo cardInfo )
	{
		m_TmCardList	 = tmCardList;
		m_Personality	 = cardInfo.Personality;

		Card			 = cardInfo;
		DisableGimmick	 = false;
	}
	//-------------------------------------------
	public HuntCardInfo( ZALDENEX.Net.Tm_card_list tmCardList, ZALDENEX.Net.RocHuntCard rocHuntCard, int index, ZALDENEX.Net.RocCasinoDrum rocCasinoDrum )
	{
		m_TmCardList	= tmCardList;
		m_RocCard		= rocHuntCard;
		// The index becomes the DrumIndex of the casino view. The first constructor leaves
		// CasinoInfo null.
		CasinoInfo		= new HuntCasinoInfo( index, rocCasinoDrum );
		Card			= new CardInfo( tmCardList );
		DisableGimmick	= false;
	}
	//-------------------------------------------
	public int		BaseCardID
	{
		get { return Card.BaseCardID; }
	}
	//-------------------------------------------
	public int		CardTemplateID
	{
		get { return Card.BaseCard.TemplateID; }
	}
	//-------------------------------------------
	public CardDefine.EPersonality	Personality
	{
		get { return (CardDefine.EPersonality)m_RocCard.Personality; }
	}
	//-------------------------------------------
	public int		Index
	{
		get { return m_RocCard.HuntCardIndex; }
	}
	//-------------------------------------------
	public int		Hp
	{
		get { return m_RocCard.Hp; }
	}
	//-------------------------------------------
	public CardDefine.ERank		Rank
	{
		get { return (CardDefine.ERank)m_TmCardList.rarity; }
	}
	//-------------------------------------------
	public CardDefine.ESilhouette	Silhouette
	{
		get { return (CardDefine.ESilhouette)m_TmCardList.silhouette; }
	}
	//-------------------------------------------
	public bool		IsBonus
	{
		get
		{
			if( m_RocCard == null )
			{
				return false;
			}
			// Server flags use 1 for "set", so any other value reads as false. The same rule holds
			// for IsBreak, IsMedal and IsEquipped.
			return ( m_RocCard.Extend10sec == 1 ) ? true : false;
		}
	}
	//-------------------------------------------
	public bool		IsBreak
	{
		get
		{
			if( m_RocCard == null )
			{
				return false;
			}
			return ( m_RocCard.ExtendBreak == 1 ) ? true : false;
		}
	}
	//-------------------------------------------
	public int		BreakSec
	{
		get
		{
			if( m_RocCard == null ) {
				return 0;
			}
			return m_RocCard.BreakSec;
		}
	}
	//-------------------------------------------
	public int		BreakInterval
	{
		get
		{
			if( m_RocCard == null ) {
				return 0;
			}
			return m_RocCard.BreakInterval;
		}
	}
	//-------------------------------------------
	public bool		IsMedal
	{
		get
		{
			if( m_RocCard == null )
			{
				return false;
			}
			return ( m_RocCard.Medaled == 1 ) ? true : false;
		}
	}
	//-------------------------------------------
	public int		LotIndex
	{
		get
		{
			if( m_RocCard == null )
			{
				return -1;
			}
			return m_RocCard.SupplyLotIndex;
		}
	}
	//-------------------------------------------
	public int		ExtendLotIndex
	{
		get
		{
			if( m_RocCard == null )
			{
				return -1;
			}
			return m_RocCard.Medaled;
		}
	}
	//-------------------------------------------
	public bool		DisableGimmick
	{
		get; private set;
	}
	//-------------------------------------------
	public bool		IsEquipped
	{
		get
		{
			if(m_RocCard == null)
			{
				return false;
			}
			return( m_RocCard.IsEquipped0 == 1 ) ? true : false;
		}
	}
	//-------------------------------------------
	public CardInfo	Card
	{
		get; private set;
	}
	//-------------------------------------------
	public HuntCasinoInfo	CasinoInfo
	{
		get; private set;
	}
	//-------------------------------------------
	public CardDefine.EPersonality	GetTutorialPersonality()
	{
		// With a server record the personality is fixed to eCool. Only cards built from a local
		// CardInfo report their own personality here.
		if( m_RocCard != null )
		{
			return CardDefine.EPersonality.eCool;
		}
		return m_Personality;
	}
	//-------------------------------------------
	/// <summary>
	/// ダメージ回数を取得
	/// </summary>
	/// <returns>ダメージ回数（サーバーの情報があるときは０）</returns>
	/// <param name="idx">何回目の攻撃か</param>
	public int GetDamageCount( int idx )
	{
		if( m_RocCard != null )
		{
			return 0;
		}

		// An idx equal to or past the table length gives 0 rather than an index error, e.g. idx 3
		// on a three-entry table.
		if( idx >= TutorialDefine.i_DamageCount.Length )
		{
			return 0;
		}

		return TutorialDefine.i_DamageCount[idx];
	}
	//-------------------------------------------
	public void	SetDisableGimmickEffect( bool bSet )
	{
		// This is the only place DisableGimmick changes after construction.
		DisableGimmick = bSet;
	}
}
