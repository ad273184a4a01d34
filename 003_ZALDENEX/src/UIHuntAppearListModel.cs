/*
 * Builds the text for the appearing-card list. Init sorts the stage's cards by collection page and
 * then index. CreateList splits them into one line array per page and adds a rarity heading at
 * each change of rank. Each card shows its name if the player's collection page has it, and an
 * unknown placeholder if not. m_List and m_Page grow together, one entry per page, and GetLines
 * and GetPage read them by the same row.
 */
using System.Collections.Generic;

public class UIHuntAppearListModel
{
	private struct CollectionCache
	{
		public int Line;
		public int Rare;
		public int Page;
		public void Reset(){
			Line = 0;
			Rare = -1;
			Page = -1;
		}
	}
	private List<string[]> m_List = new List<string[]>();
	private List<int> m_Page = new List<int>();
	private string[] m_RareLib = new string[0];

	public int PageNum{ get { return m_List.Count; } }

	public void Init(HuntStageInfo info)
	{
		m_RareLib = new string[5];
		m_RareLib[0] = Localization.Localize("HUNT_SELECT_COLLECT_RARE" + 0);
		m_RareLib[1] = Localization.Localize("HUNT_SELECT_COLLECT_RARE" + 1);
		m_RareLib[2] = Localization.Localize("HUNT_SELECT_COLLECT_RARE" + 2);
		m_RareLib[3] = Localization.Localize("HUNT_SELECT_COLLECT_RARE" + 3);
		m_RareLib[4] = Localization.Localize("HUNT_SELECT_COLLECT_RARE" + 4);

		List<BaseCardData> cardList = info.GetAppearCards();
		cardList.Sort((BaseCardData left, BaseCardData right) =>
		{
			// 同じテンプレートIDならソートの必要なし
			if(left.TemplateID == right.TemplateID) return 0;

			// ページが同じならページ内のインデックスソート
			if(left.CollectionPage == right.CollectionPage) return left.CollectionIdx < right.CollectionIdx ? -1 : 1;

			// それ以外はページソート
			return left.CollectionPage < right.CollectionPage ? -1 : 1;
		});
		CreateList(cardList);
	}

	private string GetRareMark(int rare)
	{
		// A rank out of range falls back to localizing the key directly, e.g. rank 5 gives
		// HUNT_SELECT_COLLECT_RARE5.
		if (rare < 0 || rare >= m_RareLib.Length) { return Localization.Localize("HUNT_SELECT_COLLECT_RARE" + rare); }
		return m_RareLib[rare];
	}

	public int ParseRareMark(string line) {
		for (int i = 0; i < m_RareLib.Length ; ++i) {
			if (string.Compare(GetRareMark(i), line) == 0) { return i ; }
		}
		// int.MinValue marks a plain card line; UIHuntAppearListItem checks for it.
		return int.MinValue;
	}

	private void CreateList(List<BaseCardData> source)
	{
		BaseCardData cardData = null;
		PlayerCollectionPageInfo pageInfo = null;
		List<string> makeList = new List<string>();
		CollectionCache cache;
		cache = new CollectionCache();
		bool isEntry = false;

		cache.Reset();
		for (int i = 0; i < source.Count; ++i) {
			cardData = source[i];
			if (cache.Page != cardData.CollectionPage) {
				if (cache.Page != -1) {
					m_List.Add(makeList.ToArray());
					makeList.Clear();
					// Reset sets Rare back to -1, so each new page starts with its own rarity
					// heading even when the rank has not changed.
					cache.Reset();
				}
				m_Page.Add(cardData.CollectionPage);
				cache.Page = cardData.CollectionPage;

				pageInfo = GameMng.Inst.PlayerInfo.Collection.GetPage(cache.Page);
			}
			if (cache.Rare != (int)cardData.Rank) {
				cache.Rare = (int)cardData.Rank;
				if (makeList.Count > 0) {
					// A blank line separates rarity groups inside a page, but none is added before
					// the first heading.
					makeList.Add(string.Empty);
				}
				makeList.Add(GetRareMark((int)cardData.Rank));
			}
			if (pageInfo != null) {
				isEntry = pageInfo.IsEntryCardByTemplateId(cardData.TemplateID);
			} else {
				isEntry = false;
			}
			makeList.Add(isEntry ? cardData.Name : Localization.Localize("HUNT_SELECT_COLLECT_UNKNOWN"));
			cache.Line++;
		}
		// The last page is added here, since the loop only adds a page when the page changes.
		if (makeList.Count > 0) {
			m_List.Add(makeList.ToArray());
		}
	}

	public string[] GetLines(int row)
	{
		if (row >= m_List.Count) { return new string[0]; }
		return m_List[row];
	}

	public string GetPage(int row)
	{
		if (row >= m_Page.Count) { return string.Empty; }
		return PlayerCollectionInfo.GetCollectionNumber(m_Page[row]);
	}
}
