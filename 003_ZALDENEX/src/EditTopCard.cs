/*
 * Controls one card slot on the deck-edit top panel. Init records the slot number and deck type
 * and prepares the select marker, the mode animation and the equip icon. UpdateCard and
 * BackEditEquip refresh the shown parameters and equip icon from a CardInfo. EntrySelect,
 * EntryEdit, EntryRemove and EntryDetail forward the slot number to the scene's EventNoticer.
 * EntryEditEquip fades out to the equipment screen, and BackEditEquip restores the deck top on
 * return. A scroll past a threshold runs DragUpCardRoutine, which slides the card out, requests
 * its removal and replays the button colors of this slot and every later one.
 */
using UnityEngine;
using System.Collections;



/// <summary>
/// 上部：カード
/// 上部左部　カードイメージ
/// </summary>
public class EditTopCard : MonoBehaviour {

	/// <summary>
	/// デッキカード色指定
	/// </summary>
	public enum EDeckColor {
		eField,
		eColosseum,
	}



	/// <summary>
	/// --------- カード入れ替え処理とパラメータ関連 ---------
	/// <summary> 


	[SerializeField] UnityEngine.GameObject _Select_Obj;
	[SerializeField] UIButton  _UIButton_Btn;
	[SerializeField] UIButton _UIButton_CardBtn;
	[SerializeField] UIButton _UIButton_EquipBtn;
	[SerializeField] UISlicedSprite _SlicedLabelTex;
	[SerializeField] EditTopCardParam _EditTopCardParam;
	[SerializeField] EditTopChangeAnim _EditTopChangeAnim;
	[SerializeField] UIDeckEquipIcon _DeckEquipIcon;
	[SerializeField] PSP2CursorBase CursorCard = null;
	[SerializeField] PSP2CursorBase CursorSwitchCard = null;
	[SerializeField] PSP2CursorBase CursorSwitchEquip = null;

	/// <summary>
	/// EditTopCardから分かれてきたベースクラス専用の追加メンバ変数▽
	/// </summary>
	uint m_iCardNo = 0;	// UIDECKTOP:SelectCardNo
	//---------------------------------
	private EEditMode m_EditMode = EEditMode.eCard;
	/// <summary>
	/// エディット画面の方法
	/// カード or 装備
	/// 上の表示関係に使用
	/// </summary>
	public enum EEditMode {
		eCard,
		eEquip,
	}

	/// <summary>
	/// Holds eNum until Init or UpdateCard sets a real type. GetThisDeckCard reads the arena deck
	/// for any value other than eField, eNum included.
	/// </summary>
	PlayerDeckInfo.EDeckType m_DeckType = PlayerDeckInfo.EDeckType.eNum;
	/// <summary>
	/// --------- カード入れ替え処理とパラメータ関連 ---------
	/// <summary> 


	/// <summary>
	/// EditTopCardで変更されていた奴
	/// </summary>
	private SceneDeckEdit m_scndckedt = null;

	private PSP2CursorBase m_UpCursorCardButton = null;
	private PSP2CursorBase m_UpCursorEquipButton = null;


	enum ETouch {
		eTirrigerHit = 1,		// 判定
		eHit = 2,				// Activeのまま
		ePress = 0x00008000,
	};

	public static void ShowCursor(uint cardNo)
	{
	}

	public static void SetCursor(EventNoticer.ESwitch tapButton)
	{
	}

	/// <summary>
	/// --------- 初期化 ---------
	/// <summary>
	public void Init(uint cardNo, PlayerDeckInfo.EDeckType deckType)
	{
		// カード番号　0〜9
		m_iCardNo = cardNo;
		// カードの色
		m_DeckType = deckType;


		// The selection marker starts hidden until DispActiveMarker shows it.
		_Select_Obj.SetActive(false);

		// DragUpCardRoutine and BackEditEquip both depend on this scene reference.
		m_scndckedt = GameMng.Inst.ThisScene<SceneDeckEdit>();
		_EditTopChangeAnim.Init();
		_DeckEquipIcon.Init();
	}

	public void LockTutorial() {
		this._UIButton_Btn.isEnabled = false;
		this._UIButton_CardBtn.isEnabled = false;
		this._UIButton_EquipBtn.isEnabled = false;
	}

	public uint CardNo {
		get { return m_iCardNo; }
	}

	void Start()
	{
		// 親にボタンひもづけできないのでここから実行
		TweenColor tween = this.transform.FindChild( "Button/Background" ).GetComponent< TweenColor >();
		if( tween != null )
		{
			// Both ends of the background color tween are set to white, so playing it leaves the
			// color unchanged.
			tween.to = tween.from = Color.white;
		}
	}


	// カードの更新
	public void UpdateCard(CardInfo card, PlayerDeckInfo.EDeckType deckType)
	{
		_EditTopCardParam.SetCardParam(card);
		m_DeckType = deckType;
		// 装備アイコン更新.
		if ( card != null && card.IsEquipped ) {
			_DeckEquipIcon.SetActive(true);	// iPhone対応でPlayAnimScaleでSetActive.
			_DeckEquipIcon.StopAnimScale();
			_DeckEquipIcon.UpdateIconInfo(card.EquippedIndex, null);
		}
		else {
			_DeckEquipIcon.StopAnimScale();
			_DeckEquipIcon.SetActive(false);
		}
	}



	// カードパラメータを表示
	public void DispCardParam(bool bDisp)
	{
		_EditTopCardParam.DispCardParam(bDisp);
	}

	public void ChangeEditMode() {
		// Toggles between the two modes. The icon scale animation plays only when entering equip
		// mode, and the mode animation plays every time.
		m_EditMode = m_EditMode == EEditMode.eCard ? EEditMode.eEquip : EEditMode.eCard;

			// 装備モードになったのでアイコンを表示
		if (m_EditMode == EEditMode.eEquip) {
			_DeckEquipIcon.PlayAnimScale();
		}
		_EditTopChangeAnim.PlayChangeAnim(m_EditMode);
	}




	// 選ばれたカードに選択マーカーをつける
	public void DispActiveMarker(bool m_active)
	{
		_Select_Obj.SetActive(m_active);
	}


	public void SetDeckColor(EDeckColor deckColor)
	{
		_SlicedLabelTex.spriteName = deckColor == EDeckColor.eField ? "Card_BG_Top_Green" : "Card_BG_Top_Orenge";
	}


	/// <summary>
	/// UIDeckTopから追加（コールバック関数）
	/// ベースのクラスのメソッドもオーバーライドしない限りは呼ばれる
	/// </summary>
	void EntrySelect()
	{
		// The noticer is looked up on each call and receives this slot's CardNo; the other Entry
		// methods below follow the same pattern.
		EventNoticer noticer = (EventNoticer)FindObjectOfType(typeof(EventNoticer));
		noticer.SetActiveCard(CardNo);
	}

	// カード変更リクエスト
	void EntryEdit()
	{
		EventNoticer noticer = (EventNoticer)FindObjectOfType(typeof(EventNoticer));
		noticer.SetChangeDeckIndex(CardNo);
	}

	// 装備変更リクエスト.
	void EntryEditEquip() {
		// 見た目変更リクエスト.
		// 装備画面引数のカードを取得.
		CardInfo basedCard = this.GetThisDeckCard();

		// An empty slot has no card to equip, so the request does nothing.
		if (basedCard == null) {
			return;
		}

		// フェードアウトを行い、装備画面に遷移.
		GraphicsMng.Inst.Fade.Out(0.3f);
		// The equipment screen opens only after the 0.3-second fade-out ends, with BackEditEquip
		// as its return callback. Assigning with = replaces any handler already set on DidEnd.
		GraphicsMng.Inst.Fade.DidEnd = delegate {
			// 装備画面表示.
			CEquipmentController.Inst.SetActive(false);
			CEquipmentController.Inst.OpenEquipment(basedCard, BackEditEquip);
		};
	}

	void EntryRemove()
	{
		EventNoticer noticer = (EventNoticer)FindObjectOfType(typeof(EventNoticer));
		noticer.SetRemoveDeckIndex(CardNo);
	}


	/// <summary>
	/// 詳細的な
	/// </summary>
	void EntryDetail()
	{
		EventNoticer noticer = (EventNoticer)FindObjectOfType(typeof(EventNoticer));

		noticer.SetDetailCard(CardNo);
	}


	// 装備変更時の画面から戻ってきた時に装備アイコンを更新する
	private void BackEditEquip(UIAtlas loadedAtlas)
	{
		// After disposing the screen with the scene object and message keys, the card is read
		// again from the deck, because the equipment screen may have changed its equipment.
		CEquipmentController.Inst.Dispose(m_scndckedt.gameObject, "Return", "RECENT_FIX_MESSAGE_010");

		// 装備画面を再表示.
		CEquipmentController.Inst.SetActive(true);

		// カード設定.
		CardInfo card = this.GetThisDeckCard();

		if (card != null) {
			_EditTopCardParam.SetCardParam(card);
		}

		// 装備アイコン更新.
		if (card != null && card.IsEquipped) {
			_DeckEquipIcon.SetActive(true);
			_DeckEquipIcon.StopAnimScale();
			// Uses the atlas handed back by the equipment screen, whereas UpdateCard passes null.
			_DeckEquipIcon.UpdateIconInfo(card.EquippedIndex, loadedAtlas);
		}
		else {
			_DeckEquipIcon.StopAnimScale();
			_DeckEquipIcon.SetActive(false);	// 非表示状態へ
		}

		// フェードインを行い、装備画面に遷移.
		GraphicsMng.Inst.Fade.In(0.3f);
		// The fade-in and ReStartDeckTop bring the deck top back once the slot has been refreshed.
		m_scndckedt.ReStartDeckTop();
	}

	void EntryDragUpCard()
	{
		// Only a scroll y below -5 starts the routine; for example, -8 starts it and -3 does not.
		if (InputMng.Inst.Scroll.Value.y < -5.0f) {
			StartCoroutine("DragUpCardRoutine");
		}
	}

	/// <summary>
	/// カードを引き抜いて後詰め（ドラッグで）
	/// </summary>
	IEnumerator DragUpCardRoutine()
	{
		if( m_scndckedt )
		{
			DeckInfo dckinf = null;

			// Page 1 selects the arena deck. Page 0 exits the routine before anything moves, and
			// any other page leaves dckinf null, so nothing happens.
			int dckpage = m_scndckedt.GetDeckPage();

			if( dckpage == 0 )
			{
				dckinf = GameMng.Inst.PlayerInfo.Deck.FieldDeck;
				yield break;
			}
			else if( dckpage == 1 )
			{
				dckinf = GameMng.Inst.PlayerInfo.Deck.ArenaDeck;
			}

			// At least two cards are required, so the last remaining card is never dragged out.
			if( dckinf != null && 1 < dckinf.DeckNum )
			{
				int imax = 12;
				GameObject gmobj = transform.FindChild( "card_btn" ).gameObject;
				UIButton uibtn = gmobj.GetComponent< UIButton >();

				// Button input stays blocked from here until the final fade has been issued.
				InputMng.IsButtonEnable = false;

				// カードを抜くときの音
				// デッキの数が要素数と同じか小さい時に鳴らせばいいか
				if( m_iCardNo < dckinf.DeckNum )
				{
					AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND3013, false, false);
				}

				// Switching the disabled color to clear without animation hides the button at once
				// while it slides.
				uibtn.disabledColor = Color.clear;	// 透明
				uibtn.UpdateColor( false, false );	// アニメーションしない

				Vector3 cardpos = gmobj.transform.localPosition;

				// スクロール
				for( int i = 0; i < imax; ++i )
				{
					gmobj.transform.Translate( 0.0f, 0.03f, 0.0f );
					yield return 0;
				}

				EntryRemove();

				// The position saved before the slide puts the button back in its slot after the
				// removal request.
				gmobj.transform.localPosition = cardpos;

				DragUpCardFadeIn();

				yield return new WaitForSeconds( 0.2f ); //;ソートアニメーションに合わせて少し待つ

				DragUpCardFadeEnd();

				InputMng.IsButtonEnable = true;
			}
		}
	}



	void DragUpCardFadeIn()
	{
		// Covers this slot and every later one up to DeckInfo.Capacity - 1, found as Card0, Card1
		// and so on under the object named top.
		int inpos = (int)m_iCardNo;
		int ibmax = DeckInfo.Capacity;
		GameObject pobj = GameObject.Find( "top" );
		GameObject gmobj = null;
		UIButton uibtn = null;

		for( int i = inpos; i < ibmax; ++i )
		{
			gmobj = pobj.transform.FindChild( "Card" + i ).gameObject;

			if( gmobj )
			{
				gmobj = gmobj.transform.FindChild( "card_btn" ).gameObject;
				uibtn = gmobj.GetComponent< UIButton >();

				uibtn.disabledColor = Color.clear;		// 透明
				uibtn.UpdateColor( false, true );		// アニメーション

				uibtn.disabledColor = Color.white;
				uibtn.UpdateColor( false, false );		// アニメーションしない
			}
		}
	}


	void DragUpCardFadeEnd()
	{
		// Called 0.2 seconds after DragUpCardFadeIn; it animates the disabled color of the same
		// slots back to white.
		int inpos = (int)m_iCardNo;
		int ibmax = DeckInfo.Capacity;
		GameObject pobj = GameObject.Find( "top" );
		GameObject gmobj = null;
		UIButton uibtn = null;

		for( int i = inpos; i < ibmax; ++i )
		{
			gmobj = pobj.transform.FindChild( "Card" + i ).gameObject;

			if( gmobj )
			{
				gmobj = gmobj.transform.FindChild( "card_btn" ).gameObject;
				uibtn = gmobj.GetComponent< UIButton >();

				uibtn.disabledColor = Color.white;
				uibtn.UpdateColor( false, true );		// アニメーション
			}
		}
	}



	/// <summary>
	/// 【クラスの追加メソッド】
	/// </summary>
	CardInfo GetThisDeckCard() {
		DeckInfo deck = null;
		PlayerDeckInfo playerInfo = AppMng.Inst.GameMng.PlayerInfo.Deck;
		if( m_DeckType == PlayerDeckInfo.EDeckType.eField ){
			deck = playerInfo.FieldDeck;
		}
		else{
			deck = playerInfo.ArenaDeck;
		}
		// CardNo is cast to int for the index. The result can be null for an empty slot, which
		// both callers check.
		return deck.GetCardByIdx( (int)CardNo );
	}


	Color GetDeckColor(EDeckColor color) {
		switch( color ) {
			case EDeckColor.eField:
				return this.GetColor( 255, 255, 255, 255 );
			case EDeckColor.eColosseum:
				// Colosseum maps 255,144,0 through GetColorRatio to about (1, 0.565, 0); field is
				// plain white.
				return this.GetColor( 255,144,0,255 );
		}
		return new Color();
	}


	Color GetColor( int r, int g, int b, int a )
	{
		return new Color( GetColorRatio(r), GetColorRatio(g), GetColorRatio(b) );
	}

	float GetColorRatio( int color ) {
		// Scales a 0–255 channel to 0–1; for example, 144 / 255 is about 0.565.
		return ((float)color)/255.0f;
	}

}
