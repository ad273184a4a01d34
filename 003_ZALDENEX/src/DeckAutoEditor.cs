/*
 * Builds a deck automatically from a set of owned cards. The constructor wraps each card in an
 * EditCard, which works out floored stat averages, and sorts the list once so the strongest cards
 * come first. Each GetDeck overload hands a copy of that ranked list to a creator chosen by deck
 * type or league rule, stores the result in Deck and returns it. Field decks take the top cards up
 * to capacity, colosseum decks take ranked cards that the rule accepts, and tutorial decks skip
 * startup-table cards that are not assigned for the current stage. Dispose sets the list to null,
 * so GetDeck must be called before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ZALDENEX.Net;

/// <summary>
/// デッキ自動編成
/// </summary>
public class DeckAutoEditor {
	/// <summary>
	/// These are the sort results: VAL_LEFT puts x before y, so returning it when x's value is
	/// greater gives a descending order.
	/// </summary>
	private const int VAL_RIGHT =  1;
	private const int VAL_LEFT  = -1;
	private const int VAL_EQUE  =  0;

	public enum EDeckType {
		eField = 0,
		eTutorial,
		eOther0,
		eOther1,
		eOther2,
		eOther3,
	}

	private DeckInfo m_LastDeck;
	public DeckInfo Deck { //作成デッキ
		get { return this.m_LastDeck; }
		private set { this.m_LastDeck = value; }
	}

	private List<EditCard> m_List = new List<EditCard>();
	public DeckAutoEditor(CardInfo[] card) {
		// A null array leaves the list empty, and every creator then returns an empty deck.
		if ( card == null ) {
			return;
		}
		for ( int i = 0; i < card.Length; i++ ) {
			this.m_List.Add(new EditCard(card[i]));
		}

		// Ranking example: a card with AvgParam 50 precedes one with 48. If both have 50, the
		// higher AvgAddParam wins, then the higher Rarity, then the smaller (earlier)
		// RegisterDate. The same UniqueCardID compares as equal.
		this.m_List.Sort((x,y)=>{
			if ( x.Card.UniqueCardID == y.Card.UniqueCardID ) {
				return VAL_EQUE;
			}

			if ( x.AvgParam != y.AvgParam ) {
				return x.AvgParam > y.AvgParam ? VAL_LEFT : VAL_RIGHT;
			}

			if ( x.AvgAddParam != y.AvgAddParam ) {
				return x.AvgAddParam > y.AvgAddParam ? VAL_LEFT : VAL_RIGHT;
			}

			if ( x.Rarity != y.Rarity ) {
				return x.Rarity > y.Rarity ? VAL_LEFT : VAL_RIGHT;
			}

			return x.RegisterDate <= y.RegisterDate ? VAL_LEFT : VAL_RIGHT;
		});
	}

	/// <summary>
	/// 解放
	/// </summary>
	public void Dispose() {
		this.m_List.Clear();
		this.m_List = null;
		this.m_LastDeck = null;
	}

	/// <summary>
	/// デッキ作成
	/// </summary>
	public DeckInfo GetDeck(EDeckType type) {
		IDeckCreator create = null;
		switch ( type ) {
		// Any type other than eTutorial, including the eOther values, is built by the field
		// creator.
		case EDeckType.eField:
		default:
			create = new FieldDeckCreator( this.m_List.ToArray() );
			break;
		case EDeckType.eTutorial:
			create = new TutorialDeckCreator( this.m_List.ToArray() );
			break;
		}

		this.Deck = create.Create();
		return this.Deck;
	}

	/// <summary>
	/// Colosseum用デッキ作成
	/// </summary>
	public DeckInfo GetDeck(ColosseumDefine.ELeague type) {
		IDeckCreator create = null;

		ColosseumRuleInfo info = GameMng.Inst.ColosseumMng.ActiveInfo;
		ColosseumRuleInfo.RuleDetail rule = null;

		// The league enum value is used as the name index into the active colosseum rule set.
		int idx = (int)type;
		rule = info.GetRuleAtNameIdx( idx );
		create = new ColosseumDeckCreator( rule, this.m_List.ToArray() );

		this.Deck = create.Create();
		return this.Deck;
	}
	public DeckInfo GetDeck(ColosseumLeagueInfo info) {
		// Turns the league's NameIndex into the enum, so both colosseum overloads end in the same
		// rule lookup.
		ColosseumDefine.ELeague type = ( ColosseumDefine.ELeague)info.NameIndex;
		return GetDeck( type );
	}

	//////////////////////////////////////////////////
	//IDeckCreator
	//////////////////////////////////////////////////
	private abstract class IDeckCreator {
		public abstract DeckInfo Create();

		protected List<EditCard> m_Card = new List<EditCard>();
		/// <summary>
		/// Copies the cards into the creator's own list and keeps the ranked order that the
		/// subclasses depend on.
		/// </summary>
		public IDeckCreator(EditCard[] card) {
			foreach ( EditCard edit in card ) {
				this.m_Card.Add( edit );
			}
		}
		protected virtual int DeckNum {
			// Caps the count at DeckInfo.Capacity; for example, 7 cards with a capacity of 10
			// gives 7.
			get { return Mathf.Min( this.CardNum, DeckInfo.Capacity ); }
		}
		protected int CardNum {
			get { return this.m_Card.Count; }
		}
	}

	//フィールド用デッキ作成
	//能力値の高かった順に最大枚数を選択
	private class FieldDeckCreator : IDeckCreator {
		public FieldDeckCreator(EditCard[] card) : base( card ){}
		public override DeckInfo Create() {
			List<CardInfo> list = new List<CardInfo>();
			// The list is already ranked, so the first DeckNum entries are the strongest cards.
			for ( int i = 0; i < this.DeckNum; i++ ) {
				list.Add( this.m_Card[i].Card );
			}
			return new DeckInfo( list.ToArray(), -1  );
		}
	}

	//コロッセオ用デッキ作成
	private class ColosseumDeckCreator : IDeckCreator {
		private ColosseumRuleInfo.RuleDetail m_Rule;

		public ColosseumDeckCreator(ColosseumRuleInfo.RuleDetail rule, EditCard[] card) : base(card) {
			this.m_Rule = rule;
		}
		public override DeckInfo Create() {
			List<CardInfo> list = new List<CardInfo>();
			CardInfo card = null;
			// Stops when the rule's CardNumMax is reached or the cards run out. IsEntry receives
			// the cards chosen so far so it can judge against them. A rejected card is skipped,
			// letting a lower-ranked card take the place.
			for ( int i = 0; i < this.CardNum && list.Count < this.m_Rule.CardNumMax; i++ ) {
				card = this.m_Card[i].Card;
				if ( !this.m_Rule.IsEntry( card, list ) ) {
					continue;
				}
				list.Add( card );
			}
			
			DeckInfo deck = new DeckInfo( list.ToArray(), -1 );
			list.Clear();
			return deck;
		}
	}

	//チュートリアム用デッキ作成
	private class TutorialDeckCreator : IDeckCreator {
		private IDictionary<int, CardInfo> m_DeckList = new Dictionary<int, CardInfo>();
		public TutorialDeckCreator(EditCard[] card) : base( card ) {}
		public override DeckInfo Create() {
			List<CardInfo> list = new List<CardInfo>();
			// Stays true until the deck-field tutorial step is done; it chooses the deck_0 column
			// over deck_1.
			bool isField = !GameMng.Inst.TutorialMng.IsDone( TutorialDefine.ETutorialRivision.eDeckFieldComplete );

			//除外リスト作成
			List<Tm_startup_deck_list> ignores = this.GetIgnoreList( isField );

			foreach (EditCard it in m_Card)
			{
				// 除外判定
				EditCard card = it;
				// Each table row excludes one card only: a row is removed once matched, so a
				// second card matching the same row is kept. For example, two copies of a card
				// with one -1 row gives one copy excluded and one added.
				int ignore_idx = ignores.FindIndex( (Tm_startup_deck_list ignore)=>{
					return ignore.IsStartup( card.Card ); }
				);
				if ( ignore_idx != -1 ) {
					ignores.RemoveAt( ignore_idx );
					continue;
				}

				list.Add( card.Card );
				if ( list.Count >= DeckInfo.Capacity ) {
					break;
				}
			}

			//解放
			ignores.Clear();
			ignores = null;

			return new DeckInfo( list.ToArray(), -1 );
		}

		//初期デッキテーブルを取得
		private Tm_startup_deck_list[] GetStartupList() {
			return ZALDENEXApp.SharedInstance.ParamManager.GetTmStartupDeckList( 0 );
		}

		/// <summary>
		/// Fills m_DeckList keyed by the slot index from the stage's column. Each row takes the
		/// first ranked card that matches it and is not already entered. Rows marked -1 are
		/// skipped, it stops at capacity, and the first card for a slot is kept.
		/// </summary>
		private void SetFixedDeck(bool isField) {
			Tm_startup_deck_list[] startupCardList = this.GetStartupList();
			int idx = 0;

			foreach ( Tm_startup_deck_list startupCard in startupCardList ) {
				idx = isField ? startupCard.deck_0 : startupCard.deck_1;
				if ( idx == -1 ) {
					continue;
				}
				if ( this.m_DeckList.Count >= DeckInfo.Capacity ) {
					//枚数オーバー
					break;
				}

				//先程選択したカードの中に該当する情報が有るか
				EditCard edit = this.m_Card.Find((EditCard edit_card) => {
					CardInfo card = edit_card.Card;
					//すでにエントリーされていた場合は無視
					if ( this.IsDeckEntry( card ) ) {
						return false;
					}
					return startupCard.IsStartup( card );
				});

				if ( edit == null ) {
					continue;
				}
				if ( !this.m_DeckList.ContainsKey( idx ) ) {
					this.m_DeckList.Add( idx, edit.Card );
				}
			}//end foreach
		}
		//除外リスト取得処理
		private List<Tm_startup_deck_list> GetIgnoreList(bool isField) {
			// Collects the startup rows whose column for the current stage is -1; these are the
			// cards Create leaves out.
			List<Tm_startup_deck_list> ignores = new List<Tm_startup_deck_list>();
			Tm_startup_deck_list[] startupCardList = this.GetStartupList();
			int idx = 0;

			foreach ( Tm_startup_deck_list startupCard in startupCardList ) {
				idx = isField ? startupCard.deck_0 : startupCard.deck_1;
				if ( idx == -1 ) {
					ignores.Add( startupCard );
				}
			}//end foreach

			return ignores;
		}

		/// <summary>
		/// 既にエントリーされているか
		/// </summary>
		private bool IsDeckEntry(CardInfo other) {
			// Compares by UniqueCardID, so one card is never placed in two slots.
			foreach ( CardInfo card in this.m_DeckList.Values ) {
				if ( other.UniqueCardID == card.UniqueCardID ) {
					return true;
				}
			}
			return false;
		}
	}

	//////////////////////////////////////////////////
	//カード管理
	//////////////////////////////////////////////////
	private class EditCard {
		private CardInfo m_Card;
		public EditCard(CardInfo card) {
			this.m_Card = card;
			// Floors the mean of six stats: 100+20+30+25+15+10 = 200, /6 = 33.3, giving 33.
			// AvgAddParam does the same with the Ext stats.
			this.AvgParam = Mathf.FloorToInt( ( this.m_Card.HP + this.m_Card.MP + this.m_Card.Atk + this.m_Card.Def + this.m_Card.Spd + this.m_Card.Int )/6f );
			this.AvgAddParam = Mathf.FloorToInt( ( this.m_Card.ExtHP + this.m_Card.ExtMP + this.m_Card.ExtAtk + this.m_Card.ExtDef + this.m_Card.ExtSpd + this.m_Card.ExtInt )/6f );
		}

		//平均値
		public int AvgParam {
			get; private set;
		}
		public int AvgAddParam {
			get; private set;
		}

		public int Rarity {
			get { return (int)m_Card.BaseCard.Rank; }
		}

		public ulong RegisterDate {
			get { return this.m_Card.RegisterDate; }
		}

		public CardInfo Card {
			get { return this.m_Card; }
		}
	}
}
