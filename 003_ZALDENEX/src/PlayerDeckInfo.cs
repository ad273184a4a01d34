/// <summary>
/// Keeps a fixed set of m_maxDeckNum (5) deck slots and the slot indexes that serve as the field
/// deck and the arena deck. Init must run first; with the default indexes 0 and 1 it leaves a
/// DeckInfo in every slot. Server deck messages update the slots whose DeckInfo.Index matches, and
/// move the field or arena index when the matching flag is above 0. CheckFrom rebuilds slots not
/// yet marked isUpdate from each card's deck placement, looking cards up in the player's card
/// collection, so that collection must already be loaded. The FieldDeck and ArenaDeck getters
/// search by each deck's own flags, while the setters and GetDeckByType go through the stored
/// indexes.
/// </summary>
public class PlayerDeckInfo
{
	private DeckInfo[] m_Deck = null;
	private DeckInfo   m_EditDeck = null;

	private int	m_maxDeckNum = 5;

	private int m_deckIndexField = 0;
	private int m_deckIndexArena = 1;


	public enum EDeckType
	{
		eField = 0,
		eArena,
		eNum
	}

	/// <summary>
	/// The decks by their use: the field deck and the battle (arena) deck.
	/// </summary>
	public enum EDeck
	{
		eField = (int)EDeckType.eField,
		eBattle = (int)EDeckType.eArena,
	}

	public DeckInfo GetDeck( EDeck deck )
	{
		return GetDeckByType( (EDeckType)deck );
	}

	public PlayerDeckInfo()
	{
	}

	public DeckInfo[] DeckList
	{
		get { return m_Deck; }
	}

	public DeckInfo EditDeck
	{
		get { return m_EditDeck; }
		set { m_EditDeck = value; }
	}

	public int MaxDeck { get { return m_Deck.Length; } }

	public int FieldDeckIndex
	{
		get{ return m_deckIndexField; }
	}

	public int ArenaDeckIndex
	{
		get{ return m_deckIndexArena; }
		set{ m_deckIndexArena = value ;}
	}

	public DeckInfo FieldDeck
	{
		get
		{
			for ( int i = 0; i < m_Deck.Length; i++ ) {
				if ( m_Deck[ i ].IsField ) {
					return m_Deck[ i ];
				}
			}
			return null;
		}
		set
		{
			SetDeck( m_deckIndexField , ref value );
		}
	}

	public DeckInfo ArenaDeck
	{
		get
		{
			for ( int i = 0; i < m_Deck.Length; i++ ) {
				if ( m_Deck[ i ].IsArena ) {
					return m_Deck[ i ];
				}
			}
			return null;
		}
		set
		{
			SetDeck( m_deckIndexArena, ref value );
		}
	}

	public EDeckType UpdateType { private get; set; }

	public void Init()
	{
		m_Deck 					= new DeckInfo[m_maxDeckNum];
		DeckInfo fieldDeckData 	= DeckInfo.NewData( (int)PlayerDeckInfo.EDeckType.eField, 0 );
		DeckInfo arenaDeckData 	= DeckInfo.NewData( (int)PlayerDeckInfo.EDeckType.eArena, 1 );
		DeckInfo data			= null;

		SetDeck( m_deckIndexField, ref fieldDeckData );
		SetDeck( m_deckIndexArena, ref arenaDeckData );

		// Every slot after the arena index gets an empty DeckInfo(index) through SetDeck; with the
		// defaults that is slots 2 to 4.
		for ( int i = m_deckIndexArena+1; i < m_Deck.Length; i++ ) {
			SetDeck( i, ref data );
		}
	}

	public void Dispose()
	{
		if ( m_Deck != null ) {
			for ( int i = 0; i < m_Deck.Length; i++ )
			{
				if ( m_Deck[ i ] != null )
				{
					m_Deck[ i ].Dispose();
					m_Deck[ i ] = null;
				}
			}
			m_Deck = null;
		}
	}


	public DeckInfo GetDeckByType( EDeckType type )
	{
		int index = getIndexByType( type );
		return m_Deck[ index ];
	}

	public void SetDeckByType( EDeckType type, DeckInfo data )
	{
		int index = getIndexByType( type );
		m_Deck[ index ] = data;
	}

	/// <summary>
	/// Only eField and eArena map to a slot; any other value, such as eNum, returns -1.
	/// </summary>
	public int getIndexByType( EDeckType type )
	{
		switch( type )
		{
		case EDeckType.eField	: return m_deckIndexField;
		case EDeckType.eArena	: return m_deckIndexArena;
		}

		return -1;
	}

	/// <summary>
	/// カードがデッキ内に含まれているか調べる
	/// </summary>
	/// <returns><c>true</c>: 含まれていた<c>false</c>: 含まれていない</returns>
	public bool IsFindInDeck( CardInfo info )
	{
		for ( int i = 0; i < m_Deck.Length; i++ ) {
			if ( m_Deck[i].IsFindCard( info ) ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// カードが指定したデッキ以外でデッキ編成されているかを調べるのだ
	/// </summary>
	public bool IsIncludeNoSetDeck( CardInfo info )
	{
		// The result is true when the card sits in at least one deck that is neither the field nor
		// the arena deck. The scan does not stop early.
		bool isRet = false;

		for ( int i = 0; i < m_Deck.Length; i++ ) {
			if ( !(m_Deck[i].IsFindCard( info )) ) {
				continue;
			}
			if ( m_Deck[i].IsField ) {
				continue;
			}
			if ( m_Deck[i].IsArena ) {
				continue;
			}
			isRet = true;
		}

		return isRet;
	}

	private void RemoveCard( int uniqueCardId )
	{
		for ( int i = 0; i < m_Deck.Length; i++ ) {
			m_Deck[ i ].RemoveCard( uniqueCardId );
		}
	}

	/// <summary>
	/// デッキ内カードのデッキインデックスを更新する
	/// </summary>
	public void UpdateDeckIndex()
	{
		for ( int i = 0; i < m_Deck.Length; i++ ) {
			m_Deck[ i ].SynchroPlayerCardIndex();
		}
	}

	public void CheckFrom( ZALDENEX.Net.RocCardList rocCardList )
	{
		if ( rocCardList == null || m_Deck == null ) {
			return;
		}

		// For each slot i, every card contributes at most its first deck entry with DeckIndex i
		// and DeckFlg above 0, thanks to the inner break.
		for ( int i=0; i<m_maxDeckNum; i++ )
		{
			System.Collections.Generic.List<ZALDENEX.Net.RocCardDeckInfo> deckInfoList = new System.Collections.Generic.List<ZALDENEX.Net.RocCardDeckInfo>();
			foreach ( ZALDENEX.Net.RocCard card in rocCardList.CardList ) {
				foreach ( ZALDENEX.Net.RocCardDeckInfo deckInfo in card.CardDeckInfoList ) {
					if ( i == (int)deckInfo.DeckIndex && deckInfo.DeckFlg > 0 ) {
						deckInfoList.Add( deckInfo );
						break;
					}
				}
			}

			// Sorting by DeckPosition ascending gives the deck order: card A at position 2 and
			// card B at 0 become [B, A].
			deckInfoList.Sort( delegate ( ZALDENEX.Net.RocCardDeckInfo x,ZALDENEX.Net.RocCardDeckInfo y )
			{
				if ( x.DeckPosition == y.DeckPosition )return 0 ;			// 同一位置はありえないけど一応
				else return ( x.DeckPosition < y.DeckPosition )? -1 : 1 ;	// 前が小さいやつだよ
			});

			// Slots already marked isUpdate and slots with no entries are kept. A card ID missing
			// from the card collection gives a null entry, and deckIndex always ends equal to i.
			if ( m_Deck[i].isUpdate == false && deckInfoList.Count > 0 )
			{
				int								deckIndex	= -1;
				CardInfo[]						addCardInfo	= new CardInfo[ deckInfoList.Count ];

				for ( int ii=0; ii<deckInfoList.Count; ii++ ) {
					deckIndex = deckInfoList[ii].DeckIndex;
					addCardInfo[ii] = GameMng.Inst.PlayerInfo.Card.GetCardByID( deckInfoList[ii].CardIndex );
				}

				m_Deck[i] = new DeckInfo( addCardInfo , deckIndex );
			}

			deckInfoList.Clear();
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocQuestGainBonus rocQuestGainBonus )
	{
		// カードを破棄
		foreach ( int CardIndex in rocQuestGainBonus.DisposeList ) {
			// Each disposed card is removed from every deck slot.
			RemoveCard(CardIndex);
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocDeckList rocDeckList )
	{
		for ( int i = 0; i < rocDeckList.DeckList.Length; i++ ) {
			foreach ( DeckInfo deckInfo in m_Deck ) {
				// Server decks whose index is beyond the local slots are skipped, and their field
				// and arena flags below do not move the slot indexes.
				if( rocDeckList.DeckList[ i ].Index >= m_maxDeckNum ) {
					continue;
				}

				if ( rocDeckList.DeckList[ i ].Index == deckInfo.Index) {
					deckInfo.UpdateFrom( rocDeckList.DeckList[ i ] );
				}
			}

			// index
			if( rocDeckList.DeckList[ i ].Index >= m_maxDeckNum ) {
				continue;
			}
			if(rocDeckList.DeckList[ i ].DeckField 		> 0) m_deckIndexField = rocDeckList.DeckList[ i ].Index;
			if(rocDeckList.DeckList[ i ].DeckColosseum 	> 0) m_deckIndexArena = rocDeckList.DeckList[ i ].Index;
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocDeck rocDeck )
	{
		foreach ( DeckInfo deckInfo in m_Deck ) {
			if( rocDeck.Index >= m_maxDeckNum ) {
				continue;
			}

			if ( rocDeck.Index == deckInfo.Index ) {
				deckInfo.UpdateFrom( rocDeck );
			}
		}

			// index
		if(rocDeck.DeckField 		> 0) m_deckIndexField = rocDeck.Index;
		if(rocDeck.DeckColosseum 	> 0) m_deckIndexArena = rocDeck.Index;
	}

	public void UpdateFrom( ZALDENEX.Net.RocDeckName rocDeckName )
	{
		foreach ( DeckInfo deckInfo in m_Deck ) {
			if( rocDeckName.Index >= m_maxDeckNum ) {
				continue;
			}

			if ( rocDeckName.Index == deckInfo.Index ) {
				// The name arrives encoded and is decoded with UTF8Base64ToString before it is
				// stored.
				deckInfo.SetDeckName( ZALDENEXNetAPI.UTF8Base64ToString( rocDeckName.DeckName) );
			}
		}
	}

	private void SetDeck( int index, ref DeckInfo deck )
	{
		// A null deck is replaced by an empty DeckInfo for that slot, so SetDeck never leaves a
		// slot null.
		if ( deck == null ) {
			m_Deck[index] = new DeckInfo(index);
		} else {
			m_Deck[index] = deck;
		}
	}

}
