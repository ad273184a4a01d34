/*
 * Keeps the deck top screen's deck list and focus index, and works out which decks to show and
 * whether and how to build an automatic deck. Decks are matched by their DeckInfo.Index value
 * rather than by list position. GetDisplayDeckList returns the previous, focused and next deck,
 * wrapping at the ends, once the tutorial has ended. During the tutorial it returns only the field
 * deck and the arena deck. Instantiate must be used so that Init sets the list, the focus and a
 * DeckAutoEditor built from the player's cards. Dispose then clears the list and disposes that
 * editor.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// デッキトップのモデル.
/// ポケスト指差しチュートリアルの都合上デッキリストはデッキの順番になるように管理する.
/// </summary>
public class UIDeckTopModel
{
	/// <summary>
	/// Stored by reference from Init or UpdateDeckList, so Clear in Dispose empties the caller's
	/// own list object.
	/// </summary>
	private List<DeckInfo> m_DeckList;			//!< 所持デッキリスト
	private DeckAutoEditor m_AutoEditor;
	/// <summary>
	/// -1 until Init or SetFocusIndex. IsField and IsArena use it as a list position, while
	/// GetFocusDeck and GetDisplayDeckList match it against DeckInfo.Index.
	/// </summary>
	private int m_FocusIndex = -1;


	/// <summary>
	/// フィールドデッキかどうか.
	/// </summary>
	public bool IsField{get{return m_DeckList[m_FocusIndex].IsField;}}

	/// <summary>
	/// アリーナデッキかどうか.
	/// </summary>
	public bool IsArena{get{return m_DeckList[m_FocusIndex].IsArena;}}

	/// <summary>
	/// デッキ最大数.
	/// </summary>
	public int MaxDeck{get{return m_DeckList.Count;}}


	public UIDeckTopModel()
	{
	}

	/// <summary>
	/// 生成.
	/// </summary>
	public static UIDeckTopModel Instantiate(int focusIndex, List<DeckInfo> deckList)
	{
		UIDeckTopModel model = new UIDeckTopModel();
		model.Init(focusIndex, deckList);
		return model;
	}

	/// <summary>
	/// 破棄.
	/// </summary>
	public void Dispose()
	{
		m_DeckList.Clear();
		m_DeckList = null;
		m_AutoEditor.Dispose();
		m_AutoEditor = null;
	}

	/// <summary>
	/// フィールドデッキのインデックス取得.
	/// </summary>
	public int GetFieldIndex()
	{
		// Returns the Index of the first field deck in list order, or -1 when no deck is a field
		// deck; GetArenaIndex works the same for arena decks.
		for(int i=0 ; i<m_DeckList.Count ; i++){
			if(m_DeckList[i].IsField){
				return m_DeckList[i].Index;
			}
		}
		return -1;
	}

	/// <summary>
	/// アリーナデッキのインデックス取得.
	/// </summary>
	public int GetArenaIndex()
	{
		for(int i=0 ; i<m_DeckList.Count ; i++){
			if(m_DeckList[i].IsArena){
				return m_DeckList[i].Index;
			}
		}
		return -1;
	}


	/// <summary>
	/// フォーカスのインデックスのセット.
	/// </summary>
	public void SetFocusIndex(int focusIndex)
	{
		m_FocusIndex = focusIndex;
	}

	/// <summary>
	/// フォーカスのインデックスの取得.
	/// ポケスト指差しチュートリアルの影響を受けないインデックスを返す.
	/// </summary>
	public int GetFocusIndex()
	{
		return m_FocusIndex;
	}

	/// <summary>
	/// デッキリストの更新.
	/// </summary>
	public void UpdateDeckList(List<DeckInfo> deckList)
	{
		m_DeckList = deckList;
	}

	/// <summary>
	/// フォーカス中のデッキ取得.
	/// </summary>
	public DeckInfo GetFocusDeck()
	{
		// Find yields the default value when no deck has this Index, for example while the focus
		// is still -1.
		return m_DeckList.Find(obj => obj.Index == m_FocusIndex);
	}

	/// <summary>
	/// デッキ取得.
	/// 3個分の表示リストを取得する.
	/// </summary>
	public DeckInfo[] GetDisplayDeckList()
	{
		// The tutorial path returns a two-element array with no RIGHT slot.
		if(!TutorialMng.Inst.IsEnd){
			return GetDisplayTutorialDeckList();
		}

		DeckInfo[] deckList = new DeckInfo[3];

		// Wraps by list count. With 5 decks and focus 0, prev is 4 and next is 1; with focus 4,
		// prev is 3 and next wraps to 0.
		int prevIndex = m_FocusIndex-1;
		if(prevIndex < 0){
			prevIndex = m_DeckList.Count-1;
		}

		int nextIndex = m_FocusIndex+1;
		if(nextIndex > m_DeckList.Count-1){
			nextIndex = 0;
		}

		deckList[(int)UIScrollPos.LEFT]		= m_DeckList.Find(obj => obj.Index == prevIndex);
		deckList[(int)UIScrollPos.CENTER]	= m_DeckList.Find(obj => obj.Index == m_FocusIndex);
		deckList[(int)UIScrollPos.RIGHT]	= m_DeckList.Find(obj => obj.Index == nextIndex);
		return deckList;
	}

	/// <summary>
	/// 自動デッキ編成するかどうか.
	/// </summary>
	public bool IsAutoArenaDeck()
	{
		// During the arena tutorial stage the answer is always true, whatever the focused deck is.
		if(!TutorialMng.Inst.IsEnd && GetTutorialType() == ETutorial.eArena){
			return true;
		}

		// ガーディアンでしか使われない.
		if(!IsField && !IsArena){
			return false;
		}

		// After these two checks only decks with IsArena set go on to the league count and rule
		// checks.
		if(IsField && !IsArena){
			return false;
		}
		if(GameMng.Inst.ColosseumMng.GetLeagueNum() == 0){
			return false;
		}
		if(!GameMng.Inst.ColosseumMng.isRuleActive){
			return false;
		}
		return true;
	}

	/// <summary>
	/// フィールドデッキを作成.
	/// </summary>
	public DeckInfo GetAutoFieldDeck()
	{
		DeckInfo deck = null;
		if(!TutorialMng.Inst.IsEnd){
			deck = m_AutoEditor.GetDeck(DeckAutoEditor.EDeckType.eTutorial);
		}else{
			deck = m_AutoEditor.GetDeck(DeckAutoEditor.EDeckType.eField);
		}
		// The generated deck takes the focused deck's name and field/arena flags.
		deck.SetDeckName(GetFocusDeck().DeckName);
		deck.SetFieldDeck(GetFocusDeck().IsField);
		deck.SetArenaDeck(GetFocusDeck().IsArena);
		return deck;
	}

	/// <summary>
	/// アリーナデッキを作成.
	/// </summary>
	public DeckInfo GetAutoArenaDeck(ColosseumDefine.ELeague deckType)
	{
		DeckInfo deck = null;
		if(!TutorialMng.Inst.IsEnd){
			deck = m_AutoEditor.GetDeck(DeckAutoEditor.EDeckType.eTutorial);
		}else if(GameMng.Inst.ColosseumMng.IsEntry()){
			ColosseumLeagueInfo league = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
			deck = m_AutoEditor.GetDeck(league);
		}else{
			deck = m_AutoEditor.GetDeck(deckType);
		}
		deck.SetDeckName(GetFocusDeck().DeckName);
		deck.SetFieldDeck(GetFocusDeck().IsField);
		deck.SetArenaDeck(GetFocusDeck().IsArena);
		return deck;
	}

	/// <summary>
	/// チュートリアルの種類取得.
	/// </summary>
	public ETutorial GetTutorialType()
	{
		// Revision 0 to 2 gives eField, 3 to 7 gives eArena, and anything higher gives eMax. For
		// example, revision 5 gives eArena.
		if((int)TutorialMng.Inst.GetRevision() <= 2){
			return ETutorial.eField;
		}
		if((int)TutorialMng.Inst.GetRevision() <= 7){
			return ETutorial.eArena;
		}
		return ETutorial.eMax;
	}

	/// <summary>
	/// チュートリアルCSVのイベントID取得.
	/// </summary>
	public int GetTutorialEventID()
	{
		return GameMng.Inst.TutorialMng.GetTutorialEventId(0);
	}

	private void Init(int focusIndex, List<DeckInfo> deckList)
	{
		m_FocusIndex = focusIndex;
		m_DeckList = deckList;
		m_AutoEditor = new DeckAutoEditor(GameMng.Inst.PlayerInfo.Card.GetCardAry());
	}

	/// <summary>
	/// ポケスト指差しチュートリアル進行中のデッキ表示リスト取得.
	/// フィールドデッキ、アリーナデッキの順番に並んでいるデッキの中から取得する
	/// </summary>
	private DeckInfo[] GetDisplayTutorialDeckList()
	{
		// Holds only the LEFT and CENTER slots: the field deck goes left and the arena deck goes
		// center.
		DeckInfo[] deckList = new DeckInfo[2];
		deckList[(int)UIScrollPos.LEFT] = m_DeckList.Find(obj => obj.Index == GetFieldIndex());
		deckList[(int)UIScrollPos.CENTER] = m_DeckList.Find(obj => obj.Index == GetArenaIndex());
		return deckList;
	}

	public enum ETutorial : int
	{
		eField = 0,
		eArena,
		eMax
	}
}
