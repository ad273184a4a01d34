/// <summary>
/// Holds the player's owned cards in one array, plus the card capacity taken from server messages.
/// Init (through Reset) must run before any lookup, because Num and the searches read the array
/// directly, and Dispose leaves it null. Lookups scan linearly by array position or UniqueCardID.
/// Server sync handlers either rebuild the array, append to it, merge a card into it by ID or
/// shrink it, and every size change allocates a new array. An array returned earlier by GetCardAry
/// therefore no longer tracks later adds or deletes. The tutorial count works on a copy and leaves
/// the stored array alone.
/// </summary>
public class PlayerCardInfo
{
	CardInfo[] m_CardAry;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PlayerCardInfo()
	{
	}

	public int Num	{ get { return m_CardAry.Length; } }
	public int MaxCard	{ get; private set; }

	public void Init()
	{
		Reset();
	}

	public void Dispose()
	{
		if ( m_CardAry != null ) {
			for( int i = 0; i < m_CardAry.Length; i++ ) {
				m_CardAry[ i ] = null;
			}
			m_CardAry = null;
		}
	}

	public void Reset()
	{
		m_CardAry = new CardInfo[ 0 ];
	}

	/// <summary>
	/// 配列インデックスによるカードの取得
	/// </summary>
	public CardInfo GetCardByIdx( int idx )
	{
		if ( idx < Num ) {
			return m_CardAry[ idx ];
		} else {
			return null;
		}
	}

	/// <summary>
	/// IDによるカードの取得
	/// </summary>
	public CardInfo GetCardByID( int id )
	{
		// GetCardIdxById returns the array length when no card matches, and this check turns that
		// value into null.
		int idx = GetCardIdxById( id );

		if ( idx < m_CardAry.Length ) {
			return m_CardAry[ idx ];
		} else {
			return null;
		}
	}

	/// <summary>
	/// カードのID(uniqueCardId)検索
	/// </summary>
	public int GetCardIdxById( int id )
	{
		// The loop variable outlives the loop, so the result is the first matching position or
		// m_CardAry.Length when nothing matches, for example 3 for a three-card array.
		int ret;
		for ( ret = 0; ret < m_CardAry.Length; ret++ ) {
			if ( m_CardAry[ ret ].UniqueCardID == id ) {
				break;
			}
		}

		return ret;
	}

	public CardInfo[] GetCardAry()
	{
		return m_CardAry;
	}

	/// <summary>
	/// チュートリアル用にカードを製現してみるのだ
	/// </summary>
	private CardInfo[] GetCardAry_Tutorial()
	{
		// チュートリアルが終わってたら空を返す
		if ( GameMng.Inst.TutorialMng.IsEnd ) {
			return new CardInfo[ 0 ];
		}

		// チュートリアル開始用のデッキ情報を取得する
		ZALDENEX.Net.Tm_startup_deck_list[] startupDeckList = ZALDENEXApp.SharedInstance.ParamManager.GetTmStartupDeckList( 0 );

		// The cards are copied into a list so the removals below never touch m_CardAry.
		CardInfo[] cardAry = GetCardAry();
		System.Collections.Generic.List<CardInfo> cardAry_tutorial = new System.Collections.Generic.List<CardInfo>();
		foreach ( CardInfo info in cardAry ) {
			cardAry_tutorial.Add( info );
		}

		// For each startup entry, the first card it matches through IsStartup is removed, but only
		// when that entry's deck_0 is -1. An entry with no matching card or another deck_0 value
		// leaves the list as is, so each entry removes at most one card.
		foreach ( ZALDENEX.Net.Tm_startup_deck_list tm_startup in startupDeckList ) {
			int idx = cardAry_tutorial.FindIndex( ( CardInfo info ) => {
					return tm_startup.IsStartup( info );
				} );

			// 見つからなかった
			if ( idx == -1 ) {
				continue;
			}

			// 最初のデッキ以外ならコンティニューする
			if ( tm_startup.deck_0 != -1 ) {
				continue;
			}

			// 最初のデッキにあればカードを配列から退避は英雄の仕事
			cardAry_tutorial.RemoveAt( idx );
		}

		return cardAry_tutorial.ToArray();
	}

	public int GetCardNum_Tutorial()
	{
		CardInfo[] num = GetCardAry_Tutorial();
		return num.Length;
	}

	public void Add( CardInfo cardData )
	{
		Add( new CardInfo[] { cardData } );
	}

	public void Add( CardInfo[] addCardAry )
	{
		CardInfo[] tmpAry = m_CardAry;

		// The array is reallocated at the combined length on every call, with old cards in their
		// old slots and new ones after them. Adding 2 cards to 3 gives 5 slots, with the new cards
		// at 3 and 4.
		m_CardAry = new CardInfo[ tmpAry.Length + addCardAry.Length ];

		tmpAry.CopyTo( m_CardAry, 0 );

		addCardAry.CopyTo( m_CardAry, tmpAry.Length );
	}

	public void Add( ZALDENEX.Net.RocCard rocCard )
	{
		Add( CardInfo.CreateCard( rocCard ) );
	}

	public void PurgeEquip( EquipInfo equip )
	{
		if ( equip == null || !equip.IsEquippedCard ) {
			return;
		}

		CardInfo cardInfo = GetCardByID( equip.EquippedCardIndex );
		if ( cardInfo == null ) {
			return;
		}

		cardInfo.PurgeEquip( equip );
	}

	public void UpdateFrom( ZALDENEX.Net.RocPlayerSync rocPlayerSync )
	{
		MaxCard = rocPlayerSync.MaxCard;
	}

	public void UpdateFrom( ZALDENEX.Net.RocCardList ro )
	{
		if ( ro.CardList != null ) {
			// This replaces the whole collection and drops every card not in the list; a null
			// CardList leaves it empty.
			m_CardAry = new CardInfo[ ro.CardList.Length ];
			for ( int i = 0; i < m_CardAry.Length; i++ ) {
				m_CardAry[ i ] = CardInfo.CreateCard( ro.CardList[ i ] );
			}
		} else {
			m_CardAry = new CardInfo[ 0 ];
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocCardFusion rocCardFusion )
	{
		// The fused base card is merged first, then the sacrificed IDs are deleted; IDs not held
		// are skipped.
		UpdateFrom( rocCardFusion.BaseCard[ 0 ] );
		DeleteCardByIDAry( rocCardFusion.SacrificeCardIndexList );
	}

	public void UpdateFrom( ZALDENEX.Net.RocCard rocCard )
	{
		// A card whose UniqueCardID equals the message Index is updated in place and keeps its
		// slot; otherwise a new card is appended.
		foreach ( CardInfo cardInfo in m_CardAry ) {
			if ( cardInfo.UniqueCardID == rocCard.Index ) {
				cardInfo.UpdateFrom( rocCard );
				return;
			}
		}

		Add( rocCard );
	}

	public void UpdateFrom( ZALDENEX.Net.RocPresentGain rocPresentGain )
	{
		foreach ( ZALDENEX.Net.RocCard addRocCard in rocPresentGain.CardList ) {
			UpdateFrom( addRocCard );
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocHuntEnd rocHuntEnd )
	{
		foreach ( ZALDENEX.Net.RocCard addRocCard in rocHuntEnd.CardList ) {
			Add( addRocCard );
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocMissionStep rocMissionStep )
	{
		foreach ( ZALDENEX.Net.RocCard addRocCard in rocMissionStep.CardList ) {
			UpdateFrom( addRocCard );
		}
		MaxCard = rocMissionStep.NowMaxCard;
	}

	public void UpdateFrom( ZALDENEX.Net.RocQuestGainBonus rocQuestGainBonus )
	{
		DeleteCardByIDAry( rocQuestGainBonus.DisposeList );
	}

	public void UpdateFrom( ZALDENEX.Net.RocValueInfo rocValueInfo )
	{
		if ( rocValueInfo == null ) {
			return;
		} else if ( rocValueInfo.Type == (int)ZALDENEX.Net.UtilDefine.SupplyItemType.SupplyItemType_MaxCard ) {
			MaxCard = rocValueInfo.NowValue;
		} else if ( rocValueInfo.Type == (int)ZALDENEX.Net.UtilDefine.SupplyItemType.SupplyItemType_Card ) {
			if ( rocValueInfo.NowValue == 0 ) {
				DeleteCard( rocValueInfo.ItemIndex );
			}
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocCardAbilityReset rocCardAbilityReset )
	{
		UpdateFrom( rocCardAbilityReset.BaseCard[ 0 ] );
	}

	public void UpdateFrom( ZALDENEX.Net.RocCardScrap rocCardScrap)
	{
		foreach ( ZALDENEX.Net.RocCard addRocCard in rocCardScrap.CardList ) {
			UpdateFrom( addRocCard );
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocCardEquip rocCardEquip )
	{
		foreach ( ZALDENEX.Net.RocCard addRocCard in rocCardEquip.CardList ) {
			UpdateFrom( addRocCard );
		}
		foreach ( ZALDENEX.Net.RocCard addRocCard in rocCardEquip.AnotherCardList ) {
			UpdateFrom( addRocCard );
		}
	}

	/// <summary>
	/// サーバから受け取ったカードを１枚削除する
	/// </summary>
	private void DeleteCard( int cardID )
	{
		int i = 0;
		for ( ; i < m_CardAry.Length; i++ ) {
			if ( m_CardAry[ i ].UniqueCardID == cardID ) {
				break;
			}
		}

		if ( i == m_CardAry.Length ) {
			// なかった
			return;
		}

		// Copies around position i into an array one shorter. For four cards and i = 1, slot 0
		// comes from 0, and slots 1 and 2 come from 2 and 3.
		CardInfo[] newCards = new CardInfo[ m_CardAry.Length - 1 ];

		int j = 0;
		for ( ; j < i; j++ ) {
			newCards[ j ] = m_CardAry[ j ];
		}
		for ( ; j < newCards.Length; j++ ) {
			newCards[ j ] = m_CardAry[ j + 1 ];
		}

		m_CardAry = newCards;
	}

	/// <summary>
	/// サーバから受け取ったカードを配列で削除する
	/// </summary>
	private void DeleteCardByIDAry( int[] cardIDAry )
	{
		if ( cardIDAry == null ) {
			return;
		}
		for ( int i = 0; i < cardIDAry.Length; i++ ) {
			DeleteCard( cardIDAry[ i ] );
		}
	}


}
