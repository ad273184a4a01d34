/// <summary>
/// One page of the collection book: its card slots, in the order of the cards' collection index.
/// </summary>
public class PlayerCollectionPageInfo
{
	readonly PlayerCollectionCardInfo[] m_Cards = new PlayerCollectionCardInfo[ZukanDefine.PAGE_CARD_NUM_MAX];

	public int Page { get; private set; }

	/// <summary>
	/// Number of cards the page holds.
	/// </summary>
	public int TotalCardNum { get; private set; }

	/// <summary>
	/// Number of those the player has got.
	/// </summary>
	public int CollectedNum { get; private set; }

	public bool IsComplete { get { return TotalCardNum > 0 && CollectedNum == TotalCardNum; } }

	public PlayerCollectionPageInfo(int page)
	{
		Page = page;
	}

	/// <summary>
	/// Puts card in its slot; slots outside the page are ignored.
	/// </summary>
	public void SetCard(int index, PlayerCollectionCardInfo card)
	{
		if (index < 0 || index >= m_Cards.Length) return;
		m_Cards[index] = card;
		TotalCardNum++;
		if (card.Collected) CollectedNum++;
	}

	/// <summary>
	/// The card in slot index, null for an empty slot.
	/// </summary>
	public PlayerCollectionCardInfo GetCard(int index)
	{
		if (index < 0 || index >= m_Cards.Length) return null;
		return m_Cards[index];
	}

	/// <summary>
	/// True when the page holds the card and the player got it.
	/// </summary>
	public bool IsEntryCardByTemplateId(int templateId)
	{
		foreach (PlayerCollectionCardInfo card in m_Cards)
		{
			if (card != null && card.BaseCardData.TemplateID == templateId) return card.Collected;
		}
		return false;
	}
}
