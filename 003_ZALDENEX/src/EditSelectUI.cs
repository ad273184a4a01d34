/*
 * Drives the card scroll that opens over one deck slot during deck editing: moving up opens the
 * scroll for that slot and wires its select, focus and end callbacks, and moving down closes it.
 * Each move locks input, and MoveEnd releases the lock after a short Invoke delay. While the
 * scroll is open, the equip view shows the focused card and can open equipment editing behind a
 * fade; coming back restores the scroll and its cursor. m_UIScroll and m_Scroll are set by
 * SetMoveIn and used by SetMoveOut, EntryEditEquip and BackEditEquip afterwards.
 */
using UnityEngine;

public class EditSelectUI : MonoBehaviour {
	/// <summary>
	/// Marks "no card", both as the selected card index and as the unique ID passed to the scroll.
	/// </summary>
	public const int InvalidCardIdx = -1;
	
	public enum EMoveDir {
		eUp,
		eDown,
	}
	
	enum EVectorSlot {
		eWinOut = 0,
		eWinCenter = 1,
	}
	
	[SerializeField]
	private UIDeckEquipView _DeckEquipView;
	
	public bool ENABLE_DEBUG = false;

	bool m_bInit = false;
	
	private PlayerDeckInfo.EDeckType m_DeckType;
	
	SceneDeckEdit m_Scene = null;
	
	UICardScroll	m_UIScroll = null;
	AJUICardScroll	m_Scroll = null;
	
	int		m_CardIdx = InvalidCardIdx;			// カードデータ		
	int		m_SelectDeckIndex = -1;					// 現在、選択しているデッキ数値番目		
	
	bool m_IsDisplayButton = false;
	
	public void SetDeckType(PlayerDeckInfo.EDeckType type) {
		m_DeckType = type;
	}
	
	/// <summary>
	/// Ignores cardNo and returns the index set by the scroll's select callback, or InvalidCardIdx
	/// after a move down or an empty selection.
	/// </summary>
	public int GetCardIdx(int cardNo) {
		return m_CardIdx;
	}
	
	// 表示設定
	public void SetDisp( bool bDisp )
	{
		// Only hiding is handled; passing true does nothing.
		if ( bDisp == false )
		{
			UICardScroll.Close();
		}
	}
	
	// 移動開始
	public void SetMove(EMoveDir dir, int selectDeckIdx)
	{
		if(dir == EMoveDir.eUp) {
			SetMoveIn(selectDeckIdx);
		}
		else {
			SetMoveOut();
		}
		
		// 操作をロック
		MCUIManager.SharedInstance.LockInput = true;
		// Both locks stay on until MoveEnd, which is reached through Invoke from the scroll's
		// DidSelect or DidEnd callbacks.
		PSP2KeyInput.BlockInputFor(1.0f);
	}
	
	// 移動終了
	public void AnimEnd()
	{
		SetDisp(false);
	}
	
	void Start() {
		// Guards against setting up the equip view twice.
		if( m_bInit ) return;
		
		m_Scene = GameMng.Inst.ThisScene<SceneDeckEdit>();
		
		_DeckEquipView.Init(EntryEditEquip);
		
		// Closes any card scroll left open, through SetDisp(false).
		AnimEnd();
		
		m_bInit = true;
	}
	
	void Update() {
		
		// The icons are driven only after the opening move has ended (DidEnd sets
		// m_IsDisplayButton) and while a scroll is held.
		if(m_IsDisplayButton == false || m_Scroll == null) {
			return;
		}
		
		_DeckEquipView.SetIconActive(m_Scroll.IsIdlingScrollwithCheckScall);
	}
	
	// Move Up
	void SetMoveIn(int selectDeckIdx) {
		
		// デッキの情報を退避
		DeckInfo	 deck	   = GameMng.Inst.PlayerInfo.Deck.GetDeckByType(m_DeckType);
		CardInfo deckCardInfo = deck.GetCardByIdx(selectDeckIdx);
		
		// Kept one-based for the return message, so slot index 2 is shown as 3.
		m_SelectDeckIndex = selectDeckIdx + 1;
		// UIオブジェクトを開く
		m_UIScroll = UICardScroll.Open(deckCardInfo != null ? deckCardInfo.UniqueCardID : InvalidCardIdx, m_DeckType, eUIDepth.Normal, true);
		m_UIScroll.In();
		m_UIScroll.DidSelect = delegate(int uniqueId)			// 編成用
		{
			// カードIDからIdxに変換
			if (uniqueId != InvalidCardIdx)
			{
				m_CardIdx = GameMng.Inst.PlayerInfo.Card.GetCardIdxById(uniqueId);
			}
			else
			{
				m_CardIdx = InvalidCardIdx;
			}
			
			// イベント内操作を落とさないよう待ってからロック開始
			MCUIManager.SharedInstance.LockInput = true;
			PSP2KeyInput.BlockInputFor(1.0f);
			// Input is locked again and released 0.5 s later, when DisposePSP2Cursor calls
			// MoveEnd.
			Invoke("DisposePSP2Cursor", 0.5f);
		};
		
		// カードスクロールバーの取得
		m_Scroll = m_UIScroll.getAJUICardScroll();
		m_Scroll.DidUpdate += (CardInfo focusCardInfo) => {
			// 表示更新処理
			_DeckEquipView.UpdateIconInfo(focusCardInfo);
		};
		
		// 移動当初はステータスを見れない
		m_UIScroll.DidEnd = () => {
			// When the opening move ends, the focused card is looked up by its unique ID so that
			// the icons and equipped text can be shown.
			CardInfo focusCardInfo = GameMng.Inst.PlayerInfo.Card.GetCardByID(m_Scroll.getFocusUid());
			
			_DeckEquipView.UpdateIconInfo(focusCardInfo);
			
			_DeckEquipView.SetEquippedTextActive(true);
			
			m_IsDisplayButton = true;
			
			// Releases the lock set in SetMove 0.1 s later.
			Invoke("MoveEnd", 0.1f);
		};
		
		InitPSP2Cursor(eUIDepth.Normal, m_UIScroll, m_Scroll);
	}
	// Move Down
	void SetMoveOut() {
		
		// 初期化
		m_CardIdx   = InvalidCardIdx;
		// After m_Scroll is cleared, Update stops driving the icons.
		m_Scroll.cardScrollSkip = true;
		m_Scroll	 = null;
		
		m_IsDisplayButton = false;
		_DeckEquipView.SetIconActive(false);
		_DeckEquipView.SetEquippedTextActive(false);
		
		// UIオブジェクトを閉じる
		m_UIScroll.Out();
		// Replaces the opening DidEnd handler, so closing hides the scroll and unlocks input 0.1 s
		// later instead.
		m_UIScroll.DidEnd = () => {
			AnimEnd();
			Invoke("DisposePSP2Cursor", 0.1f);
		};
	}
	
	//装備変更処理に移行
	private void EntryEditEquip() {
		
		CardInfo basedCard = GameMng.Inst.PlayerInfo.Card.GetCardByID(m_Scroll.getFocusUid());
		
		// With no focused card, the fade and the equipment screen are skipped.
		if(basedCard == null) {
			return;
		}
		
		GraphicsMng.Inst.Fade.Out(0.3f);
		// Once the fade-out ends, the scroll and its status panel are hidden and the equipment
		// screen opens with BackEditEquip as its return handler.
		GraphicsMng.Inst.Fade.DidEnd = () => {
			
			CEquipmentController.Inst.SetActive(false);
			m_UIScroll.UIStatusL.gameObject.SetActive(false);
			m_UIScroll		  .gameObject.SetActive(false);
			
			CEquipmentController.Inst.OpenEquipment(basedCard, BackEditEquip);
		};
	}
	
	//装備変更処理から戻る
	private void BackEditEquip(UIAtlas loadtedAtlas) {
		
		string message = Localization.Localize("RECENT_FIX_MESSAGE_011", m_SelectDeckIndex);
		CEquipmentController.Inst.Dispose(m_Scene.gameObject, "Return", message);
		
		CEquipmentController.Inst.SetActive(true);
		m_UIScroll		  .gameObject.SetActive(true);
		m_UIScroll.UIStatusL.gameObject.SetActive(true);
		
		// The scroll is redrawn before the focused card is read, so the icons show the state after
		// editing.
		m_Scroll.DispUpdate(true);
		
		CardInfo focusCardInfo = m_Scroll.getFocusCard();
		
		_DeckEquipView.UpdateIconInfo(focusCardInfo, loadtedAtlas);
		
		PSP2KeyInput.SetCurrentCursor(m_Scroll.CursorCard);
		
		GraphicsMng.Inst.Fade.In(0.3f);
	}
	
	/// <summary>
	/// Empty; SetMoveIn calls it, but it does nothing.
	/// </summary>
	void InitPSP2Cursor(int layerID, UICardScroll uiCardScroll, AJUICardScroll cardScroll) {
	}
	/// <summary>
	/// Only forwards to MoveEnd, so each delayed Invoke of it unlocks input.
	/// </summary>
	void DisposePSP2Cursor() {
		MoveEnd();
	}
	
	// 完全に移動完了
	void MoveEnd() {
		// 操作を開放
		MCUIManager.SharedInstance.LockInput = false;
		// A duration of zero lifts the key block set by SetMove.
		PSP2KeyInput.BlockInputFor(0.0f);
	}
}
