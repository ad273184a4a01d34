/*
 * Runs the top mode of the deck edit screen: it shows the field or arena deck in a row of card
 * slots and turns the event held by an EventNoticer into deck changes or a request to switch mode.
 * Init binds the slot objects once, Start fetches the top UI and plays the entry transition,
 * Update is polled with each event and returns the next mode, and Close writes the chosen deck
 * type and slot into the shared context. Most redraws go through SetDispDeck, which refreshes
 * buttons, frame colors, card data, stats and the active-card marker in that order. While the
 * auto-edit popup is open, m_bExecutePopup blocks input until OK or No closes it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// デッキ編集画面・最上段モードにおける処理
/// </summary>
public class EditExecTop : IEditExecute
{
	public EditExecTop( GameObject modeObj ) : base( IEditExecute.EExecType.eTypeTop, modeObj ){}
	
	private GameObject m_ButtonBase;

	private GameObject m_EquipButtonObj;
	private GameObject m_CardButtonObj;

	/// <summary>
	/// Which of the player's two decks is shown and edited; Init switches it to arena when the
	/// previous scene was the colosseum, and the two deck buttons switch it later.
	/// </summary>
	private PlayerDeckInfo.EDeckType m_DeckType = PlayerDeckInfo.EDeckType.eField;

	// 編集画面上段表示モードにおいて
	// ステータスの表示／非表示の切り替えフラグ
	private int m_iDispParam   = 0;	// 初期状態は非表示

	/// <summary>
	/// Deck slot last chosen for detail or edit; Close hands it to the next mode through
	/// ExecContext.DeckIdx.
	/// </summary>
	private int					m_iSelectedCard;
	/// <summary>
	/// True while the auto-edit confirmation popup is open; Update and both deck switch handlers
	/// ignore input until OK or No resets it.
	/// </summary>
	private bool				m_bExecutePopup;

	private DeckAutoEditor	m_Editor;
	private EditExecTopUI	m_topUI;


	// 編集クラスが作成したカードインスタンスと
	// デッキ上のカードインスタンスの対応付けを行うリスト
	private Dictionary< uint, EditTopCard > m_cardUIList;
	/// <summary>
	/// Slot marked as the first half of a swap, or -1 for none; it is reset when the deck changes,
	/// a card is removed or edit mode is entered, because the index only has meaning within the
	/// current deck.
	/// </summary>
	private int		m_ActiveCard	= -1;
	
	#region アクセサ
	/// <summary>
	/// Update flips every bit of m_iDispParam, so it alternates between 0 and -1 and only bit 0 is
	/// tested: ~0 = -1 gives -1 &amp; 1 = 1, so stats show, and ~(-1) = 0 hides them again.
	/// </summary>
	private bool isDispParam
	{ 
    	get { return (m_iDispParam&1) > 0; } 
	}
	#endregion
	
	
	#region メソッド
	/**
	 * 初期化. 
	 */
	public override void Init()
	{
		// Stats start hidden, matching the initial m_iDispParam of 0.
		SwitchDispStatus( false );

		if( AppMng.Inst.PreScene == Define.EScene.eColosseum )
		{
			m_DeckType = PlayerDeckInfo.EDeckType.eArena;
		}

		// The auto editor is built from the player's whole card list and later supplies each
		// suggested deck.
		m_Editor = new DeckAutoEditor( GameMng.Inst.PlayerInfo.Card.GetCardAry() );

		// 本モードが使用するカードUIを取得し、カードインスタンスとの関連付けを行う

		// 関連付けリストを初期化
		m_cardUIList = new Dictionary< uint, EditTopCard >( DeckInfo.Capacity );

		GameObject cardObj	  = null;
		EditTopCard editCardUI = null;
		// Slots are found by the names Card0, Card1 and so on, so the mode object must hold one
		// such child per deck capacity slot.
		for( int cnt = 0; cnt < DeckInfo.Capacity; cnt++ )
		{
			cardObj	 = ModeObject.transform.FindChild( GetCardObjName(cnt) ).gameObject;
			editCardUI = cardObj.GetComponent< EditTopCard >();
			editCardUI.Init( (uint)cnt, m_DeckType );

			m_cardUIList.Add( (uint)cnt, editCardUI );
			
			// カードのタップボックスをオフ
			if( !TutorialMng.Inst.IsEnd )
			{
				editCardUI.LockTutorial();
			}
		}
		
		m_ButtonBase = GameObject.Find( "btn_base" );

		// 装備・カード変更 ボタン初期化
		m_EquipButtonObj = m_ButtonBase.transform.FindChild( "btn_GearEquip" ).gameObject;
		m_CardButtonObj = m_ButtonBase.transform.FindChild( "btn_CardChange" ).gameObject;
		// Only the equip button starts visible; SwitchChangeEditMode swaps the pair on each tap.
		m_CardButtonObj.SetActive( false );

		InitPSP2Cursor();
	}

	private void InitPSP2Cursor()
	{
	}

	/// <summary>
	/// メニューアニメ開始
	/// </summary>
	public void PlayStartAnim()
	{
		// m_topUI is assigned in Start, so this method and UpdateCard need Start to have run
		// first.
		m_topUI.SetMoveAnim( EditExecTopUI.EMoveDirection.eRight );
	}
		
	public void UpdateCard() {
		SetCards( m_DeckType );
	}

	/**
	 * 開始.
	 * 
	 * @note  前回のMode(このモード以外を前提)から現在のModeへ移行した際に呼ばれる.
	 */
	public override void Start()
	{
		m_topUI = ModeObject.GetComponent< EditExecTopUI >();
	
		// 前回のモードから変わる場合でアニメーションが必要な物の
		// トランジションを開始する
		switch( this.PrevType )
		{
		// Coming back from edit slides the panel down, arriving fresh slides it in sideways, and
		// returning from detail reactivates the panel that Close hid.
		case IEditExecute.EExecType.eTypeEdit:
			m_topUI.SetMoveAnim( EditExecTopUI.EMoveDirection.eDown );
			break;
		case IEditExecute.EExecType.eTypeTop:
		case IEditExecute.EExecType.eTypeEmpty:
			m_topUI.SetMoveAnim( EditExecTopUI.EMoveDirection.eRight );
			break;
		case IEditExecute.EExecType.eTypeDetail:
			m_topUI.gameObject.SetActive( true );
			break;
		}

		// 本モード登場時に開閉ボタンを開状態へ移行
		SwitchDispBtn( true );
		
		// ボタン無効化
		if( !TutorialMng.Inst.IsEnd )
		{
			SwitchBtn( false );// btn_AutoEditのみ対象外
		}

		// デッキのパラメータを表示
		SetDispDeck( m_DeckType );
	}
	
	/**
	 * 更新.
	 * 
	 * @note  保持しているイベントに対し、内容に沿った処理を行う.
	 */
	public override IEditExecute.EExecResult Update( EventNoticer eventer )
	{
		// An open popup swallows every event, and a pending return exits the scene before any tap
		// is handled.
		if( m_bExecutePopup ){ return IEditExecute.EExecResult.eRetEmpty; }
		if( isReturn ){ return IEditExecute.EExecResult.eRetExitScene; }
		
		switch( eventer.TapBtn )
		{
		case EventNoticer.ESwitch.eTopStatus:
			// The status toggle is ignored while the panel sits more than 1 unit away from x = 0,
			// as it does during a sideways slide.
			if( Mathf.Abs( m_topUI.GetEditExecTopUIlocalPosition().x ) > 1.0f ) { return IEditExecute.EExecResult.eRetEmpty; }

			// 開いた状態から開閉ボタンを押下したので、状態を閉じる
			m_iDispParam = ~m_iDispParam;
			SwitchDispStatus( this.isDispParam );
			break;

		case EventNoticer.ESwitch.eCardChange:
		case EventNoticer.ESwitch.eEquipChange:
			SwitchChangeEditMode( eventer.TapBtn );
			break;

		case EventNoticer.ESwitch.eTopAutoEdit:
			OpenAutoEditPopup();
			break;

		case EventNoticer.ESwitch.eTopDetail:
			// A slot at or past the deck's card count holds no card, so only the cursor moves.
			if( !IsEnableDeckIdx( eventer.DeckIdx ) )
			{
				// 本処理時はカード未設定状態なので詳細確認は無い
				EditTopCard.ShowCursor( eventer.DeckIdx );
				return IEditExecute.EExecResult.eRetEmpty;
			}

			GameObject.Find( "SceneDeckEdit" ).transform.GetComponent<SceneDeckEdit>().setDatailOpenFlag( true );

			// 現在設定カードを取得して詳細モードに移行
			if( eventer.DeckIdx != DeckInfo.InvalidId )
			{
				// The index is kept for Close and used to pick the card from the deck matching the
				// current deck type.
				m_iSelectedCard = (int)eventer.DeckIdx;
				PlayerDeckInfo deck = GameMng.Inst.PlayerInfo.Deck;
				
				if( m_DeckType == PlayerDeckInfo.EDeckType.eField )
				{
					ExecContext.DetailCard = deck.FieldDeck.GetCardByIdx( m_iSelectedCard );
				}
				else
				{
					ExecContext.DetailCard = deck.ArenaDeck.GetCardByIdx( m_iSelectedCard );
				}

				// カード詳細モードへ遷移せよ
				return IEditExecute.EExecResult.eRetModeDetail;
			}
			break;
			
		case EventNoticer.ESwitch.eTopChange:
			m_ActiveCard = -1;
			m_iSelectedCard = (int)eventer.DeckIdx;
			
			// Any marked swap slot is dropped and the chosen slot is kept for Close to pass to
			// edit mode.
			return IEditExecute.EExecResult.eRetModeEdit;
			
		case EventNoticer.ESwitch.eTopSetActive:
			// Two taps swap cards: the first tap marks a slot, tapping it again unmarks it, and
			// tapping another slot swaps the two; e.g. slot 2 marked then slot 5 tapped calls
			// SwapCard(5, 2), clears the mark and redraws.
			if( !IsEnableDeckIdx(eventer.DeckIdx) ) { return IEditExecute.EExecResult.eRetEmpty; }

			// 操作したいカードがすでにアクティブになっていれば解除.
			if( m_ActiveCard == (int)eventer.DeckIdx )
			{
				m_ActiveCard = -1;
			}
			// アクティブなカードがなければアクティブカードを設定.
			else if( m_ActiveCard == -1 )
			{
				m_ActiveCard = (int)eventer.DeckIdx;
			}
			// アクティブなカードが存在したらカード入替.
			else
			{
				DeckInfo deck = GameMng.Inst.PlayerInfo.Deck.GetDeckByType( m_DeckType );
				deck.SwapCard( (int)eventer.DeckIdx, m_ActiveCard );
				deck.UpdateDeck();

				// The swapped deck is stored back on the player before the redraw reads it.
				GameMng.Inst.PlayerInfo.Deck.SetDeckByType( m_DeckType, deck );
				
				m_ActiveCard = -1;
				SetDispDeck( m_DeckType, true );
			}

			// Markers are refreshed in all three cases so the highlight always follows
			// m_ActiveCard.
			SwitchDispActiveCard();
			break;

		case EventNoticer.ESwitch.eTopRemove:
			if( !IsEnableDeckIdx(eventer.DeckIdx) ) { return IEditExecute.EExecResult.eRetEmpty; }

			m_ActiveCard = -1;
			DeckInfo deckObj = GameMng.Inst.PlayerInfo.Deck.GetDeckByType( m_DeckType );
			// The redraw passes anim false because the deck type has not changed, so the name
			// animation is skipped.
			deckObj.RemoveCardByIndex( (int)eventer.DeckIdx );
			SetDispDeck( m_DeckType, false );
			break;

		default:
			break;
		}
		
		return IEditExecute.EExecResult.eRetEmpty;
	}
	
	/// <summary>
	/// 本モードから次のモードへ移行する際に呼ばれる.
	/// </summary>
	public override void Close()
	{
		// Buttons move to x = 800 before the mode leaves.
		SwitchDispBtn( false );

		// 編集クラスのトランジションを起動する必要がある場合は
		// 次のモードをみて必要な処理を行う
		switch( this.NextType )
		{
		case IEditExecute.EExecType.eTypeEdit:
			m_topUI.SetMoveAnim( EditExecTopUI.EMoveDirection.eUp );
			break;
		case IEditExecute.EExecType.eTypeDetail:
			m_topUI.gameObject.SetActive( false );
			break;
		}

		// 切り替えたデッキタイプとカードインデックスを登録
		ExecContext.DeckType = m_DeckType == PlayerDeckInfo.EDeckType.eField ?
								PlayerDeckInfo.EDeckType.eField : PlayerDeckInfo.EDeckType.eArena;
		// Deck type and selected slot go into the shared context so the next mode works on the
		// same deck and card.
		ExecContext.DeckIdx = m_iSelectedCard;
	}
	#endregion
	
	
	#region ユーティリティメソッド
	/**
	 * 入力されたデッキインデックスが、現在のデッキ設定に従い有効かどうかを判定する.
	 * 
	 * @param[in]  deckIdx  デッキインデックス
	 * @retval     true    有効
	 * @retval     false   無効
	 */
	private bool IsEnableDeckIdx( uint deckIdx )
	{
		PlayerDeckInfo deckInfo = GameMng.Inst.PlayerInfo.Deck;

		int max = (m_DeckType == PlayerDeckInfo.EDeckType.eField)
					? deckInfo.FieldDeck.DeckNum : deckInfo.ArenaDeck.DeckNum;
		// A slot is valid only below the current deck's card count; e.g. with DeckNum 3, indices 0
		// to 2 pass and 3 fails.
		if( deckIdx >= max ) { return false; }

		return true;
	}


	/**
	 * オートエディットボタンの有効無効を設定する.
	 */
	private void SetTutorialAutoEnable()
	{
		// チュートリアル中のみ
		if( !TutorialMng.Inst.IsEnd )
		{
			// Called right after the popup opens, so during the tutorial the auto button and the
			// sort icon are disabled.
			GameObject objBtn = GameObject.Find( "btn_Auto" );

			// ボタン無効
			this.SwitchBoxCollider( objBtn, false );
		
			// ソートボタン無効化
			GameMng.Inst.ThisScene<SceneDeckEdit>().InvalidSortIcon();
		}
	}

	private void OpenRecommandedWindow( DeckInfo prev, DeckInfo next )
	{
		m_bExecutePopup = true;
		UIAutoEdit wnd = UIAutoEdit.Open( new ParamSub(prev), new ParamSub(next) );

		// OK replaces the current deck with the suggestion and flags it for update;
		// Tutorial_EditEnd runs before the redraw, so IsExecEdit is already set and SetCards goes
		// on to the average and textures.
		wnd.DidOk += () => {

			// OKボタンが押下されたら置換
			if( m_DeckType == PlayerDeckInfo.EDeckType.eField )
			{
				GameMng.Inst.PlayerInfo.Deck.FieldDeck = next;
				GameMng.Inst.PlayerInfo.Deck.FieldDeck.isUpdate = true;
			}
			else
			{
				GameMng.Inst.PlayerInfo.Deck.ArenaDeck = next;
				GameMng.Inst.PlayerInfo.Deck.ArenaDeck.isUpdate = true;
			}
			
			// チュートリアル編
			Tutorial_EditEnd();

			// 表示更新
			SetDispDeck( m_DeckType );
			wnd.Dispose();
			m_bExecutePopup = false;
		};

		// No leaves the deck untouched and only closes the popup.
		wnd.DidNo += () => {

			// キャンセル
			wnd.Dispose();
			m_bExecutePopup = false;
		};

		// 処理切り替え
		SetTutorialAutoEnable();
		return;
	}

	private void OpenAutoEditPopup()
	{
		// チュートリアル
		DeckInfo next = null;
		// Field suggestions depend only on whether the tutorial is done; arena suggestions go
		// through the checks below in order, and the first match opens the popup.
		if( m_DeckType == PlayerDeckInfo.EDeckType.eField )
		{
			if( !TutorialMng.Inst.IsEnd ){ next = m_Editor.GetDeck( DeckAutoEditor.EDeckType.eTutorial ); }
			else							{ next = m_Editor.GetDeck( DeckAutoEditor.EDeckType.eField ); }
			OpenRecommandedWindow( GameMng.Inst.PlayerInfo.Deck.FieldDeck, next );
			return;
		}

		// 闘技場：初級
		if( GameMng.Inst.ColosseumMng.GetLeagueNum() == 0 )
		{
			next = m_Editor.GetDeck( DeckAutoEditor.EDeckType.eField );
			OpenRecommandedWindow( GameMng.Inst.PlayerInfo.Deck.ArenaDeck, next );
			return;
		}

		// ルール確認前
		if( TutorialMng.Inst.IsEnd && !GameMng.Inst.ColosseumMng.isRuleActive )
		{
			next = m_Editor.GetDeck( DeckAutoEditor.EDeckType.eField );
			OpenRecommandedWindow( GameMng.Inst.PlayerInfo.Deck.ArenaDeck, next );
			return;
		}

		// 決定済
		if( GameMng.Inst.ColosseumMng.IsEntry() )
		{
			// With an entry already made, the suggestion follows the joined league.
			ColosseumLeagueInfo joinLeague = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
			next = m_Editor.GetDeck( joinLeague );
			OpenRecommandedWindow( GameMng.Inst.PlayerInfo.Deck.ArenaDeck, next );
			return;
		}

		// 初級案内
		UIColosseumTypeWnd col_wnd = UIColosseumTypeWnd.Open();

		// デッキ初級
		col_wnd.DidBeginner += () =>
		{
			if( !TutorialMng.Inst.IsEnd ){ next = m_Editor.GetDeck( DeckAutoEditor.EDeckType.eTutorial ); }
			else						 { next = m_Editor.GetDeck( ColosseumDefine.ELeague.eBeginner1 ); }
			OpenRecommandedWindow( GameMng.Inst.PlayerInfo.Deck.ArenaDeck, next );
		};
		
		// デッキタップ
		col_wnd.DidTap = ( ColosseumDefine.ELeague deckType ) =>
		{
			next = m_Editor.GetDeck( deckType );
			OpenRecommandedWindow( GameMng.Inst.PlayerInfo.Deck.ArenaDeck, next );
		};

		// 特殊対応
		col_wnd.SingleLeagueSettings();
		return;
	}

	/**
	 * チュートリアルで使う編集終了時の処理.
	 */
	private void Tutorial_EditEnd()
	{
		// チュートリアル展開時以外
		if( TutorialMng.Inst.IsEnd ){ return; }

		// ガイドアニメ
		UIInfobar.SetBtnValid( true );
		// From here on SetCards no longer stops early in the tutorial, because IsExecEdit is set
		// below.
		UITutorialReturnIcon.Create();
		TutorialMng.Inst.Colosseum.Done();
		
		// 復帰時は異なる処理をする
		GameMng.Inst.ThisScene<SceneDeckEdit>().IsExecEdit = true;
	}

	/**
	 * X位置サポート
	 */
    private Vector3 SetX( Vector3 baseVec, float fX )
    {
        // Keeps y and z and replaces only x.
        return new Vector3( fX, baseVec.y, baseVec.z );
    }
	/**
	 * モードによるボタン表示変更可否処理.
	 */
    private void SwitchDispBtn( bool bDisp )
    {
		float fPosX = 0.0f;
        if( bDisp )
        {
            // 400 is the shown position; 800 moves the buttons off to the side.
            fPosX = 400.0f;
        }
        else
        {
            fPosX = 800.0f;
        }
        
        // UI関連は初期位置が固定で画面して移動が確定しているので
        // 移動先を100px刻みにする
        // トランジションを使わず、ポジションをsetで直接操作している理由は
        // 即時に反映したかったから(^_^;)
        GameObject buttonObj = null;
        
        // btn_Auto and btn_Status are used without a null check, so both must exist whenever this
        // runs; the other buttons are optional.
        buttonObj = GameObject.Find( "btn_Auto" ); 
        buttonObj.transform.localPosition = SetX( buttonObj.transform.localPosition, fPosX );

        buttonObj = GameObject.Find( "btn_Colosseum" );
        if( buttonObj != null )
        {
            buttonObj.transform.localPosition = SetX( buttonObj.transform.localPosition, fPosX );
        }
        
        buttonObj = GameObject.Find( "btn_Field" );
        if( buttonObj != null )
        {
            buttonObj.transform.localPosition = SetX( buttonObj.transform.localPosition, fPosX );
        }
        
        buttonObj = GameObject.Find( "btnActive_Colosseum" );
        if( buttonObj != null )
        {
            buttonObj.transform.localPosition = SetX( buttonObj.transform.localPosition, fPosX );
        }

        buttonObj = GameObject.Find( "btnActive_Field" );
        if( buttonObj != null )
        {
            buttonObj.transform.localPosition = SetX( buttonObj.transform.localPosition, fPosX );
        }
        
        buttonObj = GameObject.Find( "btn_CardChange" ); 
        if( buttonObj != null )
        {
            buttonObj.transform.localPosition = SetX( buttonObj.transform.localPosition, fPosX );
        }

        buttonObj = GameObject.Find( "btn_GearEquip" ); 
        if( buttonObj != null )
        {
            buttonObj.transform.localPosition = SetX( buttonObj.transform.localPosition, fPosX );
        }

        buttonObj = GameObject.Find( "btn_Status" );
        buttonObj.transform.localPosition = SetX( buttonObj.transform.localPosition, fPosX );
    }
    
    
	/**
	 * カードのステータス表示を切り替える.
	 */
    private void SwitchDispStatus( bool bDisp )
    {
		// Searches everything under the mode object, so every EditTopCard below it is updated, not
		// only the slots held in m_cardUIList.
		EditTopCard[] cardArray = ModeObject.transform.GetComponentsInChildren< EditTopCard >();

		foreach ( EditTopCard card in cardArray )
		{
			card.DispCardParam( bDisp );
		}
	}
	
	/**
	 * 装備・解説メニューの切り替え処理.
	 */
	private void SwitchChangeEditMode( EventNoticer.ESwitch tapButton )
	{
		// 切り替えボタン変更
		if( tapButton == EventNoticer.ESwitch.eCardChange )
		{
			m_EquipButtonObj.SetActive( true );
			m_CardButtonObj.SetActive( false );
		}
		else if( tapButton == EventNoticer.ESwitch.eEquipChange )
		{
			m_EquipButtonObj.SetActive( false );
			m_CardButtonObj.SetActive( true );
		}
		
		// カードUIのバーコード表示を切り替える
		EditTopCard[] cardArray = ModeObject.transform.GetComponentsInChildren< EditTopCard >();
		
		foreach ( EditTopCard card in cardArray )
		{
			card.ChangeEditMode();
		}

		// The cursor is set once for all cards after each card has switched its display.
		EditTopCard.SetCursor( tapButton );
	}

	/**
	 * デッキ毎のカラーを切り替える.
	 */
	private void SetFrameColor( PlayerDeckInfo.EDeckType deckMode )
	{
		// Any deck type other than arena gets the field color.
		EditTopCard.EDeckColor deckColor = EditTopCard.EDeckColor.eField;

		if( deckMode == PlayerDeckInfo.EDeckType.eArena )
		{
			deckColor = EditTopCard.EDeckColor.eColosseum;
		}
		
		EditTopCard[] cardArray = ModeObject.transform.GetComponentsInChildren< EditTopCard >();
		
		foreach ( EditTopCard card in cardArray )
		{
			card.SetDeckColor( deckColor );
		}
	}

	/**
	 * カードUIにデッキインスタンス上のカード情報を反映する.
	 * 
	 * @param[in]  deckMode  反映先デッキ
	 */
	private void SetCards( PlayerDeckInfo.EDeckType deckMode )
	{
		// デッキ管理インスタンス取得
		PlayerDeckInfo deckInfo = AppMng.Inst.GameMng.PlayerInfo.Deck;
		
		// Any type other than field is read from the arena deck.
		DeckInfo deck = ( deckMode == PlayerDeckInfo.EDeckType.eField )
							? deckInfo.FieldDeck : deckInfo.ArenaDeck;

		switch( deckMode )
		{
		case PlayerDeckInfo.EDeckType.eField:
			m_topUI.ChangeAttackAverageLabelDisp( PlayerDeckInfo.EDeckType.eField );
			break;
		case PlayerDeckInfo.EDeckType.eArena:
			m_topUI.ChangeAttackAverageLabelDisp( PlayerDeckInfo.EDeckType.eArena );
			break;
		}

		GameObject cardObj;
		for( int cnt = 0; cnt < DeckInfo.Capacity; cnt++ )
		{
			cardObj = ModeObject.transform.FindChild( GetCardObjName(cnt) ).gameObject;
			// Each slot takes its card index from the deck; InvalidId clears the slot.
			SetDeckCardParam( deck.CardIdx[ cnt ], cardObj );
		}

		// チュートリアル時のデッキ変更は
		// デッキダイアログ表示状態の場合のみ裏テクスチャを切り替える
		if( !TutorialMng.Inst.IsEnd && !GameMng.Inst.ThisScene<SceneDeckEdit>().IsExecEdit ){ return; }

		// デッキの平均攻撃力を表示
		switch( deckMode )
		{
		case PlayerDeckInfo.EDeckType.eField:
			m_topUI.SetAttackAverage( PlayerDeckInfo.EDeckType.eField, deck.GetDeckAttackAverage() );
			break;
		case PlayerDeckInfo.EDeckType.eArena:
			m_topUI.SetAttackAverage( PlayerDeckInfo.EDeckType.eArena, deck.GetDeckAttackAverage() );
			break;
		}

		// Reached only outside the tutorial or once IsExecEdit is set; otherwise the return above
		// skips both the average and the card textures.
		SetTexture( deck );
	}
	
	
	private void SetTexture( DeckInfo deck )
	{
		GameObject texObj = null;
		for( int i = 0; i < DeckInfo.Capacity; i++ )
		{
			texObj = ModeObject.transform.FindChild( GetCardObjName(i) + "/card_btn" ).gameObject;
		
			// An empty slot gets a null atlas for its background.
			if( deck.CardIdx[i] == DeckInfo.InvalidId )
			{
				texObj.GetComponent< EditCardTex >().SetAtlasToBackground( null );
				continue;
			}

			// The texture path and sprite name come from the card's BaseCardID, not from its deck
			// index.
			int ano = GameMng.Inst.PlayerInfo.Card.GetCardByIdx( deck.CardIdx[i] ).BaseCardID;

			string ResCardPath = CardResources.GetPrefabPath(ano);

			texObj.GetComponent< EditCardTex >().LoadToSetAtlas( CardResourceDefine.ESpriteType.eSmall, ResCardPath );
			texObj.GetComponent< EditCardTex >().SetSpriteTargetToBackground( CardResources.GetResourceData(ano).GetSlicedName(CardResourceDefine.ESpriteType.eSmall) );

		}
	}
	
	private void SetDeckCardParam( int cardIdx, GameObject objCard )
	{
		EditTopCard cardUI = objCard.GetComponent< EditTopCard >();
		// 空欄に見えるオブジェクトでパラメータクリア
		if( cardIdx == DeckInfo.InvalidId )
		{
			cardUI.UpdateCard( null, m_DeckType );
			return;
		}
		
		CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByIdx( cardIdx );
		
		cardUI.UpdateCard( card, m_DeckType );
	}
	
	/**
	 * デッキボタンの見た目調整.
	 * 上画面と下画面の背景テクスチャも切り替える.
	 * 
	 * @param[in]  deckMode  切り替え先デッキ
	 */
	private void SetButtonState( PlayerDeckInfo.EDeckType deckMode )
	{
		
		GameObject obj = GameObject.Find("root").gameObject;
		SetSwitchBtnColor( obj, "Field"	 ,		deckMode == PlayerDeckInfo.EDeckType.eField );
		SetSwitchBtnColor( obj, "Colosseum", deckMode == PlayerDeckInfo.EDeckType.eArena );
	}

	private void SetSwitchBtnColor( GameObject root, string objName, bool bActive )
	{
		// Each deck has a normal and an active button under btn_base; exactly one of the pair is
		// shown.
		Transform normal = root.transform.FindChild( "btn_base/btn_" + objName );
		Transform active = root.transform.FindChild( "btn_base/btnActive_" + objName );
		
		if( bActive )
		{
			normal.gameObject.SetActive( false );
			active.gameObject.SetActive( true );
		}
		else
		{
			normal.gameObject.SetActive( true );
			active.gameObject.SetActive( false );
		}
		normal.GetComponent<UIButtonScale>().Stop();
	}
	
	/**
	 * デッキ名表示の切り替え(アニメ付)
	 */
	private void SetDeckLabelAnim( PlayerDeckInfo.EDeckType deckMode )
	{
		switch( deckMode )
		{
		case PlayerDeckInfo.EDeckType.eField:
			m_topUI.SetDeckLabel( PlayerDeckInfo.EDeckType.eField );
			break;
		case PlayerDeckInfo.EDeckType.eArena:
			m_topUI.SetDeckLabel( PlayerDeckInfo.EDeckType.eArena );
			break;
		}
	}

	/**
	 * ボタン・アイコンの切り替え、下画面テクスチャ切り替え、上画面デッキ名切り替えのアニメを開始する.
	 * 
	 * @param[in]  deckMode  切り替え先となるデッキ
	 * @param[in]  anim      デッキ名切り替えアニメを行うか
	 */
	private void SetDispDeck( PlayerDeckInfo.EDeckType deckMode, bool anim = true )
	{
		// ボタン関連
		SetButtonState( deckMode );

		// 枠表示を切り替える
		SetFrameColor( deckMode );
		
		// カード情報をデッキ情報から更新
		SetCards( deckMode );
		
		// ステータス表示
		SwitchDispStatus( this.isDispParam );

		// アクティブカード表示
		SwitchDispActiveCard();

		// デッキ名表示
		if( anim )
		{
			// Deck name animation runs only when anim is true, which is the default.
			SetDeckLabelAnim( deckMode );
		}

		// ガベージコレクション　呼び出して解放
		System.GC.Collect( 1 );
	}

	/**
	 * ボタン関連の有効無効切り替え制御
	 */
	private void SwitchBtn( bool bEnable )
	{
		GameObject obj;

		for( int cnt = 0; cnt < DeckInfo.Capacity; cnt++ )
		{
			obj = ModeObject.transform.FindChild( GetCardObjName(cnt) ).gameObject;
			SwitchBoxCollider( obj.transform.FindChild("Button").gameObject, bEnable );
		}

		obj = GameObject.Find( "btn_base/btn_Auto"		)	.gameObject;	
		// The auto button is enabled whatever bEnable is.
		this.SwitchBoxCollider( obj, true );

		obj = GameObject.Find( "btn_base/btn_Colosseum"		)	.gameObject;	
		this.SwitchBoxCollider( obj, bEnable );

		obj = GameObject.Find( "btn_base/btn_Field"			)	.gameObject;	
		this.SwitchBoxCollider( obj, bEnable );

		obj = GameObject.Find( "btn_base/btn_Status"		)	.gameObject;	
		this.SwitchBoxCollider( obj, bEnable );

		obj = GameObject.Find( "btn_base/btn_GearEquip"		)	.gameObject;	
		this.SwitchBoxCollider( obj, bEnable );
	}
	
	private string GetCardObjName( int no )
	{
		return "Card" + no;
	}

	// ボタンのスケール 切り替え

	private Vector3 GetScale( bool bActive )
	{
		return bActive ? new Vector3( 1.08f, 1.08f, 1.08f ) : new Vector3( 0.9f, 0.9f, 0.9f );
	}

	// ボタンカラー 切り替え
	private Color GetColor( bool bActive )
	{
		return bActive ? new Color( 1.0f, 1.0f, 1.0f, 1.0f ) : new Color( 0.5f, 0.5f, 0.5f, 1.0f );
	}
	
	 /// <summary>
	 /// Boxコライダーのオン・オフ切り替え.
	 /// </summary>
	private void SwitchBoxCollider( GameObject obj, bool bEnable )
	{
		obj.GetComponent<BoxCollider>().enabled = bEnable;
	}


	/**
	 * デッキフィールドのタップイベント.
	 */
	public void onDeckField()
	{
		if( this.isReturn || m_bExecutePopup ){ return; }

		m_DeckType = PlayerDeckInfo.EDeckType.eField;
		// Switching deck clears any marked slot before the redraw.
		m_ActiveCard = -1;
		SetDispDeck( m_DeckType );
	}
	/**
	 * デッキ闘技場のタップイベント.
	 */
	public void onDeckColosseum()
	{
		if( this.isReturn || m_bExecutePopup ){ return; }

		m_DeckType = PlayerDeckInfo.EDeckType.eArena;
		// Same reset as for the field deck, for the same reason.
		m_ActiveCard = -1;
		SetDispDeck( m_DeckType );
	}

	/**
	 * デッキタイプ取得.
	 */
	public PlayerDeckInfo.EDeckType GetDeckType()
	{
		return m_DeckType;
	}

	/**
	 * アクティブなカードのカードセット表示をオンオフする.
	 */
	private void SwitchDispActiveCard()
	{
		EditTopCard[] cardArray = ModeObject.transform.GetComponentsInChildren<EditTopCard>();
		// Counts cards in child search order and shows the marker only on the one whose position
		// equals m_ActiveCard; -1 matches none, so all markers hide.
		int m_NowActiveCard = 0;
		foreach( EditTopCard card in cardArray )
		{
			if( m_NowActiveCard == m_ActiveCard ) card.DispActiveMarker( true );
			else card.DispActiveMarker( false );
			m_NowActiveCard++;
		}
	}

	#endregion
}
