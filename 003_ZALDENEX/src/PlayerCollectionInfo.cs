using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The player's card collection book. The cards got come from the server (RocCollectionCardlist);
/// the pages are laid out from the card master data (collection page and index of each card).
/// Pages are grouped PAGES_PER_INDEX at a time into the book's index tabs.
/// </summary>
public class PlayerCollectionInfo
{
	/// <summary>
	/// Pages under one index tab of the book.
	/// </summary>
	public const int PAGES_PER_INDEX = 10;

	readonly Dictionary<int, RocCollectionCard> m_Collected = new Dictionary<int, RocCollectionCard>();
	PlayerCollectionPageInfo[] m_Pages = null;

	/// <summary>
	/// Number of different cards the player has got.
	/// </summary>
	public int CollectionNum { get { return m_Collected.Count; } }

	/// <summary>
	/// The page number as shown in the book, from 1.
	/// </summary>
	public static string GetCollectionNumber(int page)
	{
		return (page + 1).ToString("000");
	}

	public void Init()
	{
		m_Collected.Clear();
		m_Pages = null;
	}

	public void Dispose()
	{
		m_Collected.Clear();
		m_Pages = null;
	}

	public void UpdateFrom(RocCollectionCardlist o)
	{
		if (o == null || o.CardList == null) return;
		m_Collected.Clear();
		foreach (RocCollectionCard card in o.CardList)
		{
			m_Collected[card.CardTemplateId] = card;
		}
		m_Pages = null;
	}

	public int GetPageNum()
	{
		return GetPages().Length;
	}

	public PlayerCollectionPageInfo GetPage(int page)
	{
		PlayerCollectionPageInfo[] pages = GetPages();
		if (page < 0 || page >= pages.Length) return null;
		return pages[page];
	}

	/// <summary>
	/// Pages on which every card is got.
	/// </summary>
	public int[] GetCompletePage()
	{
		List<int> list = new List<int>();
		foreach (PlayerCollectionPageInfo page in GetPages())
		{
			if (page.IsComplete) list.Add(page.Page);
		}
		return list.ToArray();
	}

	public int GetIndexNum()
	{
		return (GetPageNum() + PAGES_PER_INDEX - 1) / PAGES_PER_INDEX;
	}

	public int GetIndexStartPage(int index)
	{
		return index * PAGES_PER_INDEX;
	}

	PlayerCollectionPageInfo[] GetPages()
	{
		if (m_Pages != null) return m_Pages;

		Tm_card_list[] cards = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_card>().items;
		int pageNum = 0;
		foreach (Tm_card_list card in cards)
		{
			pageNum = Math.Max(pageNum, card.collection_page + 1);
		}
		m_Pages = new PlayerCollectionPageInfo[pageNum];
		for (int i = 0; i < pageNum; i++)
		{
			m_Pages[i] = new PlayerCollectionPageInfo(i);
		}
		foreach (Tm_card_list card in cards)
		{
			if (card.collection_page < 0) continue;
			RocCollectionCard got;
			bool collected = m_Collected.TryGetValue(card.card_template_id, out got);
			m_Pages[card.collection_page].SetCard(card.collection_index, new PlayerCollectionCardInfo(new BaseCardData(card), collected, collected ? got.RegisterDate : 0));
		}
		return m_Pages;
	}
}
