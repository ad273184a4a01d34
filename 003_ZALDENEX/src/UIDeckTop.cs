/*
 * Drives the deck-organize top screen. Init stores the parent's callbacks and builds a
 * UIDeckTopModel from the deck list and focus index. It then opens the top menu and sets up the
 * info and card views with this class's handlers, so user actions in them come back here, change
 * the model's focus deck and go on to the parent callbacks. When the card list stops scrolling,
 * the focus index changes and the views and menu are refreshed from it. The tutorial runs as a
 * coroutine that waits on m_IsEvent; after Dispose the views, model and menu are null, so the
 * public methods must not be called.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDeckTop : MonoBehaviour
{
	//============================
	//
	//	<<< Definition >>>
	//
	//============================
	/// <summary>
	/// カードモードの状態
	/// </summary>
	public enum EEditMode
	{
		/// <summary>
		/// Sent to the parent with each button click to say which layer is being edited;
		/// UIDeckTopMenuOtherView switches between these two values.
		/// </summary>
		eCard = 0,
		eEquip,
	}


	//============================
	//
	//	<<< Field >>>
	//
	//============================
	[SerializeField] UIDeckTopView _View = null;
	[SerializeField] UIDeckTopInfoView _InfoView = null;
	[SerializeField] TweenPosition _TweenPos = null;
	[SerializeField] TweenAlpha[] _TweenAlpha = null;

	/// <summary>
	/// The first slide-in starts here, 100 units left of the resting origin.
	/// </summary>
	readonly Vector3 INIT_POS = new Vector3( -100f, 0f, 0f );
	/// <summary>
	/// Target for entering edit mode: the panel moves from the origin to 800 units up.
	/// </summary>
	readonly Vector3 MOVE_UP_POS = new Vector3( 0f, 800f, 0f );
	/// <summary>
	/// Start point for leaving edit mode: the panel moves from 800 units up back to the origin.
	/// </summary>
	readonly Vector3 MOVE_DOWN_POS = new Vector3( 0f, 800f, 0f );


	/// <summary>
	/// Replaced in Init by UIDeckTopModel.Instantiate; it holds the deck list and the focus index,
	/// and every handler reads the focus deck from it.
	/// </summary>
	UIDeckTopModel _Model = new UIDeckTopModel();		// モデル

	/// <summary>
	/// True while the league or auto-edit dialog is open, so OnAutoEdit ignores further presses
	/// instead of opening another dialog.
	/// </summary>
	bool m_IsOpenDialog = false;
	/// <summary>
	/// Wait flag for ExecTutorial: true while a tutorial step is pending. The event dialog's close
	/// callback in StartEvent clears it, and so does a confirmed auto-edit in ShowAutoEdit.
	/// </summary>
	bool m_IsEvent = false;
	System.Action<PlayerDeckInfo.EDeckType,int> m_DidDeckSet = null;
	System.Action<int,string> m_DidEditDeckName = null;
	System.Action<int,DeckInfo> m_DidAutoEdit = null;
	System.Action<DeckInfo> m_DidUpdateDeck = null;
	System.Action<CardInfo> m_DidDetail = null;
	System.Action<int,DeckInfo,EEditMode> m_DidButtonClick = null;
	/// <summary>
	/// Set by ShowTutorial and called once at the end of ExecTutorial.
	/// </summary>
	System.Action m_DidTutorialEnd = null;

	UIDeckTopMenu m_TopMenuCtrl = null;

	/// <summary>
	/// Created in InitTutorial only while the tutorial is unfinished, otherwise it stays null; only
	/// the arena tutorial path shows it.
	/// </summary>
	GameObject m_TutorialSlideArrow	= null;

	//============================
	//
	//	<<< Method >>>
	//
	//============================
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(
			List<DeckInfo> deckList,			// デッキリスト情報
			int focusIndex,						// デフォルト表示デッキ
			System.Action<PlayerDeckInfo.EDeckType,int> didDeckSet,		// ボタン:デッキ編成 コールバック
			System.Action<int,string> didEditDeckName,	// デッキ名の編集が終了
			System.Action<int,DeckInfo> didAutoEdit,	// 自動編成終了
			System.Action<DeckInfo> didUpdateDeck,		// 自分のデッキの状態を保存
			System.Action<bool> didLockOpration,
			System.Action<CardInfo> didDetail,			// 詳細表示
			System.Action<int,DeckInfo,EEditMode> didButtonClick	// ボタンクリック
			)
	{
		// コールバック
		this.m_DidDeckSet = didDeckSet;
		this.m_DidEditDeckName = didEditDeckName;
		this.m_DidAutoEdit = didAutoEdit;
		this.m_DidUpdateDeck = didUpdateDeck;
		this.m_DidDetail = didDetail;
		this.m_DidButtonClick = didButtonClick;

		// Tweens are switched off first so nothing animates until PlayFirstTween sets them up. The
		// model is created next because the menu and both views read their indices and deck lists
		// from it.
		InitTween();

		// モデルを作成
		_Model = UIDeckTopModel.Instantiate( focusIndex, deckList );

		// UIメニュー部分を作成
		this.m_TopMenuCtrl = UIDeckTopMenu.Open(
				_Model.GetFieldIndex(),
				_Model.GetArenaIndex(),
				OnDeckSet,
				this.OnDisplayCardParameter,
				this.OnChangeEditMode,
				this.OnAutoEdit );

		// デッキ情報の初期化
		_InfoView.Init(
				_Model.GetFocusDeck(),
				_Model.GetTutorialType(),
				didLockOpration,
				OnNameEdit);

		// カード表示の初期化
		_View.Init(
				_Model.GetDisplayDeckList(),
				focusIndex,
				this._Model.MaxDeck,
				this.OnUpdateScrollView,
				OnDetail,
				OnSwapCard,
				OnRemoveCard,
				OnButtonClick );

		// Runs last because it reads the tutorial type from the model and tells the card view,
		// which must already be set up, which tutorial card to show.
		this.InitTutorial();
	}


	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		// Callbacks are cleared first, so any handler still triggered during teardown skips the
		// parent call.
		this.m_DidDeckSet = null;
		this.m_DidEditDeckName = null;
		this.m_DidAutoEdit = null;
		this.m_DidUpdateDeck = null;
		this.m_DidDetail = null;
		this.m_DidButtonClick = null;
		this.m_DidTutorialEnd = null;

		if( _View != null )
		{
			_View.Dispose();
			_View = null;
		}

		if( _Model != null )
		{
			_Model.Dispose();
			_Model = null;
		}

		if( _InfoView != null )
		{
			_InfoView.Dispose();
			_InfoView = null;
		}

		if( m_TopMenuCtrl != null ){
			m_TopMenuCtrl.Dispose();
			m_TopMenuCtrl = null;
		}
		m_TutorialSlideArrow = null;
	}


	/// <summary>
	/// 最初のトゥイーン動作
	/// </summary>
	public void PlayFirstTween( bool isEquip )
	{
		// The panel is snapped to the start point before playing, so the slide begins from there
		// rather than from wherever it was.
		_TweenPos.transform.localPosition = INIT_POS;

		// Position移動
		_TweenPos.from = INIT_POS;
		_TweenPos.to = Vector3.zero;
		_TweenPos.delay = 0f;
		_TweenPos.duration = 0.5f;
		_TweenPos.eventReceiver = gameObject;
		// When the slide ends, the tweener calls OnFinishedTween on this object, which then starts
		// the card view's own first tween.
		_TweenPos.callWhenFinished = "OnFinishedTween";
		_TweenPos.enabled = true;
		// The tweener is rewound to its start only when isEquip is true.
		if( isEquip == true )
			_TweenPos.Reset();
		_TweenPos.Play(true);

		foreach( TweenAlpha tween in _TweenAlpha )
		{
			// アルファ
			tween.from = 0.4f;
			tween.to = 1f;
			tween.delay = 0f;
			tween.duration = 0.5f;
			tween.enabled = true;
			if( isEquip == true )
				tween.Reset();
			tween.Play(true);
		}

		// The menu is a separate object and plays its own matching first tween.
		this.m_TopMenuCtrl.PlayFirstTweenPosition( isEquip );
	}

	/// <summary>
	/// 編集モードへのトゥイーン動作
	/// </summary>
	public void PlayTweenEditPosition( bool isEditMode )
	{
		// Entering edit mode moves up over 0.9 s after a 0.2 s delay and clears the card
		// selection; leaving moves back down over 0.8 s with no delay.
		if( isEditMode )
		{
			// Position移動
			_TweenPos.method = UITweener.Method.EaseOut;
			_TweenPos.from = Vector3.zero;
			_TweenPos.to = MOVE_UP_POS;
			_TweenPos.delay = 0.2f;
			_TweenPos.duration = 0.9f;
			_TweenPos.steeperCurves = false;

			this._View.ResetSelected();
		}
		else
		{
			// Position移動
			_TweenPos.method = UITweener.Method.EaseOut;
			_TweenPos.from = MOVE_DOWN_POS;
			_TweenPos.to = Vector3.zero;
			_TweenPos.delay = 0f;
			_TweenPos.duration = 0.8f;
			_TweenPos.steeperCurves = false;
		}

		_TweenPos.enabled = true;
		// From and to change on each call, so the tweener is rewound to play the whole new path.
		_TweenPos.Reset();
		_TweenPos.Play(true);

		this.m_TopMenuCtrl.PlayTweenEditPosition( isEditMode );
	}

	/// <summary>
	/// 表示のオン/オフ
	/// </summary>
	public void SetDisplay( bool bDisplay )
	{
		// The menu is a separate object opened by UIDeckTopMenu.Open, so it must be shown or
		// hidden together with this one.
		this.gameObject.SetActive( bDisplay );
		this.m_TopMenuCtrl.gameObject.SetActive( bDisplay );
	}

	/// <summary>
	/// ボタンのEnabledを設定
	/// </summary>
	public void SetButtonEnabled( bool bEnabled )
	{
		this.m_TopMenuCtrl.SetButtonEnabled( bEnabled );
		_View.SetButtonEnabled( bEnabled );
		_InfoView.SetButtonEnabled( bEnabled );
	}

	/// <summary>
	/// 操作をロックする
	/// </summary>
	public void SetLockOpration( bool isLock )
	{
		// Unlike SetButtonEnabled, this also switches off dragging in the card view, so cards
		// can't be moved while locked.
		m_TopMenuCtrl.SetButtonEnabled( !isLock );
		_View.SetButtonEnabled( !isLock );
		_View.SetEnabledDrag( !isLock );
		_InfoView.SetButtonEnabled( !isLock );
	}

	/// <summary>
	/// デッキリスト更新
	/// </summary>
	public void UpdateDeckList( int fieldIndex, int arenaIndex, List<DeckInfo> deckList,bool isViewUpdate = false, UIAtlas icon = null )
	{
		// The model and menu indices always update. The card and info views are redrawn only when
		// isViewUpdate is true; with false, the old cards stay on screen until the next scroll
		// stop redraws them.
		_Model.UpdateDeckList( deckList );
		m_TopMenuCtrl.UpdateDeckInfo( fieldIndex, arenaIndex );

		if( isViewUpdate == true )
		{
			_View.UpdateDeckInfo( _Model.GetDisplayDeckList (), icon );
			_InfoView.UpdateDeckInfo( _Model.GetFocusDeck(), true );
		}
	}

	public void ShowTutorial( System.Action didEnd ){
		m_DidTutorialEnd = didEnd;

		// m_DidTutorialEnd is set first because ExecTutorial calls it when it finishes.
		StartCoroutine ("ExecTutorial");
	}

	void InitTween()
	{
		_TweenPos.enabled = false;

		foreach( TweenAlpha tween in _TweenAlpha )
			tween.enabled = false;
	}

	public void InitTutorial(){

		// Once the tutorial is finished nothing is created, and m_TutorialSlideArrow stays null.
		if (TutorialMng.Inst.IsEnd) {
			return;
		}

		m_TutorialSlideArrow = GameObject.Instantiate( MCSceneAssets.Load("DeckOrganize/Tutorial/Icon_SlideArrow") as GameObject ) as GameObject;
		ParentChild.MakeParentChild( this.gameObject, m_TutorialSlideArrow );
		m_TutorialSlideArrow.SetActive (false);

		// The arena tutorial type gives index 0 and any other type gives -1; at the tutorial's end
		// the card view gets (true, -1).
		int n = this._Model.GetTutorialType () == UIDeckTopModel.ETutorial.eArena ? 0 : -1;
		this._View.DisplayTutorialCard (false,n);
	}

	IEnumerator ExecTutorial(){

		// Opens the current tutorial event and waits until its dialog closes.
		StartEvent();
		while( m_IsEvent == true )
			yield return null;

		if( _Model.GetTutorialType() == UIDeckTopModel.ETutorial.eField )
		{
			this._View.SetEnabledDrag(false);
			m_TopMenuCtrl.ShowFieldTutoral();
		}

		if( _Model.GetTutorialType() == UIDeckTopModel.ETutorial.eArena )
		{
			m_TutorialSlideArrow.SetActive (true);
			// Added with +=, so when the card view raises its tutorial end, the arrow hides and
			// the menu starts the arena tutorial.
			this._View._DidTutorialEnd += ()=>{
				m_TutorialSlideArrow.SetActive (false);
				m_TopMenuCtrl.ShowArenaTutoral();
			};
		}
		// Set again so the coroutine waits a second time. At this point the only clear left in
		// this class is the OK handler in ShowAutoEdit, so the tutorial ends once an auto-edit is
		// confirmed.
		m_IsEvent = true;

		while( m_IsEvent == true )
			yield return null;


		this._View.DisplayTutorialCard( true,-1 );
		if( m_DidTutorialEnd != null )
			m_DidTutorialEnd();

	}

	void StartEvent()
	{
		// Set before the dialog opens, so the wait loop can't run past before the close callback
		// clears it. The event ID is read before SetNextEvent moves the tutorial on.
		m_IsEvent = true;

		EventAccessor.Open( _Model.GetTutorialEventID(), () =>
			{
				m_IsEvent = false;
			});

		TutorialMng.Inst.SetNextEvent ();
	}

	//============================
	//
	//	<<< EventListener >>>
	//
	//============================
	/// <summary>
	/// デッキ名の編集が終了した
	/// </summary>
	void OnNameEdit( string deckName )
	{
		// 変わったことを親に通知
		if( this.m_DidEditDeckName != null )
			this.m_DidEditDeckName( _Model.GetFocusIndex(), deckName );
	}

	/// <summary>
	/// デッキをセットする
	/// </summary>
	void OnDeckSet( PlayerDeckInfo.EDeckType deckType )
	{
		// The menu passes only the deck type; the focused deck's index is added here.
		if( this.m_DidDeckSet != null )
			this.m_DidDeckSet( deckType, this._Model.GetFocusIndex () );
	}

	/// <summary>
	/// ステータスビューの表示を切り替える
	/// </summary>
	void OnDisplayCardParameter( bool bDisplay )
	{
		_View.DisplayCardParameter( bDisplay );
	}

	/// <summary>
	/// 編集モードを切り替えたい
	/// </summary>
	void OnChangeEditMode()
	{
		_View.ChangeEditMode();
	}

	/// <summary>
	/// 自動編成開始
	/// </summary>
	void OnAutoEdit()
	{
		// ダイアログ表示中は何もしない
		if( m_IsOpenDialog == true )
			return;

	
		// 自動編成は収録モードの場合、次の処理。フィールドモードは従来の動作。
		if( this._Model.IsAutoArenaDeck() == true ){
			// An arena auto-edit needs a league first, so it goes through ShowSelectArena.
			ShowSelectArena();
		}else{
			ShowAutoEdit( this._Model.GetAutoFieldDeck() );
		}
	}

	/// <summary>
	/// 詳細が要求された
	/// </summary>
	void OnDetail( int deckIdx )
	{
		// deckIdx is a card slot within the focus deck.
		CardInfo info = _Model.GetFocusDeck().GetCardByIdx( deckIdx );
		if( this.m_DidDetail != null )
			this.m_DidDetail( info );
	}

	/// <summary>
	/// カードのスワップ
	/// </summary>
	void OnSwapCard( int deckIndex1, int deckIndex2 )
	{
		// The focus deck is changed in place and then passed whole to the parent to save.
		DeckInfo deckInfo = _Model.GetFocusDeck();
		deckInfo.SwapCard( deckIndex1, deckIndex2 );

		if( this.m_DidUpdateDeck != null )
			this.m_DidUpdateDeck( deckInfo );
	}

	/// <summary>
	/// カードの削除
	/// </summary>
	void OnRemoveCard( int deckIndex )
	{
		DeckInfo deckInfo = _Model.GetFocusDeck();
		deckInfo.RemoveCardByIndex( deckIndex );

		if( this.m_DidUpdateDeck != null )
			this.m_DidUpdateDeck( deckInfo );
	}

	/// <summary>
	/// ボタンが押された
	/// </summary>
	void OnButtonClick( int cardNo, EEditMode mode )
	{
		if( this.m_DidButtonClick != null )
			this.m_DidButtonClick( cardNo, _Model.GetFocusDeck(), mode );
	}

	/// <summary>
	/// トゥイーンが終了した
	/// </summary>
	void OnFinishedTween()
	{
		// Called by the position tweener when the slide-in ends, so the card view's tween starts
		// only after it.
		this._View.PlayTweenFirstPosition();
	}

	/// <summary>
	/// リストが停止したイベント
	/// </summary>
	void OnUpdateScrollView( int focusIndex )
	{
		// The focus is set in the model first, because both views and the menu's switch buttons
		// read the newly focused deck from it.
		this._Model.SetFocusIndex( focusIndex );
		this._View.UpdateDeckInfo( this._Model.GetDisplayDeckList(), null );
		this._InfoView.UpdateDeckInfo( this._Model.GetFocusDeck() );
		if( this._Model.GetFocusDeck() != null ){
		}
		this.m_TopMenuCtrl.UpdateDeckSwitchButton( this._Model.IsField, this._Model.IsArena );
	}

	/// <summary>
	/// 予選ブロック選択
	/// </summary>
	void ShowSelectArena()
	{
		// When ColosseumMng reports an entry, no dialog opens and the deck is built with
		// ELeague.eNum; otherwise the league is picked in a dialog.
		if (GameMng.Inst.ColosseumMng.IsEntry ())
		{
			ShowAutoEdit(this._Model.GetAutoArenaDeck ( ColosseumDefine.ELeague.eNum));
		}
		else
		{
			this.m_IsOpenDialog = true;
			var colosseumTypeDialog = UIColosseumTypeWnd.Open();
			colosseumTypeDialog.DidTap = (ColosseumDefine.ELeague deckType) =>
			{
				this.ShowAutoEdit( this._Model.GetAutoArenaDeck( deckType ) );
				this.m_IsOpenDialog = false;
			};
			colosseumTypeDialog.DidClose = () => this.m_IsOpenDialog = false;
			// Only during the tutorial: a beginner choice builds an eBeginner1 deck, and
			// ShowAutoEdit then handles m_IsOpenDialog.
			if(!TutorialMng.Inst.IsEnd) colosseumTypeDialog.DidBeginner += () => ShowAutoEdit(this._Model.GetAutoArenaDeck(ColosseumDefine.ELeague.eBeginner1));

			colosseumTypeDialog.SingleLeagueSettings();
		}
	}

	/// <summary>
	/// 自動編成
	/// </summary>
	void ShowAutoEdit( DeckInfo autoDeck )
	{
		this.m_IsOpenDialog = true;
		// Shows the current focus deck next to the proposed deck.
		UIAutoEdit obj = UIAutoEdit.Open( new ParamSub(_Model.GetFocusDeck()), new ParamSub( autoDeck) );
		// OK sends the focus deck's Index and the proposed deck to the parent and clears
		// m_IsEvent, which ends ExecTutorial's second wait; No only closes the dialog and leaves
		// m_IsEvent as it was.
		obj.DidOk += () => {
			obj.Dispose ();
			this.m_IsOpenDialog = false;
			if( this.m_DidAutoEdit != null )
				this.m_DidAutoEdit( _Model.GetFocusDeck().Index, autoDeck );

			this.m_IsEvent = false;
		};
		obj.DidNo += () => {
			obj.Dispose ();
			this.m_IsOpenDialog = false;
		};
	}
}
