/*
 * Keeps the unique card IDs from the battle deck that were registered for one colosseum
 * tournament, keyed by the tournament's template ID. AddCards records each card in the battle deck
 * under the current template ID and then writes the local data to file. Adding under a different
 * ID clears the list first, and duplicate IDs are ignored. IsFindCard clears the list when the
 * tournament has changed and then checks membership. Pack and Unpack store the tournament ID and
 * then the card IDs as one flat array.
 */
namespace ZALDENEX {
	using System;
	using System.Collections;

	// 定部制限(デッキID, カードID)
	public class ColosseumCardLimitData : IMsgPackSerializable
	{
		private int				m_CardColosseumID;  // カード情報が対象としている定部の大会ID
		private ArrayList 		m_CardIDList = new ArrayList();  // カードID管理

		public ColosseumCardLimitData()
		{
		}

		/// 初期化
		public void Init()
		{
			m_CardColosseumID = 0;
			m_CardIDList.Clear();
		}

		/// 戦闘デッキから対象カードを格納する
		public void AddCards()
		{
			int colID = GameMng.Inst.ColosseumMng.TemplateID;
			DeckInfo deck = GameMng.Inst.PlayerInfo.Deck.GetDeck(PlayerDeckInfo.EDeck.eBattle);
			int deckLenth = deck.DeckNum;
			CardInfo cardInfo = null;
			for (int i = 0; i < deckLenth ; i++) {
				cardInfo = deck.GetCardByIdx(i);
				AddCard(colID, cardInfo.UniqueCardID);
			}
			ZALDENEXApp.SharedInstance.LocalData.WriteToFile();
		}

		/// P1:カードチェックを行う
		public bool IsFindCard(CardInfo cardInfo)
		{
			CheckColosseumID();  // 大会組み替えてる場合為、対象大会チェック
			return m_CardIDList.Contains(cardInfo.UniqueCardID);  // 候補カードチェック
		}

		public void Dump(ref string str)
		{
			// The tournament ID is printed as eight hex digits, so 255 appears as 000000ff.
			str += "Card ColosseumID : " + m_CardColosseumID.ToString("x8") + "\n";
			foreach (int val in m_CardIDList) {
				str += "Card ID     : " + val + "\n";
			}
		}

		public void Dump()
		{
			string str = string.Empty;
			Dump(ref str);
		}

		// IMsgPackSerializable:Pack
		public object[] Pack()
		{
			ArrayList list = new ArrayList();
			list.Add(m_CardColosseumID);
			list.AddRange(m_CardIDList);
			// Example: tournament 5 with cards 10 and 11 packs to [5, 10, 11].
			return list.ToArray(typeof(object)) as object[];
		}

		// IMsgPackSerializable:Unpack
		public void Unpack(object[] list)
		{
			int index = 0;
			// Element 0 is always the tournament ID, so an empty array throws; every later element
			// is read as a card ID.
			m_CardColosseumID = Convert.ToInt32(list[index++]);
			
			this.m_CardIDList.Clear();
			for (int i = index; i < list.Length; ++i) {
				this.m_CardIDList.Add(Convert.ToInt32(list[i]));
			}
		}

		private void AddCard(int colID, int cardID)
		{
			// IDが違う場合上書きして初期化
			if (m_CardColosseumID != colID) 
			{
				m_CardColosseumID = colID;
				m_CardIDList.Clear();
			}

			AddCard(cardID);
		}

		private void AddCard(int cardID)
		{
			// 登録済みの場合は弾く
			if (m_CardIDList.Contains(cardID)) 
			{
				return;			
			}

			m_CardIDList.Add(cardID);
		}


		// 大会チェック:内部用
		private void CheckColosseumID()
		{
			// Only the list is cleared and the stored ID stays the same, so this check clears
			// again on each call until AddCard stores the new ID.
			if (m_CardColosseumID != GameMng.Inst.ColosseumMng.TemplateID) {  // テンプレートIDが違う場合大会が組み替えられているので
				m_CardIDList.Clear();
			}
		}
	}
}
