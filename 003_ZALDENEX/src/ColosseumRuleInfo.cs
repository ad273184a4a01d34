/*
 * Loads the league rules of one colosseum and decides whether a card may join a deck under them.
 * The constructor builds one RuleDetail for each league parameter row of the colosseum template,
 * in row order. Rules can be looked up by league, display or name index. Each RuleDetail reads its
 * limits from its row and loads the league's card filter once. IsEntry checks a candidate card
 * against the cards already chosen, in this order: filter ban, card level range, duplicates, then
 * count caps by rank and by special class.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

public class ColosseumRuleInfo
{
	public const int InvalidValue = -1;

	public class RuleDetail
	{
		private Tm_colosseum_league_list			m_List;
		private Tm_colosseum_league_filter_list[]	m_Filter;

		public int LeagueIdx { get { return m_List.league_index; } }
		public int DisplayIdx { get { return m_List.sort_index; } }
		public int NameIdx { get { return m_List.name_index; } }
		/// <summary>
		/// A cap of -1 means unlimited. Any other value, including 0, is enforced, so a cap of 0
		/// rejects every card of that kind.
		/// </summary>
		public bool isLimitSR { get { return (LimitSR == -1) ? false : true; } }
		public bool isLimitUR { get { return (LimitUR == -1) ? false : true; } }
		public bool isLimitS0 { get { return (LimitS0 == -1) ? false : true; } }
		public bool isLimitS1 { get { return (LimitS1 == -1) ? false : true; } }
		public bool isLimitS2 { get { return (LimitS2 == -1) ? false : true; } }

		/// <summary>
		/// Level bounds use 0 to mean no bound, unlike the card caps, which use -1.
		/// </summary>
		public bool isLowLimitLv { get { return (LowLimitLv > 0) ? true : false; } }
		public bool isMaxLimitLv { get { return (MaxLimitLv > 0) ? true : false; } }
		public bool isPlayerLvMin { get { return (PlayerLvMin > 0) ? true : false; } }
		public bool isPlayerLvMax { get { return (PlayerLvMax > 0) ? true : false; } }

		public bool isSame { get { return ( m_List.card_same > 0 ) ? true : false; } }
		public int LimitSR { get { return m_List.card_count_sr; } }
		public int LimitUR { get { return m_List.card_count_ur; } }
		public int LimitS0 { get { return m_List.card_count_s0; } }
		public int LimitS1 { get { return m_List.card_count_s1; } }
		public int LimitS2 { get { return m_List.card_count_s2; } }
		public int LowLimitLv { get { return m_List.card_level_start; } }
		public int MaxLimitLv { get { return m_List.card_level_end; } }

		public int PlayerLvMin { get { return m_List.player_level_start; } }
		public int PlayerLvMax { get { return m_List.player_level_end; } }

		private bool isRareLimit { get { return (RareCapacity == -1) ? false : true; } }
		private bool isEliteLimit { get { return (EliteCapacity == -1) ? false : true; } }
		/// <summary>
		/// Each of the four low bits of the special bit field turns on the elite cap for one case
		/// below; a value of 5 turns on the first and third.
		/// </summary>
		private bool isEliteLimitS0 { get { return ((EliteLimitBit & 1) > 0); } }
		private bool isEliteLimitS1 { get { return ((EliteLimitBit & 2) > 0); } }
		private bool isEliteLimitS2 { get { return ((EliteLimitBit & 4) > 0); } }
		private bool isEliteLimitS3 { get { return ((EliteLimitBit & 8) > 0); } }
		private int EliteLimitBit { get { return m_List.card_bit_special; } }
		public int RareCapacity { get { return m_List.card_count_sur; } }
		public int EliteCapacity { get { return m_List.card_count_special; } }
		
		private bool isFilter { get; set; }
		/// <summary>
		/// A stored 0 means unset, which gives a default range of 1 to 10 cards.
		/// </summary>
		public int CardNumMin { get { return (m_List.card_count_min == 0) ? 1 : m_List.card_count_min; } }
		public int CardNumMax { get { return (m_List.card_count_max == 0) ? 10 : m_List.card_count_max; } }

		// Constructor
		public RuleDetail(Tm_colosseum_league_list list)
		{
			m_List = list;
			// Whether a filter exists is worked out once here, and IsDisable checks this flag
			// before it touches m_Filter.
			isFilter = InitFilter();
		}

		// Get Filter
		private bool InitFilter()
		{
			// The filter counts as absent when there is no row, no filter rows, or only entries
			// with template ID 0.
			if(m_List == null)
			{
				return false;
			}

			m_Filter = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeagueFilter(m_List.colosseum_template_id, LeagueIdx);

			if(m_Filter == null)
			{
				return false;
			}

			foreach (Tm_colosseum_league_filter_list value in m_Filter)
			{
				if (value.card_template_id != 0)
				{
					return true;
				}
			}
			return false;
		}

		// Check IsDisable
		private bool IsDisable( CardInfo card )
		{			
			if(isFilter == false)
			{
				return false;
			}
			foreach (Tm_colosseum_league_filter_list value in m_Filter)
			{
				// A card is banned when its template ID appears in any filter entry.
				if (value.card_template_id == card.BaseCard.TemplateID)
				{
					return true;
				}
			}
			return false;
		}
		
		// IsRare
		private bool IsRareLimitCard(CardInfo card)
		{
			if(isRareLimit == false)
			{
				return false;
			}
			// The rare cap covers every rank from eRank3 upward.
			return (card.BaseCard.Rank >= CardDefine.ERank.eRank3);
		}

		// IsElite
		private bool IsEliteLimitCard(CardInfo card)
		{
			if(isEliteLimit == false)
			{
				return false;
			}
			// The card's special index is matched against these values to choose which bit of the
			// elite field applies; any unmatched value is never capped.
			switch ((ServerDefine)card.BaseCard.SpecialIdx)
			{
				case ServerDefine.PLAYER_INVALID_ID:
					return false;

				case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
					return isEliteLimitS0;

				case ServerDefine.ACCOUNT_STATUS_DENIED:
					return isEliteLimitS1;

				case ServerDefine.ACCOUNT_STATUS_TRANSFER:
					return isEliteLimitS2;

				case ServerDefine.DLG_MAINTENANCE:
					return isEliteLimitS3;

				default:
					return false;
			}
		}
		
		// IsEntry
		public bool IsEntry(CardInfo card, List<CardInfo> list)
		{
			if (IsDisable(card))
			{
				return false;
			}
			if (isLowLimitLv && card.Level < LowLimitLv)
			{
				return false;
			}
			if (isMaxLimitLv && card.Level > MaxLimitLv)
			{
				return false;
			}
			// When duplicates are banned, any chosen card with the same template blocks the
			// candidate.
			if (isSame && list.Find(obj => (obj.BaseCard.TemplateID == card.BaseCard.TemplateID)) != null )
			{
				return false;
			}
			if (isLimitSR && card.BaseCard.Rank == CardDefine.ERank.eRank4)
			{
				List<CardInfo> card_list = list.FindAll(obj => (obj.BaseCard.Rank == CardDefine.ERank.eRank4) );
				if (card_list.Count >= LimitSR)
				{
					return false;
				}
			}
			if (isLimitUR && card.BaseCard.Rank == CardDefine.ERank.eRank5)
			{
				List<CardInfo> card_list = list.FindAll(obj => (obj.BaseCard.Rank == CardDefine.ERank.eRank5) );
				if (card_list.Count >= LimitUR)
				{
					return false;
				}
			}
			// The rare cap counts every chosen card of eRank3 or higher, so it overlaps the
			// separate eRank4 and eRank5 caps, and a card must pass all of them.
			if (IsRareLimitCard(card))
			{
				List<CardInfo> card_list = list.FindAll(obj => (obj.BaseCard.Rank >= CardDefine.ERank.eRank3) );
				if (card_list.Count >= RareCapacity)
				{
					return false;
				}
			}
			if (isLimitS0 && card.BaseCard.Special == CardDefine.ESpecial.eMiddle)
			{
				List<CardInfo> card_list = list.FindAll(obj => (obj.BaseCard.Special == CardDefine.ESpecial.eMiddle) );
				if (card_list.Count >= LimitS0)
				{
					return false;
				}
			}
			if (isLimitS1 && card.BaseCard.Special == CardDefine.ESpecial.eStrong)
			{
				List<CardInfo> card_list = list.FindAll(obj => (obj.BaseCard.Special == CardDefine.ESpecial.eStrong) );
				if (card_list.Count >= LimitS1)
				{
					return false;
				}
			}
			if (isLimitS2 && card.BaseCard.Special == CardDefine.ESpecial.eMightiy)
			{
				List<CardInfo> card_list = list.FindAll(obj => (obj.BaseCard.Special == CardDefine.ESpecial.eMightiy) );
				if (card_list.Count >= LimitS2)
				{
					return false;
				}
			}
			if (IsEliteLimitCard(card))
			{
				// The elite cap counts every chosen card that has any special class, not only
				// cards of the class that triggered the check.
				List<CardInfo> card_list = list.FindAll(obj => (obj.BaseCard.Special != CardDefine.ESpecial.eNone) );
				if (card_list.Count >= EliteCapacity)
				{
					return false;
				}
			}
			return true;
		}
		
		// Deck Num
		public bool CheckDeckCardNum(DeckInfo deck)
		{
			if (deck.DeckNum < CardNumMin)
			{
				return false;
			}
			if (deck.DeckNum > CardNumMax)
			{
				return false;
			}
			if (CardNumMax < CardNumMin)
			{
				return false;
			}
			return true;
		}
	};

	private List<RuleDetail>		m_Rule = new List<RuleDetail>();

	// Constructor
	public ColosseumRuleInfo(RocColosseum roc)
	{
		TemplateId = roc.ColosseumTemplateId;
		m_Rule.Clear();
		// Rules keep the order of the returned rows, and GetRuleAt indexes into that order.
		Tm_colosseum_league_list[] list = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeagueList(TemplateId);
		for (int i = 0; i < list.Length; i++)
		{
			m_Rule.Add(new RuleDetail(list[i]));
		}
	}
	
	public int TemplateId { get; private set; }
	public int LeagueNum{ get { return m_Rule.Count; } }

	/// <summary>
	/// Returns the first rule with that league index, or null when none matches; the display and
	/// name lookups below work the same way.
	/// </summary>
	public RuleDetail GetRule( int leagueIdx )
	{
		RuleDetail rule = null;
		rule = m_Rule.Find( obj => (obj.LeagueIdx == leagueIdx) );

		return rule;
	}
	public RuleDetail GetRuleAt( int arrayIdx)
	{
		// A position outside the list returns null instead of throwing.
		if(arrayIdx < LeagueNum 
		&& arrayIdx >= 0 )
		{
			return m_Rule[arrayIdx];
		}
		return null;
	}

	public RuleDetail GetRuleAtDisplayIdx( int displayIdx )
	{
		RuleDetail rule = null;
		rule = m_Rule.Find( obj => (obj.DisplayIdx == displayIdx) );

		return rule;
	}
	
	public RuleDetail GetRuleAtNameIdx( int nameIdx )
	{
		RuleDetail rule = null;
		rule = m_Rule.Find( obj => (obj.NameIdx == nameIdx) );

		return rule;
	}
}
