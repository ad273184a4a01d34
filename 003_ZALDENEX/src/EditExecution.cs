/*
 * Carries shared deck-editing state and two screen steps. DeckEditContext holds the deck type, the
 * card to show and the selected deck slot. EditExecDetail shows CardDetail for DetailCard until
 * return is pressed. EditExecEdit shows the selection UI for the deck type; when a card is picked,
 * it writes that card into the slot given by the event and saves the deck back. Both steps return
 * eRetModeTop to go back and eRetEmpty to stay.
 */
using UnityEngine;

/// <summary>
/// 編集コンテキスト
/// </summary>
public class DeckEditContext {

	//デッキ種別
	private PlayerDeckInfo.EDeckType m_DeckType;
	public PlayerDeckInfo.EDeckType DeckType {
		get { return this.m_DeckType; }
		set { this.m_DeckType = value; }
	}

	//対象カード
	private CardInfo m_DetailCard;
	public CardInfo DetailCard {
		get { return this.m_DetailCard; }
		set { this.m_DetailCard = value; }
	}

	//デッキ内カード選択位置
	private int m_iSelectDeckIdx;
	public int DeckIdx {
		get { return this.m_iSelectDeckIdx; }
		set { this.m_iSelectDeckIdx = value; }
	}
}

/// <summary>
/// カード詳細画面
/// </summary>
public class EditExecDetail : IEditExecute {
	public EditExecDetail(GameObject modeObj) : base( EExecType.eTypeDetail, modeObj) {}

	public override void Init() {

	}

	public override void Start() {
		CardDetail dtl = this.ModeObject.GetComponent<CardDetail>();
		dtl.SetDisp(true);
		dtl.SetCard( this.ExecContext.DetailCard );
		InputMng.IsButtonPressed = false;
	}

	public override EExecResult Update(EventNoticer eventer) {
		if (this.isReturn ) {
			return EExecResult.eRetModeTop;
		}

		return EExecResult.eRetEmpty;
	}

	public override void Close() {
		CardDetail dtl = this.ModeObject.GetComponent<CardDetail>();
		dtl.SetDisp(false);
	}
}



/// <summary>
/// 編集モード
/// </summary>
public class EditExecEdit : IEditExecute {

	private EditSelectUI m_UI;

	public EditExecEdit(GameObject modeObj) : base(EExecType.eTypeEdit, modeObj) {

	}

	public override void Init() {
		// Init fetches and hides the UI once; Start and Close use m_UI, so Init must run first.
		this.m_UI = this.ModeObject.GetComponent<EditSelectUI>();
		this.m_UI.SetDisp(false);
	}

	public override void Start() {
		this.m_UI.SetDeckType( this.ExecContext.DeckType );
		this.m_UI.SetDisp(true);
		this.m_UI.SetMove( EditSelectUI.EMoveDir.eUp, this.ExecContext.DeckIdx );
	}

	public override EExecResult Update(EventNoticer eventer) {
		if ( this.isReturn ) {
			return EExecResult.eRetModeTop;
		}

		DeckInfo deck = GameMng.Inst.PlayerInfo.Deck.GetDeckByType( this.ExecContext.DeckType );
		int cardIdx = this.m_UI.GetCardIdx( 0 );
		// A value of -1 means no card is picked yet, so the step stays open.
		if ( cardIdx == -1 ) {
			return EExecResult.eRetEmpty;
		}

		// Uses the event's DeckIdx rather than the context's. After UpdateDeck, the deck is
		// written back through SetDeckByType.
		deck.SetCard( (int)eventer.DeckIdx, cardIdx );
		deck.UpdateDeck();
		GameMng.Inst.PlayerInfo.Deck.SetDeckByType( this.ExecContext.DeckType, deck );

		return EExecResult.eRetModeTop;
	}

	public override void Close() {
		// Leaves the UI visible and moves it down to position 0.
		this.m_UI.SetDisp(true);
		this.m_UI.SetMove( EditSelectUI.EMoveDir.eDown, 0);
	}
}
