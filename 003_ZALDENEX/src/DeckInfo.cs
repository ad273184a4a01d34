// ************************************************************************
/**
 * @file    DeckInfo.cs
 * @brief   デッキ
 */
// ************************************************************************
using System;
using System.Collections.Generic;

/// <summary>
/// Holds an ordered list of player-owned CardInfo objects, normally at most Capacity, plus
/// field/arena flags and a name; SetFieldDeck, SetArenaDeck, SetCard, SwapCard and
/// RemoveCardByIndex raise isUpdate, while RemoveCard, SetDeckName and UpdateFrom do not.
/// </summary>
public class DeckInfo {
    public static readonly int InvalidId = -1;            //! 不正なID
    public static readonly int Capacity = 10;           //! デッキの枚数

    public DeckInfo(int index) {
        Index = index;
        IsField = false;
        IsArena = false;
        // Index is assigned first because the default name is built from it.
        DeckName = CreateDefaultDeckName();
    }

    public DeckInfo(CardInfo[] cards, int index = -1) {
        // A null array returns before any assignment, so Index stays 0, both flags false and
        // DeckName null.
        if (cards == null) return;
        foreach (CardInfo card in cards) {
            m_Card.Add(card);
        }
        Index = index;
        IsField = false;
        IsArena = false;
        // With the default index of -1 the default name is built from (0).ToString("00"), i.e.
        // "00".
        DeckName = CreateDefaultDeckName();
    }

    public DeckInfo(List<CardInfo> cards, int index = -1) {
        if (cards == null) return;
        // AddRange copies the references into this deck's own list, so later adds or removes here
        // do not alter the caller's list.
        m_Card.AddRange(cards);
        Index = index;
        IsField = false;
        IsArena = false;
        DeckName = CreateDefaultDeckName();
    }

    // 通常使うInitの場合、全カードを詰める
    public static DeckInfo NewData(int[] cardAryIdx) {
        List<CardInfo> cardList = new List<CardInfo>();
        // Entries equal to InvalidId are skipped; every other entry is an index into the player's
        // owned cards and is added as returned, and the resulting deck always has Index 0.
        foreach (int i in cardAryIdx) {
            if (i == InvalidId) continue;
            CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(i);	//	カードインデックスから該当できるカードを持たせる
            cardList.Add(card);
        }
        return new DeckInfo(cardList, 0);
    }

    public static DeckInfo NewData(int[] cardAryIdx, int length) {
        List<CardInfo> cardList = new List<CardInfo>();
        foreach (int i in cardAryIdx) {
            if (i == InvalidId) continue;
            CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(i);	//	カードインデックスから該当できるカードを持たせる
            cardList.Add(card);
        }
        // Tops the deck up to Capacity with owned cards taken from index cardList.Count upward,
        // stopping at the first index with no card; e.g. 3 valid entries lead to owned indexes 3
        // to 9 being tried.
        for (int i = cardList.Count; i < Capacity; i++) {
            CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(i);	//	カードインデックスから該当できるカードを持たせる
            if (card == null) break;
            cardList.Add(card);
        }
        return new DeckInfo(cardList, 0);
    }

    public static DeckInfo NewData(int index, int patarn) {
        List<CardInfo> cardList = new List<CardInfo>();
        // Pattern 1 takes the owned cards from the end in reverse order; with 15 owned cards it
        // picks indexes 14 down to 5, while any other value takes indexes 0 to 9 in order.
        switch (patarn) {
            default:
                for (int i = 0; i < GameMng.Inst.PlayerInfo.Card.Num && i < Capacity; i++) {
                    cardList.Add(GameMng.Inst.PlayerInfo.Card.GetCardByIdx(i));	//	カードインデックスから該当できるカードを持たせる
                }
                break;
            case 1:
                for (int i = 0; i < GameMng.Inst.PlayerInfo.Card.Num && i < Capacity; i++) {
                    cardList.Add(GameMng.Inst.PlayerInfo.Card.GetCardByIdx(GameMng.Inst.PlayerInfo.Card.Num - 1 - i));	//	カードインデックスから該当できるカードを持たせる
                }
                break;
        }

        return new DeckInfo(cardList.ToArray(), index);
    }

    public bool isUpdate { get; set; }
    public int Index { get; private set; }                              //!< 何番目のデッキか（isUpdate検出用）
    public bool IsField { get; private set; }                           //!< フィールドデッキか
    public bool IsArena { get; private set; }                           //!< アリーナデッキか
    public bool IsIncludeDeck { get { return (IsField || IsArena); } }  //!< フィールドデッキかアリーナデッキか
    private List<CardInfo> m_Card = new List<CardInfo>();				//! 所属カードグループ
    public string DeckName { get; private set; }                        //! デッキ名
    public string DefaultDeckName { get { return CreateDefaultDeckName(); } }           //! デッキ名

    public int DeckNum { get { return m_Card.Count; } }

    /**
     * @brief	デッキ配列を作る
     * @param	void
     * @return  無効値を含めた、最大枚数配列
     * @note
     */
    public int[] CardIdx
    {
        get
        {
            // Each card is mapped back to its owned-card index by UniqueCardID and the result is
            // padded with InvalidId; 7 cards give 3 trailing -1 entries, and more than Capacity
            // cards get no padding.
            var array = new List<int>();
            foreach (CardInfo e in m_Card)
            {
                int n = GameMng.Inst.PlayerInfo.Card.GetCardIdxById(e.UniqueCardID);
                array.Add(n);
            }
            for (int i = array.Count; i < Capacity; i++)
            {
                array.Add( DeckInfo.InvalidId);
            }
            return array.ToArray();
        }
    }

    public DeckInfo Clone() {
        // The isUpdate value is not copied; the clone starts from the constructor's state.
        return Clone(Index, IsField, IsArena, DeckName);
    }
    public DeckInfo Clone(int index, bool isField, bool isArena, string deckName) {
        // The constructor sets both flags to false, so cloning a field or arena deck leaves
        // isUpdate true on the copy when the setter flips the flag.
        DeckInfo info = new DeckInfo(this.m_Card, index);
        info.SetFieldDeck(isField);
        info.SetArenaDeck(isArena);
        info.SetDeckName(deckName);
        info.Dump();
        return info;
    }

    public void Dispose()
    {
        m_Card.Clear();
    }

    /**
     * @brief	自分は有効か
     * @param	void
     * @return  true: 有効、false: 無効
     * @note
     */
    private bool IsValid()
    {
        return (0 < DeckNum);
    }

    /**
     * @brief   フィールドデッキかセットする
     * @param	void
     * @return  セットする 
     * @note
     */
    public void SetFieldDeck(bool isField) {
        // An unchanged value returns early so isUpdate is not raised needlessly.
        if (IsField == isField) return;
        IsField = isField;
        isUpdate = true;
    }

    /**
     * @brief   アリーナデッキかセットする
     * @param	void
     * @return  セットする
     * @note
     */
    public void SetArenaDeck(bool isArena) {
        if (IsArena == isArena) return;
        IsArena = isArena;
        isUpdate = true;
    }

    /**
     * @brief   デッキ名をセットする
     * @param	void
     * @return  セットする 
     * @note
     */
    public void SetDeckName(string newDeckName) {
        DeckName = newDeckName;
    }

    /**
     * @brief	
     * @param	int setIndex	カード設置位置
     * @param	int cardIndex   カードの手持ちインデックス（手持ちの場所ではない）
     * @note
     */
    public bool SetCard(int setIndex, int cardIndex) {
        // setIndex is a slot from 0 to Capacity - 1, and cardIndex is the index into the player's
        // owned cards.
        CardInfo setCard = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(cardIndex);
        if (setIndex < 0 || setIndex >= Capacity) return false;

        int myDeckIndex = GetDeckIndex(setCard.UniqueCardID);

        // A card already in the requested slot counts as success without marking the deck updated.
        if (myDeckIndex == setIndex) return true;

        isUpdate = true;

        if (myDeckIndex == DeckInfo.InvalidId) {    // デッキ内になかった場合
            // When the slot holds a card, the new card replaces it and the old card leaves the
            // deck; otherwise it is appended, so slot 8 in a 5-card deck becomes position 5 and
            // the list never has gaps.
            if (setIndex < DeckNum) { // 最大枚数の配置場所の想定しないところ（ブランクがないところ）にセットされる可能性があるため、ここで処理する
                m_Card.RemoveAt(setIndex);
                m_Card.Insert(setIndex, setCard);
            } else {
                // Appending happens only when setIndex is at least DeckNum and below Capacity, so
                // the count stays within Capacity.
                m_Card.Add(setCard);
            }
        } else { // デッキ内に存在しているなら、場所を入れ替え
            if (setIndex >= DeckNum) {  // 要素数をはみ出してデッキに置かれた場合
                // The card moves to the end: with [A,B,C], placing B at slot 7 removes it and
                // gives [A,C,B].
                m_Card.RemoveAt(myDeckIndex);
                m_Card.Add(setCard);
            } else {    // 通常のカード入れ替え操作
                SwapCard(setIndex, myDeckIndex);
            }
        }
        return true;
    }

    public void SwapCard(int swap1, int swap2) {
        // Equal indexes return early so isUpdate stays unchanged; out-of-range indexes throw from
        // the List indexer.
        if (swap1 == swap2) return;
        CardInfo temp = m_Card[swap1];
        m_Card[swap1] = m_Card[swap2];
        m_Card[swap2] = temp;
        isUpdate = true;
    }

    /**
     * @brief	ダンプを出力
     * @param	void	
     * @return  void
     * @note
     */
    public void Dump()
    {
    }

    /**
	 * @brief	指定カード削除
	 * @param	void	
	 * @return  void
	 * @note
	 */
    public void RemoveCardByIndex(int index) {
        // An index at or past the count is ignored, while a negative one throws from RemoveAt.
        if (m_Card.Count <= index) return;
        m_Card.RemoveAt(index);
        isUpdate = true;
    }

    /**
	 * @brief	デッキ配置位置取得
	 * @param	int uniqueId指定カードのユニークID	
	 * @return  配置位置
	 * @note
	 */
    private int GetDeckIndex(int uniqueId) {
        // FindIndex returns -1 when absent, which equals InvalidId, so SetCard can compare the
        // result directly.
        return m_Card.FindIndex(obj => obj.UniqueCardID == uniqueId);
    }

    /**
	 * @brief	指定カードがデッキに入っているか	
	 * @return  -1でなければ存在
	 */
    public int SeekCard(CardInfo card) {
        return GetDeckIndex(card.UniqueCardID);
    }
    /**
	 * @brief	指定カードがデッキに入っているか
	 * @return  true 入っている
	 */
    public bool IsFindCard(CardInfo other) {
        return GetDeckIndex(other.UniqueCardID) != -1;
    }

    /**
	 * @brief	カードを削除
	 */
    public void RemoveCard(int uniqueId) {
        int idx = GetDeckIndex(uniqueId);
        if (idx != -1) {
            m_Card.RemoveAt(idx);
        }
    }
    /**
     * @brief	カード情報をデッキに反映
     * @param	void	
     * @return  void
     * @note
     */
    public void UpdateDeck() {
    }

    //! プレイヤーカードとIndexを同期させる
    public void SynchroPlayerCardIndex() {
    }

    /**
	 * @brief	デッキ情報をRoから更新
	 * @param	void	
	 * @return  void
	 */
    public void UpdateFrom(ZALDENEX.Net.RocDeck ro) {
        // A null object or null index list leaves the deck unchanged; otherwise the cards are
        // rebuilt from scratch.
        if (ro == null) return;
        if (ro.CardIndexList == null) return;
        m_Card.Clear();
        foreach (int cardIndex in ro.CardIndexList) {
            // Each list value is looked up as a card ID rather than an owned-card index, and any
            // ID with no matching card is skipped.
            CardInfo getInfo = GameMng.Inst.PlayerInfo.Card.GetCardByID(cardIndex);
            if (getInfo != null) {
                m_Card.Add(getInfo);
            }
        }

        Index = ro.Index;
        IsField = (ro.DeckField > 0);
        IsArena = (ro.DeckColosseum > 0);
        DeckName = ZALDENEXNetAPI.UTF8Base64ToString(ro.DeckName);
        // The default name is applied after Index has been set from ro, so it carries the server's
        // deck number.
        if (ro.DeckName == null || ro.DeckName.Length <= 0) DeckName = CreateDefaultDeckName();

        Dump();
    }

    /**
	 * @brief	デフォルトデッキ名を生成
	 * @return  デフォルトデッキ名
	 * @note
	 */
    private string CreateDefaultDeckName() {
        // Index 2 passes "03" as the argument to the DECK_DEFAULT_NAME text.
        return Localization.Localize("DECK_DEFAULT_NAME", (Index + 1).ToString("00"));
    }


    public int[] GetCardIDAry() {

        // Returns unique IDs in deck order with no InvalidId padding, unlike CardIdx.
        int[] DeckCardAry = new int[m_Card.Count];

        for (int i = 0; i < m_Card.Count; i++) {
            DeckCardAry[i] = m_Card[i].UniqueCardID;
        }
        return DeckCardAry;
    }

    public int GetDeckAttackAverage() {
        if (DeckNum == 0) return 0;
        int ret = 0;
        // The sum uses cards re-resolved through GetCardList, and integer division truncates: Atk
        // 10 and 11 over 2 cards give 21 / 2 = 10.
        List<CardInfo> cardList = GetCardList();
        foreach (CardInfo card in cardList) {
            ret += card.Atk;
        }
        return ret / DeckNum;
    }
    /// <summary>
    /// 指定TOPより左から順番にカードを取得する
    /// </summary>
    /// <param name="deckIdx">指定TOP値</param>
    /// <returns>カード情報 取得できなかった場合 null</returns>
    public CardInfo GetCardByIdx(int deckIdx) {
        if (deckIdx < m_Card.Count) {
            // Returns the player's current CardInfo for the stored card's unique ID, not the
            // stored object itself; a negative deckIdx throws.
            return GameMng.Inst.PlayerInfo.Card.GetCardByID(m_Card[deckIdx].UniqueCardID);
        }
        return null;
    }

    /**
     * @brief   カードのリストを作る
     */
    private List<CardInfo> GetCardList() {
        List<CardInfo> list = new List<CardInfo>();
        CardInfo card = null;

        // Cards that GetCardByIdx cannot resolve are left out, so the list can be shorter than
        // DeckNum.
        for (int i = 0; i < m_Card.Count; i++) {
            card = GetCardByIdx(i);
            if (card != null) {
                list.Add(card);
            }
        }

        return list;
    }
}
