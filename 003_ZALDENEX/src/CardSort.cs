/*
 * Builds a filtered and ordered view of the player's cards for list screens. A constructor narrows
 * the cards by attribute, orders them with one of the nested ISort strategies chosen by SetSort,
 * and stores two arrays of equal length: the ordered cards (m_Card) and a parallel array of
 * indices (m_Result). The Ignore and SetTransfer methods walk m_Card in its sorted order, keep the
 * cards that pass their rules, and rebuild both arrays through SetIgnoreResult, so the sort order
 * survives each filter. Consumers read the arrays through Card, Result and ResultNum. The static
 * trade helpers build a default instance, drop deck cards, and then apply their own trade rules.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カードソートクラス.
/// </summary>
public class CardSort
{
	/// <summary>
	/// 属性ソート用のテーブル
	/// </summary>
	static GameDefine.EAttr[] m_SortAttr = new GameDefine.EAttr[]
		{
			GameDefine.EAttr.eMax,
			GameDefine.EAttr.eFire,
			GameDefine.EAttr.eWater,
			GameDefine.EAttr.eSoil,
			GameDefine.EAttr.eThunder,
			GameDefine.EAttr.eWind,
			GameDefine.EAttr.ePoison,
			GameDefine.EAttr.eUndead,
			GameDefine.EAttr.eMachine,
			GameDefine.EAttr.eLight
		};

	/// <summary>
	/// ソート結果
	/// </summary>
	private int[] m_Result;

	/// <summary>
	/// カード情報参照リスト
	/// </summary>
	private CardInfo[] m_Card;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CardSort() : this(ESortOrder.eRare_Hi, ESortAttr.eAll)
	{
	}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name='sortParam'>ソートモード</param>
	/// <param name='sortAttr'>ソートモード(属性)</param>
	public CardSort(ESortOrder sortParam, GameDefine.EAttr sortAttr, CardInfo[] cd)
	{
		// An attribute of EAttr.eMax keeps every card. A null cd gives an empty list, which leaves
		// Result as an empty array rather than null.
		List<CardInfo> temp = this.GrepCardAttr(sortAttr, cd);
		// SetSort may reorder temp in place or return a new list, so only the returned list is
		// used from here on.
		temp = this.SetSort(sortParam, temp);

		m_Card = temp.ToArray();
		
		// m_Result[i] holds where temp[i] sits in the player's full card array, found by unique
		// ID, so a screen can index the master array directly.
		m_Result = new int[temp.Count];
		for( int i = 0; i < temp.Count; i++ )
		{
			m_Result[i] = GameMng.Inst.PlayerInfo.Card.GetCardIdxById( temp[i].UniqueCardID );
		}
	}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name='sortParam'>ソートモード</param>
	/// <param name='sortAttr'>ソートモード(属性)</param>
	public CardSort(ESortOrder sortParam, ESortAttr sortAttr) : this(sortParam, m_SortAttr[(int)sortAttr], GameMng.Inst.PlayerInfo.Card.GetCardAry() )
	{
	}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name='sortParam'>ソートモード</param>
	/// <param name='sortAttr'>ソートモード(属性)</param>
	public CardSort(ESortOrder sortParam, ESortAttr sortAttr, CardInfo[] cd) : this(sortParam, m_SortAttr[(int)sortAttr], cd )
	{
	}

	/// <summary>
	/// ソート結果.
	/// </summary>
	/// <value>The result.</value>
	public int[] Result
	{
		get{ return m_Result; }
	}
	/// <summary>
	/// Results the number.
	/// </summary>
	/// <value>The result number.</value>
	public int ResultNum
	{
		// A null Result counts as zero cards, so loops bounded by ResultNum need no null check.
		get{ return this.Result == null ? 0 : this.Result.Length; }
	}

	/// <summary>
	/// カード情報.
	/// </summary>
	/// <value>The result.</value>
	public CardInfo[] Card
	{
		// Returns the field itself, so callers share this array until a filter method replaces it.
		get{ return m_Card; }
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance is valid.
	/// </summary>
	/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
	public bool isValid
	{
		get{ return !(m_Result == null); }
	}

	/// <summary>
	/// ユニークカードIDから検索.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="uniqueCardId">ユニークカードID.</param>
	public int SeekCard( int uniqueCardId )
	{
		// An empty result or an ID of -1 falls back to position 0, the first card in sorted order.
		if( this.Result == null || this.Result.Length <= 0 || uniqueCardId == -1 )
		{
			return 0;
		}
		
		// SeekUniqueId returns a position within the sorted result, not an index into the master
		// card array.
		int ret = this.SeekUniqueId( uniqueCardId );
		if( ret != -1 )
		{
			return ret;
		}
		
		// An ID that is not in the list falls back to the last position. For example, with 5
		// results an unknown ID returns 4.
		return this.Result.Length - 1;
	}

	/// <summary>
	/// デッキ非搭載カードでリストを作り直す.
	/// </summary>
	public void IgnoreDeckCard(CardInfo[] sourceData)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();

		// Deck membership is tested against the player's current deck through IsFindInDeck.
		PlayerDeckInfo deckList = GameMng.Inst.PlayerInfo.Deck;

		for (int i = 0; i < this.ResultNum; i++)
		{
			CardInfo tempInfo = this.Card[i];
			if (deckList.IsFindInDeck(tempInfo))
			{
				continue;
			}
			list.Add(tempInfo);
		}

		// Indices are recomputed against sourceData, so afterwards Result refers to positions in
		// that array.
		this.SetIgnoreResult(sourceData, list);
	}

	/// <summary>
	/// デッキ搭載カードでリストを作り直す.
	/// </summary>
	public void IgnoreTutorialCard(CardInfo[] sourceData)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();

		PlayerDeckInfo deckList = GameMng.Inst.PlayerInfo.Deck;

		for (int i = 0; i < this.ResultNum; i++)
		{
			CardInfo tempInfo = this.Card[i];
			// The test is inverted here: only cards found in the deck are kept.
			if (!deckList.IsFindInDeck(tempInfo))
			{
				continue;
			}
			list.Add(tempInfo);
		}

		this.SetIgnoreResult(sourceData, list);
	}

	/// <summary>
	/// 売却可能なカードでリストを作り直す.
	/// </summary>
	public void IgnoreSellCard(CardInfo[] sourceData)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();

		PlayerDeckInfo deckList = GameMng.Inst.PlayerInfo.Deck;
		for (int i = 0; i < this.ResultNum; i++)
		{
			CardInfo tempInfo = this.Card[i];
			// Both deck cards and cards whose base data has DisableSell set are excluded.
			if (deckList.IsFindInDeck(tempInfo))
			{
				continue;
			}
			if (tempInfo.BaseCard.DisableSell)
			{
				continue;
			}
			list.Add(tempInfo);
		}

		this.SetIgnoreResult(sourceData, list);
	}

	/// <summary>
	/// カード合成の素材ベースカード
	/// </summary>
	/// <param name="sourceData"></param>
	public void IgnoreCardForMergeBaseCard(CardInfo[] sourceData)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();

		// Deck membership is not checked here. Only the DisableFusionBase flag removes a card.
		for (int i = 0; i < this.ResultNum; i++)
		{
			CardInfo tempInfo = this.Card[i];
			if(tempInfo.BaseCard.DisableFusionBase)
			{
				continue;
			}
			list.Add(tempInfo);
		}
		
		this.SetIgnoreResult(sourceData, list);
	}
	
	/// <summary>
	/// カード合成の　素材生贄. 
	/// </summary>
	/// <param name="baseCard">Base card.</param>
	/// <param name="sourceData">Source data.</param>
	public void IgnoreCardForMultiSacrifice(CardInfo baseCard, CardInfo[] sourceData)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();

		PlayerDeckInfo deckList = GameMng.Inst.PlayerInfo.Deck;

		for (int i = 0; i < this.ResultNum; i++)
		{
			CardInfo tempInfo = this.Card[i];
			// A card passes only if it is not the base card, not in the deck, has no experience,
			// is not rank 5, and allows fusion sacrifice. The first failing check skips it.
			if(baseCard.UniqueCardID == this.Card[i].UniqueCardID)    	{ continue; }
			if(deckList.IsFindInDeck(tempInfo))							{ continue; }
			if(tempInfo.Exp > 0)                          				{ continue; }
			if(tempInfo.BaseCard.Rank == CardDefine.ERank.eRank5)		{ continue; }
			if(tempInfo.BaseCard.DisableFusionSacrifice)				{ continue; }
			
			list.Add(tempInfo);
		}
		
		this.SetIgnoreResult(sourceData, list);
	}


	/// <summary>
	/// カード合成の　単独生贄. 
	/// </summary>
	/// <param name="baseCard">Base card.</param>
	/// <param name="sourceData">Source data.</param>
	public void IgnoreCardForSingleSacrifice(CardInfo baseCard, CardInfo[] sourceData)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		
		PlayerDeckInfo deckList = GameMng.Inst.PlayerInfo.Deck;
		
		for (int i = 0; i < this.ResultNum; i++)
		{
			CardInfo tempInfo = this.Card[i];
			// This is looser than the multi variant: cards with experience and rank 5 cards are
			// allowed. Only the base card itself, deck cards and cards flagged against sacrifice
			// are skipped.
			if(baseCard.UniqueCardID == this.Card[i].UniqueCardID)    	{ continue; }
			if(deckList.IsFindInDeck(tempInfo))							{ continue; }
			if(tempInfo.BaseCard.DisableFusionSacrifice)				{ continue; }
			
			list.Add(tempInfo);
		}
		
		this.SetIgnoreResult(sourceData, list);
	}


	/// <summary>
	/// Filters candidates for a transfer onto baseCard, then rebuilds both arrays against
	/// sourceData.
	/// </summary>
	public void SetTransferSingleCard(CardInfo baseCard, CardInfo[] sourceData)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		
		PlayerDeckInfo deckList = GameMng.Inst.PlayerInfo.Deck;
		
		for (int i = 0; i < this.ResultNum; i++)
		{
			CardInfo tempInfo = this.Card[i];
			if(baseCard.UniqueCardID == tempInfo.UniqueCardID)    		{ continue; }
			if(deckList.IsFindInDeck(tempInfo))							{ continue; }
			// A candidate with a positive SpecialIdx is allowed only when baseCard also has a
			// positive SpecialIdx. For example, base 0 with candidate 3 is skipped, while base 2
			// with candidate 3 passes.
			if(baseCard.BaseCard.SpecialIdx <= 0 &&
			   tempInfo.BaseCard.SpecialIdx > 0)						{ continue; }
			if(tempInfo.BaseCard.DisableReincarnateSacrifice)			{ continue; }
			
			list.Add(tempInfo);
		}
		
		this.SetIgnoreResult(sourceData, list);
	}
	
	public void SetTransferMultiCard(CardInfo baseCard, CardInfo[] sourceData)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		
		PlayerDeckInfo deckList = GameMng.Inst.PlayerInfo.Deck;
		
		for (int i = 0; i < this.ResultNum; i++)
		{
			CardInfo tempInfo = this.Card[i];
			if(baseCard.UniqueCardID == tempInfo.UniqueCardID)    		{ continue; }
			if(deckList.IsFindInDeck(tempInfo))							{ continue; }
			// On top of the single-card rules, this rejects any card with experience, a
			// reincarnation count or reincarnation points, or rank 5.
			if(tempInfo.Exp > 0)                          				{ continue; }
			if(tempInfo.ReincarnateCount > 0)							{ continue; }
			if(tempInfo.ReincarnatePoint > 0)							{ continue; }
			if(tempInfo.BaseCard.Rank == CardDefine.ERank.eRank5)		{ continue; }
			if(baseCard.BaseCard.SpecialIdx <= 0 &&
			   tempInfo.BaseCard.SpecialIdx > 0)						{ continue; }
			if(tempInfo.BaseCard.DisableReincarnateSacrifice)			{ continue; }
			
			list.Add(tempInfo);
		}
		
		this.SetIgnoreResult(sourceData, list);
	}

	/// <summary>
	/// ArrayListを元にデータを作り直す.
	/// </summary>
	/// <param name="list">List.</param>
	private void SetIgnoreResult(CardInfo[] sourceData, System.Collections.ArrayList list)
	{
		// m_Card is replaced by the kept cards, in list order.
		this.m_Card = new CardInfo[list.Count];
		for( int i = 0; i < list.Count; i++ )
		{
			this.m_Card[i] = (CardInfo)list[i];
		}
		
		this.m_Result = new int[list.Count];
		for( int i = 0; i < list.Count; i++ )
		{
			CardInfo tempInfo = (CardInfo)list[i];
			// This is a linear search for each kept card, so the cost is the kept count times the
			// sourceData length. If a unique ID occurs twice, the last index wins. With no match,
			// the slot keeps the default 0.
			for( int j = 0; j < sourceData.Length; j++ )
			{
				if( tempInfo.UniqueCardID == sourceData[j].UniqueCardID )
				{
					this.m_Result[i] = j;
				}
			}
		}
	}

	/// <summary>
	/// カード配列の中から指定されたカードを削除.
	/// </summary>
	/// <param name="sourceData">Source data.</param>
	public void IgnoreCard(CardInfo[] sourceData)
	{
		// sourceList collects positions in the current arrays rather than card objects, so the
		// matching Result and Card entries can be copied together.
		System.Collections.ArrayList sourceList = new System.Collections.ArrayList();

		CardInfo tempCard = null;

		for (int i = 0; i < this.Card.Length; i++)
		{
			bool isEqual = false;
			// The inner scan stops at the first card in sourceData with the same unique ID, and
			// that card is then dropped.
			for (int j = 0; j < sourceData.Length; j++)
			{
				tempCard = sourceData[j];
				if (tempCard.UniqueCardID == this.Card[i].UniqueCardID)
				{
					isEqual = true;
					break;
				}
			}
			if (!isEqual)
			{
				sourceList.Add(i);
			}
		}
		
		// Nothing matched, so the existing arrays are left as they are.
		if (sourceList.Count == this.Result.Length)
		{
			return;
		}

		int[] newRt = new int[sourceList.Count];
		CardInfo[] newCd = new CardInfo[sourceList.Count];

		for (int i = 0; i < sourceList.Count; i++)
		{
			int tempIndex = (int)sourceList[i];
			// Kept entries reuse their existing Result indices, unlike SetIgnoreResult, which
			// recomputes them.
			newRt[i] = this.Result[tempIndex];
			newCd[i] = this.Card[tempIndex];
		}

		m_Result = newRt;
		m_Card = newCd;
	}

	/// <summary>
	/// 配列から対象が存在するか.
	/// </summary>
	/// <returns><c>true</c>, if find was ised, <c>false</c> otherwise.</returns>
	/// <param name="sorce">Sorce.</param>
	/// <param name="target">Target.</param>
	private bool isFind(ref int[] sorce, int target)
	{
		// Plain linear search that returns at the first equal value. An empty array gives false.
		for (int i = 0; i < sorce.Length; i++)
		{
			if( sorce[i] == target )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// ユニークIDから元インデックスを取得する
	/// </summary>
	/// <returns>対象のインデックス</returns>
	/// <param name="uniqueId">対象のユニークID</param>
	private int SeekUniqueId( int uniqueId )
	{
		// 他のカードソートでシーク出来るように
		// 元配列情報を取得し直す
		CardInfo[] tempCard = GameMng.Inst.PlayerInfo.Card.GetCardAry();		
		// Each m_Result entry is read as an index into the player's master card array. The return
		// value is the position within the sorted result, or -1 if the ID is absent.
		for( int i = 0; i < this.Result.Length; i++ )
		{
			if( tempCard[m_Result[i]].UniqueCardID == uniqueId )
			{
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// 属性で絞り込む.
	/// </summary>
	/// <returns>The sort.</returns>
	/// <param name='countAttr'>属性</param>
	/// <param name='cd'>Card info.</param>
	private List<CardInfo> GrepCardAttr( GameDefine.EAttr countAttr, CardInfo[] cd  )
	{
		List<CardInfo> ret = new List<CardInfo>();
		
		// A null source gives an empty list instead of throwing.
		if( cd == null ) { return ret; }

		// eMax is the table entry for ESortAttr.eAll and means no attribute filter.
		if (countAttr == GameDefine.EAttr.eMax)
		{
			foreach( var temp in cd )
			{
				ret.Add( temp );
			}
			return ret;
		}

		foreach( var temp in cd )
		{
			// Filters on the template's attribute. For example, ESortAttr.eFire maps to
			// EAttr.eFire and keeps only cards whose BaseCard.Attr equals it.
			if( temp.BaseCard.Attr == countAttr )
			{
				ret.Add( temp );
			}
		}
		return ret;
	}
	
	/// <summary>
	/// ソートモード.
	/// </summary>
	/// <param name="order">Order.</param>
	/// <param name="source">Source.</param>
	private List<CardInfo> SetSort( ESortOrder order, List<CardInfo> source )
	{
		ISort sort = null;
		// eMax is not a real order, so it falls back to the default high-rarity sort.
		if (order == ESortOrder.eMax)
		{
			order = ESortOrder.eRare_Hi;
		}
		switch (order)
		{
		// レアリティ：　HIGH
		case ESortOrder.eRare_Hi:   sort = new SortRareHi();   break;
		
		// レアリティ：　LOW
		case ESortOrder.eRare_Low:  sort = new SortRareLow();  break;

		// SortGetNew(true) puts later RegisterDate values first, and false reverses that.
		case ESortOrder.eGet_New:	sort = new SortGetNew(true);  break;

		case ESortOrder.eGet_Old:	sort = new SortGetNew(false); break;

		// レベル：　HIGH
		case ESortOrder.eLevel_Hi:  sort = new SortLv(true);   break;
		
		// レベル：　LOW
		case ESortOrder.eLevel_Low: sort = new SortLv(false);  break;
		
		// HP：　HIGH
		case ESortOrder.eHp_Hi:     sort = new SortHP(true);   break;
		
		// HP：　LOW
		case ESortOrder.eHp_Low:    sort = new SortHP(false);  break;
		
		// ATK：　HIGH
		case ESortOrder.eAtk_Hi:    sort = new SortATK(true);  break;
		
		// ATK：　LOW
		case ESortOrder.eAtk_Low:   sort = new SortATK(false); break;
		
		// DEF：　HIGH
		case ESortOrder.eDef_Hi:    sort = new SortDEF(true);  break;
		
		// DEF：　LOW
		case ESortOrder.eDef_Low:   sort = new SortDEF(false); break;

		// Any other value leaves the list in its filtered order.
		default: return source;
		}
		if (sort == null)
		{
			return source;
		}
		return sort.Sort( source );
	}
	
	/// <summary>
	/// ソート結果の表示.
	/// </summary>
	private void Dump()
	{
		// Builds two comma-separated strings in sorted order, one of Result indices and one of
		// unique card IDs. Both stay local to this method.
		string str = "sort result\n";
		string str2 = "sort cardId\n";
		
		if( m_Result == null )
		{
			str += "no card";
		}
		else
		{
			for( int i = 0; i < m_Result.Length; ++i )
			{
				str += m_Result[i].ToString() + ", ";
				
				str2 += m_Card[i].UniqueCardID.ToString() + ", ";
			}
		}
	}

	/// <summary>
	/// 取引用カードリストを取得する
	/// </summary>
	/// <returns>取引リストカード</returns>
	public static List<CardInfo> GetTradeCardList(AttachmentInfo[] info = null )
	{
		List<CardInfo> list = new List<CardInfo>();
		List<CardInfo> ret = new List<CardInfo>();


		// The default instance covers all attributes, highest rarity first, over the player's
		// master card array.
		CardSort cs = new CardSort();
		{
			cs.IgnoreDeckCard(GameMng.Inst.PlayerInfo.Card.GetCardAry());

			for (int i = 0; i < cs.ResultNum; i++)
			{
				list.Add(cs.Card[i]);
			}

			if (info != null)
			{
				for (int i = 0; i < info.Length; i++)
				{
					if (!info[i].isCard)
					{
						continue;
					}
					// Cards already attached to the trade are taken out. List.Remove removes the
					// first element equal to the given card and does nothing if none matches.
					list.Remove(info[i].Card);
				}
			}
		}

		for (int i = 0; i < list.Count; i++)
		{
			CardInfo tempInfo = list[i];
			if (tempInfo.IsEquipped)
			{
				// Decrementing i after RemoveAt keeps the loop from skipping the element that
				// shifted into slot i. Equipped cards never reach ret.
				list.RemoveAt(i--);
				continue;
			}
			ret.Add(tempInfo);
		}

		return ret;
	}

	/// <summary>
	/// 取引用カードリストを取得する
	/// </summary>
	/// <returns>取引リストカード</returns>
	public static List<CardInfo> GetTradeOtherRequestList(AttachmentInfo otherRequest, CardInfo[] selectedList)
	{
		List<CardInfo> list = new List<CardInfo>();
		List<CardInfo> ret = new List<CardInfo>();
		
		CardSort cs = new CardSort();
		{
			cs.IgnoreDeckCard(GameMng.Inst.PlayerInfo.Card.GetCardAry());
			
			for (int i = 0; i < cs.ResultNum; i++)
			{
				list.Add(cs.Card[i]);
			}

		}

		bool isCheck = false;
		for (int i = 0; i < list.Count; i++)
		{
			CardInfo tempInfo = list[i];

			// Reset for each card; it marks cards already present in selectedList.
			isCheck = false;

			//ここは先にチェックをして・・・
			if (tempInfo.BaseCard.TemplateID != otherRequest.TemplateId)
			{
				// A candidate must match the requested template. Level and personality only count
				// when the request's isLevel or isPersonal flag is set, and equipped cards are
				// excluded.
				list.RemoveAt(i--);
				continue;
			}
			if (otherRequest.isLevel && otherRequest.Level != tempInfo.Level)
			{
				list.RemoveAt(i--);
				continue;
			}
			if (otherRequest.isPersonal && otherRequest.Personal != (int)tempInfo.Personality)
			{
				list.RemoveAt(i--);
				continue;
			}
			if (tempInfo.IsEquipped)
			{
				list.RemoveAt(i--);
				continue;
			}


			//バツカードのチェック
			for (int j = 0; j < selectedList.Length; j++)
			{
				// A unique-ID match against selectedList skips the card. An ID of -1 never counts
				// as selected.
				if (selectedList[j].UniqueCardID == tempInfo.UniqueCardID && tempInfo.UniqueCardID != -1)
				{
					isCheck = true;
					break;
				}
			}

			if (isCheck)
			{
				continue;
			}

			ret.Add(tempInfo);
		}
		
		return ret;
	}

	#region 
	/// <summary>
	/// ソートモード.
	/// </summary>
	public enum ESortOrder
	{
		eRare_Hi,
		eRare_Low,
		eGet_New,
		eGet_Old,
		eLevel_Hi,
		eLevel_Low,
		eHp_Hi,
		eHp_Low,
		eAtk_Hi,
		eAtk_Low,
		eDef_Hi,
		eDef_Low,
		/// <summary>
		/// SetSort treats this value as eRare_Hi.
		/// </summary>
		eMax
	}
	
	/// <summary>
	/// ソートモード(属性)
	/// </summary>
	public enum ESortAttr
	{
		/// <summary>
		/// Maps to EAttr.eMax in m_SortAttr, which GrepCardAttr treats as no filter.
		/// </summary>
		eAll,
		eFire,
		eWater,
		eSoil,
		eThunder,
		eWind,
		ePoison,
		eUndead,
		eMachine,
		/// <summary>
		/// This is index 9 in m_SortAttr, so choosing eNaught keeps cards whose attribute is
		/// EAttr.eLight.
		/// </summary>
		eNaught,
		eMax
	}
	#endregion
	#region ISort class
	/// <summary>
	/// ソート処理インターフェースクラス
	/// </summary>
	private abstract class ISort
	{
		/// <summary>
		/// 右を選ぶ
		/// </summary>
		protected const int VAL_RIGHT = 1;

		/// <summary>
		/// 左を選ぶ
		/// </summary>
		protected const int VAL_LEFT = -1;

		/// <summary>
		/// ソートアイテムの等価値
		/// </summary>
		protected const int VAL_EQUE = 0;

		/// <summary>
		/// ソートプライオリティ
		/// </summary>
		protected bool isPrioHi { get; set; }

		/// <summary>
		/// ソートアイテムの等価値(int)を扱いやすく
		/// </summary>
		protected int ITEM_EQUE { get { return VAL_EQUE; } }

		/// <summary>
		/// ソートアイテムの左値(int)を扱いやすく
		/// </summary>
		protected int ITEM_LEFT { get { return (isPrioHi) ? VAL_LEFT : VAL_RIGHT; } }

		/// <summary>
		/// ソートアイテムの右値(int)を扱いやすく
		/// </summary>
		protected int ITEM_RIGHT { get { return (isPrioHi) ? VAL_RIGHT : VAL_LEFT; } }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="isHi"></param>
		public ISort(bool isHi)
		{
			// When isPrioHi is true, ITEM_LEFT is -1, so comparers of the form (x > y) ? ITEM_LEFT
			// : ITEM_RIGHT put larger values first. When false, both signs flip and the order
			// becomes ascending.
			isPrioHi = isHi;
		}

		/// <summary>
		/// ソート
		/// </summary>
		/// <param name="source">ソート対象のリスト</param>
		/// <returns>ソート済みの結果リスト</returns>
		abstract public List<CardInfo> Sort(List<CardInfo> source);

		/// <summary>
		/// リストの削除を行う(ソートループで使用)
		/// </summary>
		/// <param name="sources">削除元のリスト</param>
		/// <param name="targets">削除対象のリスト</param>
		protected void Remove(ref List<CardInfo> sources, ref List<CardInfo> targets)
		{
			// Removal is by unique ID rather than by reference, so every entry sharing an ID with
			// a target goes. For example, removing a bucket of 3 cards from 10 leaves 7.
			foreach (CardInfo delItem in targets)
			{
				CardInfo card = delItem;
				sources.RemoveAll(obj => obj.UniqueCardID == card.UniqueCardID);
			}
		}
	}
	#endregion
	#region sub sort class
	/// <summary>
	/// レアリティによるソートの継承クラス
	/// </summary>
	private class ISortRare : ISort
	{
		public ISortRare(bool isHi) : base(isHi) { }

		/// <summary>
		/// こいつなんで継承してるんだろ・・・
		/// </summary>
		public override List<CardInfo> Sort(List<CardInfo> source)
		{
			// Returns the list untouched. Only SortRareHi and SortRareLow order cards, and they do
			// so through PowerSort.
			return source;
		}

		/// <summary>
		/// 総合レアリティソート
		/// </summary>
		/// <param name="source">ソース</param>
		/// <param name="output">結果</param>
		/// <param name="idSort">IDでソート済みのリスト</param>
		protected void PowerSort(ref List<CardInfo> source, ref List<CardInfo> output, ref List<CardInfo> idSort)
		{
			//テンプレートID優先で降順でソート
			idSort.Sort((CardInfo x, CardInfo y) =>
			{
				// Identical unique IDs compare equal, so a comparer called with the same element
				// twice returns 0.
				if (x.UniqueCardID == y.UniqueCardID)
				{
					return ITEM_EQUE;
				}
				if (x.BaseCard.TemplateID == y.BaseCard.TemplateID)
				{
					return ITEM_EQUE;
				}
				// Template order is always descending through VAL_LEFT and VAL_RIGHT, whatever
				// isPrioHi says. Only the power order inside a template follows the direction.
				return (x.BaseCard.TemplateID > y.BaseCard.TemplateID) ? VAL_LEFT : VAL_RIGHT;
			});

			//同一のテンプレートがリストに登録されている数分まわす
			List<int> tempIdList = new List<int>();
			// Distinct template IDs are collected in their sorted order, and that order decides
			// the order in which groups are appended.
			foreach (CardInfo temp in idSort)
			{
				if (!tempIdList.Contains(temp.BaseCard.TemplateID))
				{
					tempIdList.Add(temp.BaseCard.TemplateID);
				}
			}

			//リストからテンプレートIDをピックアップ
			//テンプレートIDが同一のカードを総合値で比較し、新規で作成したリストに登録していく
			List<CardInfo> powerSort = new List<CardInfo>();
			// For example, with templates 5, 3, 5, powers 10, 7, 20 and isPrioHi true, tempIdList
			// is [5,3]. Group 5 becomes 20, 10 and group 3 adds 7, so output gains 20, 10, 7.
			while (tempIdList.Count > 0)
			{
				//テンプレートIDが同一のリストアップ
				powerSort = idSort.FindAll(obj => obj.BaseCard.TemplateID == tempIdList[0]);

				//総合値でソート
				powerSort.Sort((CardInfo x, CardInfo y) =>
				{
					if (x.UniqueCardID == y.UniqueCardID)
					{
						return ITEM_EQUE;
					}
					if (x.TotalPower == y.TotalPower)
					{
						return ITEM_EQUE;
					}
					// Within a template, the TotalPower direction follows isPrioHi. Cards with
					// equal power keep whatever order List.Sort leaves them in, since that sort is
					// not stable.
					return (x.TotalPower > y.TotalPower) ? ITEM_LEFT : ITEM_RIGHT;
				});

				//テンプレートIDが同一のリストを登録
				foreach (CardInfo temp in powerSort)
				{
					output.Add(temp);
				}

				powerSort.Clear();
				// Removing the head ID moves on to the next template group until none remain.
				tempIdList.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// レアリティソート(高いレアリティから)
	/// </summary>
	private class SortRareHi : ISortRare
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SortRareHi() : base(true) { }

		/// <summary>
		/// レアリティソート(高いレアリティから)
		/// </summary>
		/// <param name="source">対象リスト</param>
		/// <returns>結果のリスト</returns>
		public override List<CardInfo> Sort(List<CardInfo> source)
		{
			List<CardInfo> output = new List<CardInfo>();
			List<CardInfo> idSort = null;
			
			// Buckets are taken in strict priority: specials from eMightiy down to eOther, then
			// rank 5, then rank 4 with RankPlus 1, then ranks 4 down to 1.
			idSort = source.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eMightiy);
			PowerSort(ref source, ref output, ref idSort);
			// Each bucket is removed from source before the next FindAll, so a card lands only in
			// the first bucket it fits. A card that fits none of them does not appear in the
			// output.
			Remove(ref source, ref idSort);
			
			idSort = source.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eStrong);
			PowerSort(ref source, ref output, ref idSort);
			Remove(ref source, ref idSort);
			
			idSort = source.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eMiddle);
			PowerSort(ref source, ref output, ref idSort);
			Remove(ref source, ref idSort);
			
			idSort = source.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eOther);
			PowerSort(ref source, ref output, ref idSort);
			Remove(ref source, ref idSort);
			
			idSort = source.FindAll(obj => obj.BaseCard.Rank == CardDefine.ERank.eRank5);
			PowerSort(ref source, ref output, ref idSort);
			Remove(ref source, ref idSort);
			
			idSort = source.FindAll(obj => obj.BaseCard.Rank == CardDefine.ERank.eRank4 && obj.BaseCard.RankPlus == 1);
			PowerSort(ref source, ref output, ref idSort);
			Remove(ref source, ref idSort);
			
			// Steps through each enum value from eRank4 down to eRank1. FindAll runs at once, so
			// each pass uses the current rank. Rank 4 cards with RankPlus 1 were already taken
			// above.
			for (CardDefine.ERank rank = CardDefine.ERank.eRank4; rank >= CardDefine.ERank.eRank1; rank--)
			{
				idSort = source.FindAll(obj => obj.BaseCard.Rank == rank);
				PowerSort(ref source, ref output, ref idSort);
				Remove(ref source, ref idSort);
			}
			
			return output;
		}
	}
	
	/// <summary>
	/// レアリティソート(低いレアリティから)
	/// こっちはスペシャルを先に参照して逆順でやらないと期待した値が取れない
	/// </summary>
	private class SortRareLow : ISortRare
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SortRareLow() : base(false) { }

		/// <summary>
		/// レアリティソート(低いレアリティから)
		/// </summary>
		/// <param name="source">対象リスト</param>
		/// <returns>結果リスト</returns>
		public override List<CardInfo> Sort(List<CardInfo> source)
		{
			List<CardInfo> output = new List<CardInfo>();
			List<CardInfo> idSort = null;
			
			// All special cards are set aside first, so the rank buckets below see only
			// non-special cards. They are appended last, in reverse special order.
			idSort = source.FindAll(obj => obj.BaseCard.Special != CardDefine.ESpecial.eNone);
			PowerSort(ref source, ref output, ref idSort);
			Remove(ref source, ref idSort);
			
			// PowerSort appends into output, so its result is moved to specialCard and output is
			// cleared before the rank buckets start.
			List<CardInfo> specialCard = new List<CardInfo>();
			specialCard.AddRange(output);
			output.Clear();
			
			for (CardDefine.ERank rank = CardDefine.ERank.eRank1; rank <= CardDefine.ERank.eRank3; rank++)
			{
				idSort = source.FindAll(obj => obj.BaseCard.Rank == rank);
				PowerSort(ref source, ref output, ref idSort);
				Remove(ref source, ref idSort);
			}
			
			// Rank 4 cards with RankPlus 0 come before the remaining rank 4 cards, the reverse of
			// SortRareHi, which takes RankPlus 1 early.
			idSort = source.FindAll(obj => obj.BaseCard.Rank == CardDefine.ERank.eRank4 && obj.BaseCard.RankPlus == 0);
			PowerSort(ref source, ref output, ref idSort);
			Remove(ref source, ref idSort);

			// Visits eRank4 and then eRank5. After the previous step, the rank 4 bucket holds only
			// cards whose RankPlus is not 0.
			for (CardDefine.ERank rank = CardDefine.ERank.eRank4; rank <= CardDefine.ERank.eRank5; rank++)
			{
				idSort = source.FindAll(obj => obj.BaseCard.Rank == rank);
				PowerSort(ref source, ref output, ref idSort);
				Remove(ref source, ref idSort);
			}
			
			//スペシャル側で順序の反転を行うためリストが破壊される
			//ここで明示的にクリアをかます
			idSort.Clear();
			
			// Special groups are appended from eOther up to eMightiy, the reverse of SortRareHi.
			// specialCard is not trimmed because each FindAll picks a separate group.
			idSort = specialCard.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eOther);
			PowerSort(ref specialCard, ref output, ref idSort);
			
			idSort = specialCard.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eMiddle);
			PowerSort(ref specialCard, ref output, ref idSort);
			
			idSort = specialCard.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eStrong);
			PowerSort(ref specialCard, ref output, ref idSort);
			
			idSort = specialCard.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eMightiy);
			PowerSort(ref specialCard, ref output, ref idSort);

			//リストが破壊されているのでクリアをかけておく
			specialCard.Clear();
			
			return output;
		}
	}
	
	/// <summary>
	/// 入手したタイミングによるソート
	/// </summary>
	private class SortGetNew : ISort
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SortGetNew(bool isNew) : base(isNew) { }

		/// <summary>
		/// (获得日降序, Unique降序)
		/// </summary>
		public override List<CardInfo> Sort(List<CardInfo> source)
		{
			// The first Sort reorders source itself; output is then rebuilt from it group by
			// group.
			List<CardInfo> output = new List<CardInfo>();
			
			//入手日優先でソート
			source.Sort((CardInfo x, CardInfo y) =>
			{
				if (x.UniqueCardID == y.UniqueCardID)
				{
					return ITEM_EQUE;
				}
				if (x.RegisterDate == y.RegisterDate)
				{
					return ITEM_EQUE;
				}
				// With isNew true, later RegisterDate values sort first.
				return (x.RegisterDate > y.RegisterDate) ? ITEM_LEFT : ITEM_RIGHT;
			});
			
			//登録されている入手日の数分まわす
			List<ulong> timeList = new List<ulong>();
			// Distinct dates, taken in sorted order, fix the order of the groups.
			foreach (CardInfo temp in source)
			{
				if (!timeList.Contains(temp.RegisterDate))
				{
					timeList.Add(temp.RegisterDate);
				}
			}
			
			//リストから入手日をピックアップ
			//同一の入手日のカードをユニークカードIDで比較し、新規で作成したリストに登録していく
			List<CardInfo> idSort = new List<CardInfo>();
			// For example, with isNew true and cards (date 200, id 4), (100, 9), (200, 7), the
			// dates become [200,100]. The 200 group sorts to ids 7, 4, giving 7, 4, 9.
			while (timeList.Count > 0)
			{
				//入手日が同一のリストアップ
				idSort = source.FindAll(obj => obj.RegisterDate == timeList[0]);
				
				//UniqueIDでソート
				idSort.Sort((CardInfo x, CardInfo y) =>
				{
					if (x.UniqueCardID == y.UniqueCardID)
					{
						return ITEM_EQUE;
					}
					// When isPrioHi is true, smaller IDs go after larger ones, so newer-first also
					// means higher ID first within a date. False gives ascending IDs.
					return (x.UniqueCardID < y.UniqueCardID) ? ITEM_RIGHT : ITEM_LEFT;
				});
				
				//入手日が同一のリストを登録
				foreach (CardInfo temp in idSort)
				{
					output.Add(temp);
				}
				
				idSort.Clear();
				timeList.RemoveAt(0);
			}
			
			return output;
		}
	}

	/// <summary>
	/// レベルソート
	/// </summary>
	private class SortLv : ISort
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SortLv(bool isHi) : base(isHi) { }

		/// <summary>
		/// 降順ソート
		/// </summary>
		/// <param name="source">ソース</param>
		/// <returns>結果</returns>
		public override List<CardInfo> Sort(List<CardInfo> source)
		{
			//レベル優先で降順でソート
			source.Sort((CardInfo x, CardInfo y) =>
			{
				if (x.UniqueCardID == y.UniqueCardID)
				{
					return ITEM_EQUE;
				}
				if (x.Level == y.Level)
				{
					return ITEM_EQUE;
				}
				// The level direction follows isPrioHi.
				return (x.Level > y.Level) ? ITEM_LEFT : ITEM_RIGHT;
			});
			
			//同一のレベルが登録されているレベル数分まわす
			List<int> lvList = new List<int>();
			foreach (CardInfo temp in source)
			{
				if (!lvList.Contains(temp.Level))
				{
					lvList.Add(temp.Level);
				}
			}
			
			//リストからレベルをピックアップ
			//レベルが同一の場合、総合値が高い順にデータを詰めなおしたリストが出来る
			List<CardInfo> output = new List<CardInfo>();
			List<CardInfo> powerSort = null;
			// Each level group is sorted by TotalPower and handed to SortRare, which appends it to
			// output. The final order is therefore level, then TotalPower, then rarity.
			while (lvList.Count > 0)
			{
				//レベルが同一のリストアップ
				powerSort = source.FindAll(obj => obj.Level == lvList[0]);
				
				//総合値でソート
				powerSort.Sort((CardInfo x, CardInfo y) =>
				{
					if (x.UniqueCardID == y.UniqueCardID)
					{
						return ITEM_EQUE;
					}
					if (x.TotalPower == y.TotalPower)
					{
						return ITEM_EQUE;
					}
					return (x.TotalPower > y.TotalPower) ? ITEM_LEFT : ITEM_RIGHT;
				});

				//ソートされたリストを総合レアリティでさらにソート
				SortRare(ref output, powerSort);
				
				lvList.RemoveAt(0);
			}
			// powerSort holds the last group, which SortRare has already emptied. Clearing it
			// again leaves output untouched.
			if (powerSort != null)
			{
				powerSort.Clear();
			}

			return output;			
		}

		/// <summary>
		/// レアリティ値をベースにした降順ソート
		/// </summary>
		/// <param name="output">結果リスト</param>
		/// <param name="powerSort">リストソート済みのソース</param>
		private void SortRare(ref List<CardInfo> output, List<CardInfo> powerSort)
		{
			//まずは総合レアリティ値を探査
			List<int> powerList = new List<int>();
			// Distinct TotalPower values, in the group's sorted order, decide the order of the
			// sub-groups.
			foreach (CardInfo temp in powerSort)
			{
				if (!powerList.Contains(temp.TotalPower))
				{
					powerList.Add(temp.TotalPower);
				}
			}

			//総合レアリティソートのオブジェクトを決定
			ISort sort = null;
			// The rarity direction matches the level direction: SortRareHi for high-first,
			// SortRareLow otherwise.
			if (isPrioHi)
			{
				sort = new SortRareHi();
			}
			else
			{
				sort = new SortRareLow();
			}

			//総合レアリティが同一のリストが存在していたらレアリティソート
			List<CardInfo> rareSort = null;
			// Each sub-group shares one TotalPower, so only the rarity sort orders its cards. As
			// in SortRareHi, a card that fits no rarity bucket is not appended.
			while (powerList.Count > 0)
			{
				//総合レアリティが同一のリストアップ
				rareSort = powerSort.FindAll(obj => obj.TotalPower == powerList[0]);
				
				//総合レアリティでソート
				rareSort = sort.Sort(rareSort);
				
				//ソートされたリストを登録
				foreach (CardInfo temp in rareSort)
				{
					output.Add(temp);
				}
				
				rareSort.Clear();
				powerList.RemoveAt(0);
			}
			// Empties the caller's list. output holds its own references, so only powerSort loses
			// its entries.
			powerSort.Clear();
		}
	}

	/// <summary>
	/// HPソート
	/// </summary>
	private class SortHP : ISort
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SortHP(bool isHi) : base(isHi) { }

		/// <summary>
		/// HPで降順
		/// </summary>
		/// <param name="source">参照リスト</param>
		/// <returns>結果リスト</returns>
		public override List<CardInfo> Sort(List<CardInfo> source)
		{
			// Sorts source in place and returns the same list. Cards with equal HP have no defined
			// order among themselves, because List.Sort is unstable.
			source.Sort((CardInfo x, CardInfo y) =>
			{
				if (x.UniqueCardID == y.UniqueCardID)
				{
					return ITEM_EQUE;
				}
				if (x.HP == y.HP)
				{
					return ITEM_EQUE;
				}
				return (x.HP > y.HP) ? ITEM_LEFT : ITEM_RIGHT;
			});
			
			return source;
		}
	}

	/// <summary>
	/// 攻撃力ソート
	/// </summary>
	private class SortATK : ISort
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SortATK(bool isHi) : base(isHi) { }

		/// <summary>
		/// 攻撃力で降順
		/// </summary>
		/// <param name="source">参照リスト</param>
		/// <returns>結果リスト</returns>
		public override List<CardInfo> Sort(List<CardInfo> source)
		{
			// Uses the same scheme as SortHP, but on Atk. With isPrioHi false, the lowest Atk
			// comes first.
			source.Sort((CardInfo x, CardInfo y) =>
			{
				if (x.UniqueCardID == y.UniqueCardID)
				{
					return ITEM_EQUE;
				}
				if (x.Atk == y.Atk)
				{
					return ITEM_EQUE;
				}
				return (x.Atk > y.Atk) ? ITEM_LEFT : ITEM_RIGHT;
			});
			
			return source;
		}
	}

	/// <summary>
	/// 防御力ソート
	/// </summary>
	private class SortDEF : ISort
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SortDEF(bool isHi) : base(isHi) { }

		/// <summary>
		/// 防御力で降順
		/// </summary>
		/// <param name="source">対象リスト</param>
		/// <returns>結果リスト</returns>
		public override List<CardInfo> Sort(List<CardInfo> source)
		{
			// For example, Def values 30, 50, 40 come out as 50, 40, 30 when isPrioHi is true and
			// 30, 40, 50 when it is false.
			source.Sort((CardInfo x, CardInfo y) =>
			{
				if (x.UniqueCardID == y.UniqueCardID)
				{
					return ITEM_EQUE;
				}
				if (x.Def == y.Def)
				{
					return ITEM_EQUE;
				}
				return (x.Def > y.Def) ? ITEM_LEFT : ITEM_RIGHT;
			});
			
			return source;
		}
	}
	#endregion
}
