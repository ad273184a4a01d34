/*
 * Shows a horizontally scrolling, sortable strip of cards and reports which card the user focuses
 * on or taps. AJUICardScroll owns eight reusable card objects and the Unity lifecycle. The nested
 * EditSelectScroll model keeps one position and scale per card and applies drags, momentum and a
 * snap to centre. Init (or a later sort call) rebuilds the model from a CardSort result. Each
 * Update then advances the model, copies positions onto the eight objects, and calls DispUpdate to
 * rebind textures and markers when the focused card changes. Members that forward to the model
 * need Init first, because the model is null until the first sort.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スクロールを利用したカード選択UI.
/// </summary>
public class AJUICardScroll : MCView, IDisposable
{
	#region 定数・型定義
	/// <summary>
	/// Size of the pool of card objects. Slot i shows list entry firstDisplayCardIdx + i, so longer
	/// lists still scroll, but only this many cards around the focus are drawn.
	/// </summary>
	private const int DISP_CARD_MAX = 8;           // 表示カード描画最大数
	private const int DefaultPSP2KeyLayerID = 20;  // PSP2キーレイヤー機能用IDのデフォルト値 (本当は ScrollMenuItemが持つべきだが、非共有のためここに定義する)
	#endregion

	#region 公開変数
	/// <summary>
	/// Raised by the slot tap handlers after UniqueCardId has been set to the tapped card. It is
	/// not raised when the tapped slot lies past the end of the list.
	/// </summary>
	public System.Action AJUICardScrollDidSelect;
	/// <summary>
	/// Called at the start of every DispUpdate with the focused card, which is null for an empty
	/// list.
	/// </summary>
	public System.Action<CardInfo> DidUpdate;

	public void DispOutlineTextAllCards()
	{
		m_OutlineTextAllCards.SetActive(true);
		m_OutlineTextSelected.SetActive(false);
	}

	public void  DispOutlineTextSelected()
	{
		m_OutlineTextAllCards.SetActive(false);
		m_OutlineTextSelected.SetActive(true);
	}

	/// <summary>
	/// When set, the all-deck markers flag cards whose base card disallows trade.
	/// </summary>
	public bool TradeMode = false;
	/// <summary>
	/// Overwritten by every Init call from its last parameter, which defaults to false.
	/// </summary>
	public bool NoDispGear = true;
	/// <summary>
	/// While true, EditSelectScroll.Update ignores input and zeroes the scroll momentum.
	/// </summary>
	public bool cardScrollSkip = false;
	/// <summary>
	/// Only read by GetCardGridValid, and only when a merge scene is attached.
	/// </summary>
	public bool cardScrollVailed;
	/// <summary>
	/// Chooses SetDeckAttributeIconAllDeck over the deck-type markers in DispUpdate.
	/// </summary>
	public bool isAllDeck;
	public PSP2CursorBase SortAttributeButton;
	public PSP2CursorBase SortRareButton;
	public PSP2CursorBase CursorCard;
	public GameObject SortButtonRoot;
	public GameObject SortAnchorPSP2;
	public GameObject UISelectLabel;

	/// <summary>
	/// カードグリッドクリック中のチェックに使われているメソッド.
	/// </summary>
	/// <returns>カード詳細画面表示中にFALSEになる</returns>
	public bool GetCardGridValid()
	{
		// With no merge scene, input is always allowed. With one, this flag alone decides, and
		// EditSelectScroll.Update blocks scrolling whenever it returns false.
		if ( m_mergeScene != null) {
			return cardScrollVailed;  //カード詳細が表示されていたら、クリックしないように制御するためのフラグ
		} else {
			//カード詳細画面が存在しないため、TRUE
			return true;
		}
	}

	#endregion

	#region プロパティ
	/// <summary>
	/// Opened once by Init and disposed by ResetSelectDelegate. Its range is set on each model
	/// rebuild, and Update moves its position while the strip scrolls.
	/// </summary>
	UIScrollbarDisplay m_Slider = null;

	/// <summary>
	/// Read by SortCardArray in the four sacrifice submodes, so SetBaseCard must run before sorting
	/// in those modes.
	/// </summary>
	protected MergeCardInfo m_BaseCard;
	protected SceneZombieMergeEmpower m_mergeScene;
	/// <summary>
	/// Together with sortParamAttribute, this takes effect only when a new CardSort is built in
	/// SortCardArray or SortCardArrayForScrap.
	/// </summary>
	private CardSort.ESortOrder sortParamOrder;
	private CardSort.ESortAttr sortParamAttribute;
	private CardSort cardSorter;
	private PlayerDeckInfo.EDeckType m_DeckType;
	/// <summary>
	/// Replaced as a whole by UpdateCardDisplayData on every sort. Focus, momentum and the snap
	/// animation all start over.
	/// </summary>
	private EditSelectScroll editSelectScroll;
	/// <summary>
	/// Unsorted input list, kept so each re-sort starts from the full set. DeleteSourceCard edits
	/// it.
	/// </summary>
	private CardInfo[] sourceCardArray;
	private bool m_bInit;
	private bool isOpenedSortWindow;
	private UILabel m_txCardNum;
	private GameObject m_OutlineTextAllCards;
	private GameObject m_OutlineTextSelected;
	private bool isCreatedCardDispObj;
	private ZMEUIMng m_UIMng;
	/// <summary>
	/// Filled in Init by finding the child objects SelCard0 to SelCard7.
	/// </summary>
	private EditScrCardSelect[] displayCardArray = new EditScrCardSelect[DISP_CARD_MAX];

	/// <summary>
	/// シングルトンオブジェクト
	/// </summary>
	public static AJUICardScroll SharedInstance { get; private set; }

	/// <summary>
	/// ユニークなカードID 
	/// </summary>
	public int UniqueCardId { get; private set; }
	/// <summary>
	/// カードソート
	/// </summary>
	public CardSort Sort{ get { return cardSorter; }}
	/// <summary>
	/// スクロールが止まっているかどうか 
	/// </summary>
	/// <value><c>true</c> if this instance is idling scroll; otherwise, <c>false</c>.</value>
	public bool IsIdlingScroll
	{
		get
		{
			return editSelectScroll.IsIdlingScroll;
		}

	}

	public bool IsIdlingScrollwithCheckScall
	{
		get
		{
			// The focused card's scale is exactly 1 only when its distance from the centre is
			// zero, so this also waits for the snap to land.
			if ( editSelectScroll.IsIdlingScroll && editSelectScroll.IsIdleScalling ) {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// The card root.座標移動はこれに
	/// </summary>
	Transform m_CardRoot;
	#endregion

	void Awake()
	{
		// The instance awakened last becomes SharedInstance.
		SharedInstance = this;
	}

	protected override void OnDestroy()
	{
		// Cleared on destroy even if another instance has since replaced it.
		SharedInstance = null;
		base.OnDestroy();
	}

	#region IDisposable実装
	// 破棄
	public virtual void Dispose()
	{
		// Callbacks are dropped before the object is destroyed, so no selection or update is
		// reported during teardown.
		AJUICardScrollDidSelect = null;
		DidUpdate = null;
		UIScrollbarDisplay.Close();
		Destroy(this.gameObject);
	}
	#endregion

	/// <summary>
	/// AJUICardScroll 初期化を行う関数
	/// </summary>
	/// <param name="source">source</param>
	/// <param name="uniqueId">unique identifier.uniqueCardID.</param>
	/// <param name="type">AJUICardScrollのType</param>
	/// <param name="keyLayerID">PSP2のキーレイヤー（セルラインの移動）機能で使用するID</param>
	/// <param name="m_NoDispGear">セットした傭兵を表示するかどうか</param>	
	/// 
	public void Init(CardInfo[] source, int uniqueId = -1, PlayerDeckInfo.EDeckType type = PlayerDeckInfo.EDeckType.eField, int keyLayerID = DefaultPSP2KeyLayerID, bool m_NoDispGear = false)
	{

		// The m_bInit guard makes label, sprite and button setup run on the first Init only. Later
		// Init calls only rebind data and rebuild the model.
		NoDispGear = m_NoDispGear;

		if (!m_bInit) { 
			//UILabelリソース
			InitInternalLabel(false);

			//Sprite
			InitInternalSprite();

			//ボタン
			InitInternalButton(false);

			m_bInit = true;
		} 


		// Slot objects must exist before they are looked up. Their names match those given in
		// CreateGameObjForCardDisplay.
		CreateGameObjForCardDisplay();
		for (int i = 0; i < DISP_CARD_MAX; ++i) {
			this.displayCardArray[i] = m_CardRoot.FindChild("SelCard" + i.ToString()).GetComponent<EditScrCardSelect>();
		}

		UniqueCardId = uniqueId;
		this.sourceCardArray = source;
		this.m_DeckType = type;

		// A slider left open by an earlier Init is reused. One is opened again only after
		// ResetSelectDelegate has nulled it.
		if (m_Slider == null) {
			m_Slider = UIScrollbarDisplay.OpenHolizon();
		}

		// Builds the model and draws it, so it must follow the storing of source and type and the
		// slot lookup above. uniqueId picks the initially focused card.
		SortCardArray(uniqueId);
		// Tap handlers are attached after the slots are known; they read the model current at tap
		// time, not the one built here.
		this.SetOnCardSelectDelegate();

		// Set after SortCardArray, because that creates a new model which otherwise inherits only
		// the previous ID or the default.
		editSelectScroll.PSP2KeyLayerID = keyLayerID;

		m_OutlineTextAllCards = Sprites["Sprite_subject"].gameObject;
		m_OutlineTextSelected = Sprites["tx_select"].gameObject;
		m_OutlineTextAllCards.SetActive(true);
		m_OutlineTextSelected.SetActive(false);

	}//Init()


	public void setSceneZombieMergeEmpower(SceneZombieMergeEmpower scene)
	{
		this.m_mergeScene = scene;
	}

	public void setZMEUIMng(ZMEUIMng UIMng)
	{
		this.m_UIMng = UIMng;
		// Forwards to the current model and needs it to exist. UpdateCardDisplayData passes
		// m_UIMng to each later model, so the manager survives re-sorts.
		editSelectScroll.setZMEUIMng(this.m_UIMng);
	}

	/// <summary>
	/// 選択デリゲートをリセットし、スライダーを破棄する.
	/// </summary>
	public void ResetSelectDelegate()
	{
		// Afterwards m_Slider is null: Update stops moving it, resetScrollBar must not be called,
		// and the next Init opens a new one.
		AJUICardScrollDidSelect = null;
		if( m_Slider != null ){
			m_Slider.Dispose();
		}
		m_Slider = null;
	}

	public void SetBaseCard(MergeCardInfo mci)
	{
		m_BaseCard		= mci;
	}

	public void StopCardScroll()
	{
		//スクロールを止める処理
		editSelectScroll.StopCardScroll();
	}//StopCardScroll

	public UISprite getFocusedCardUISprite()
	{
		return editSelectScroll.getFocusedCardUISprite();
	}

	/// <summary>
	/// AJUICardScroll カードリストをソートして初期化する関数							<br/>
	/// 中では初めにDispUpdate(true)を行い画面を初期化する同時にテクスチャをロードする		<br/>
	/// </summary>
	/// <param name="startId">始めの選択ID</param>
	/// 
	public void SortCardArray(int startId = -1)
	{
		// Sorts the full source list by the stored order and attribute keys.
		cardSorter = new CardSort(this.sortParamOrder, sortParamAttribute, this.sourceCardArray);

		// Without a merge scene the list is only sorted. In merge or sell modes the sorter also
		// filters or marks cards against the base card or for selling.
		if ( this.m_mergeScene != null) switch (this.m_mergeScene.GetMode())
		{
		case ZombieMergeDefine.EMode.eMerge:
			switch (this.m_mergeScene.GetSubMode())
			{
			case ZombieMergeDefine.ESubMode.eSelectSacrifice_Single:// 素材部 単体					
				cardSorter.IgnoreCardForSingleSacrifice(this.m_BaseCard.Card, cardSorter.Card);
				break;
			case ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi:			// 素材部 複数
				cardSorter.IgnoreCardForMultiSacrifice(m_BaseCard.Card, cardSorter.Card);
				break;
			case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single://Re-DarkBlood 素材部 単体
				cardSorter.SetTransferSingleCard(m_BaseCard.Card, cardSorter.Card);
				break;
			case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi://Re-DarkBlood 素材部 複数
				cardSorter.SetTransferMultiCard(m_BaseCard.Card, cardSorter.Card);
				break;
			default:
				break;
			}
			break;
		case ZombieMergeDefine.EMode.eSell:
			cardSorter.IgnoreSellCard(cardSorter.Card);
			break;
		default:
			break;
		}//switch,scene

		// A negative startId with cards present focuses the first card. Otherwise SeekCard maps
		// the ID to an index, and the EditSelectScroll constructor clamps negatives to 0 and
		// out-of-range values to the last card.
		if (startId < 0 && cardSorter.Card.Length > 0)
		{
			this.UpdateCardDisplayData(0);
		}
		else
		{
			UpdateCardDisplayData(cardSorter.SeekCard(startId));
		}
		SetEnableSortBtnRare(cardSorter.Card.Length > 1);	//ソート対象が無い場合はソートボタンを押せないようにする
		// Binds all slots to the new window and requests their textures.
		DispUpdate(true);
	}


	public void SortCardArrayForScrap()
	{
		// Skips mode filtering. FocusedCardIndex is 1-based, so subtracting 1 keeps the current
		// zero-based focus; if the list is now shorter, the constructor moves focus to the last
		// card. Needs an existing model.
		cardSorter = new CardSort(this.sortParamOrder, sortParamAttribute, this.sourceCardArray);
		int startId = editSelectScroll.FocusedCardIndex - 1;

		this.UpdateCardDisplayData(startId);
		SetEnableSortBtnRare(cardSorter.Card.Length > 1);	//ソート対象が無い場合はソートボタンを押せないようにする

		DispUpdate(true);
	}

	/// <summary>
	/// AJUICardScroll 売却可能カード用のソートをする関数
	/// </summary>
	/// <param name="startId">始めの選択ID</param>
	/// 
	public void SetSortCardIgnoreSellCard(int startId = -1)
	{
		// The parameterless CardSort ignores the stored sort keys and sourceCardArray, and the
		// sort buttons are left as they were.
		cardSorter = new CardSort();
		cardSorter.IgnoreSellCard(cardSorter.Card);

		this.UpdateCardDisplayData(cardSorter.SeekCard(startId));

		this.DispUpdate(true);
	}

	
	public void SetSortCardIgnoreTutorial(int startId = -1)
	{
		//チュートリアルカードを除外する
		cardSorter = new CardSort(CardSort.ESortOrder.eRare_Low, CardSort.ESortAttr.eAll);
		cardSorter.IgnoreTutorialCard(cardSorter.Card);

		this.UpdateCardDisplayData(cardSorter.SeekCard(startId));

		this.DispUpdate(true);
	}


	/// <summary>
	/// AJUICardScroll 表示を更新する関数
	/// </summary>
	/// <param name="isLoadCard">テクスチャロードを行うかどうか</param>
	/// 
	public void DispUpdate(bool isLoadCard = true)
	{
		// Slot objects are created on demand, so DispUpdate works even if called before Init.
		this.CreateGameObjForCardDisplay();

		//カードの番号
		UpdateCartIndexLabel();

		//デリゲートコール
		if ( DidUpdate != null )
		{
			DidUpdate(this.editSelectScroll.FocusedCard);
		}

		//カード8枚分
		for(int i=0; i<DISP_CARD_MAX; ++i)
		{
			//スモールカード
			EditScrCardSelect card = this.displayCardArray[i];
			// A slot is active when the list holds more than i cards. SetCardDisp below separately
			// sets visibility from the window start.
			displayCardArray[i].gameObject.SetActive( i < cardSorter.Card.Length );		//カードが無いと表示しない

			if (isLoadCard)
			{
				// The flag is cleared by the load callback when the texture request finishes.
				card.IsLoading = true;
				editSelectScroll.LoadSmallCardTexture(i , card.getCardTexture() , delegate(bool isLoaded) 
		        {
					card.IsLoading = false;
				});
				
			}
			// Visibility, markers and texture for slot i all refer to list entry
			// firstDisplayCardIdx + i.
			editSelectScroll.SetCardDisp(i, card);
			
			// All-deck markers depend on merge-scene selection and trade state; the others depend
			// only on m_DeckType.
			if(isAllDeck)
			{
				editSelectScroll.SetDeckAttributeIconAllDeck( i , card, NoDispGear); 
			}
			else
			{
				this.editSelectScroll.SetDeckAttributeIcon(this.m_DeckType, i, card , NoDispGear);
			}
		}//for
	}//DispUpdate()

	/// <summary>
	/// AJUICardScroll デリゲートをセットする関数
	/// </summary>
	private void SetOnCardSelectDelegate()
	{
		//カード選択Delegate設定
		for (int i = 0; i < DISP_CARD_MAX; ++i)
		{
			// The handler resolves its slot through the model's window at tap time, so one slot
			// reports different cards as the strip scrolls. UniqueCardId is overwritten even when
			// the result is -1.
			displayCardArray[i].ResetDelegate(delegate(EditScrCardSelect c)
			{
				this.UniqueCardId = this.editSelectScroll.GetUniqueCardId(c.DisplayIndex);
				if (UniqueCardId == -1)
				{
					return ;
				}

				if ( AJUICardScrollDidSelect != null )
				{
					AJUICardScrollDidSelect();
				}
			});
		}
	}



	/// <summary>
	/// AJUICardScroll カードの位置表示の制御を行う関数
	/// </summary>
	private void UpdateCartIndexLabel()
	{
		// Looked up once and cached.
		if (m_txCardNum == null)
		{
			m_txCardNum = Labels["tx_cardNum"];
		}

		int cardIndex = this.editSelectScroll.FocusedCardIndex;
		// For an empty list focusedCardIdx is 0, so FocusedCardIndex is 1 and exceeds
		// DisplayCardNum 0; the clamp makes the label read "0/0" instead of "1/0".
		if ( this.editSelectScroll.FocusedCardIndex > this.editSelectScroll.DisplayCardNum)
		{
			cardIndex = this.editSelectScroll.DisplayCardNum;
		}

		// Shows the 1-based position and the total in yellow, for example "3/12".
		m_txCardNum.text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow,
		                                           cardIndex.ToString() + "/" + 
				this.editSelectScroll.DisplayCardNum.ToString());

	}//UpdateCartIndexLabell()

	private void UpdateCardDisplayData(int startIdx)
	{
		// The default ID is used only for the first model. After that the old model's ID is copied
		// so the key layer survives re-sorts.
		int psp2KeyLayerID = DefaultPSP2KeyLayerID;
		if (this.editSelectScroll != null)
		{
			psp2KeyLayerID = this.editSelectScroll.PSP2KeyLayerID;
			editSelectScroll.Dispose();
		}
		// The constructor clamps startIdx and lays cards out with the focused one at x 0.
		this.editSelectScroll = new EditSelectScroll(this, cardSorter.Card, startIdx);
		this.editSelectScroll.PSP2KeyLayerID = psp2KeyLayerID;
		editSelectScroll.setZMEUIMng(this.m_UIMng);

		if (this.m_Slider != null)
		{
			if ( this.m_mergeScene != null){
				if (this.m_mergeScene.GetSubMode() == ZombieMergeDefine.ESubMode.eMax){	//エンパワー合成の強化を実行した後、素材部スクロールの表示が変になったためここで処理をスキップさせる
					return;
				}
			}
			// Range is ScrollWidth 351*(n-1) and position is MoveDistance. For example, 5 cards
			// starting at index 2 give a width of 1404 and a position of 702.
			this.m_Slider.SetRange((int)editSelectScroll.ScrollWidth, (int)editSelectScroll.MoveDistance);
		}
	}



	/// <summary>
	/// AJUICardScroll カード表示用のGameObjectを生成する
	/// </summary>
	private void CreateGameObjForCardDisplay()
	{
		// The root is found once. All slot positions are relative to it.
		if( m_CardRoot == null )
		{
			m_CardRoot = this.gameObject.transform.FindChild("ScrollList/grid/Items");
		}
		if (!this.isCreatedCardDispObj)
		{
			// The prefab is loaded and the eight slots are created once per component lifetime,
			// guarded by isCreatedCardDispObj.
			UnityEngine.Object uiPrefab = MCSceneAssets.Load("Azito/CardSelect/UICard");
			for (int i = 0; i < DISP_CARD_MAX; ++i)
			{
				GameObject go = Instantiate(uiPrefab) as GameObject;
				go.name = "SelCard" + i.ToString("0");
				go.transform.parent = this.m_CardRoot;
				// Initial spacing of 360 only lasts until the first Update, when SetTransform
				// overwrites every slot's position and scale.
				go.transform.localPosition = new Vector3(i * 360, 0, 0);
				go.transform.localScale = new Vector3(1, 1, 1);
				// Each slot is initialised with its pool index i, which the tap handler and
				// SetTransform use as DisplayIndex.
				go.GetComponent<EditScrCardSelect>().Init(i);
			}
			isCreatedCardDispObj = true;
		}
	}

	//ポーリング
	void Update()
	{
		// While any blocking window is open or the root is missing, the model is not advanced, so
		// momentum and the snap pause and resume where they stopped.
		if (this.m_CardRoot == null || Dialog_SystemYesNo.Exists || MUIStatus.IsOpenAbilityWindow || isOpenedSortWindow)
		{
			//何もしない
			return;
		}
		
		//全体ロジック 常時 値を変数内に持つのみ
		this.editSelectScroll.Update();
		if( !this.editSelectScroll.IsIdlingScroll && m_Slider != null )
		{
			// The slider only follows while the strip is moving; once idle it keeps the last
			// position.
			m_Slider.SetPos((int)this.editSelectScroll.MoveDistance);
		}

		//表示座標入れ込み
		for (int i = 0; i < this.displayCardArray.Length; ++i)
		{
			// All eight slots are repositioned every frame. Slots past the end of the list get
			// their colliders disabled instead.
			this.editSelectScroll.SetTransform(this.displayCardArray[i]);
		}
		
		//カードの表示更新があった場合
		if ( this.editSelectScroll.IsUpdateFocus )
		{
			// A new focus shifts the window, so every slot is rebound to a different card and its
			// texture is requested again.
			this.DispUpdate(true);
		}
	}//Update()

#region ソートUI制御関数
	// ウインドウからソートキーが決まった場合の表示関数(ソートウインドウの結果はレアリティなので属性は変更されない)
	/// <summary>
	///	レアリティソートの表示を更新する
	/// </summary>
	/// <param name="labelName">表示するスプライト名</param>
	/// 
	public void sortDispUpdateRare(string labelName)
	{
		//ローカライズを止めないと元に戻ってしまう
		((UILocalize)Sprites["Label_status"].GetComponent<UILocalize>()).enabled = false;
		Sprites["Label_status"].spriteName = labelName;
		Sprites["Label_status"].MakePixelPerfect();
	}

	public void sortDispUpdateAttr(string labelName)
	{
		//ローカライズを止めないと元に戻ってしまう
		((UILocalize)Sprites["Label_status"].GetComponent<UILocalize>()).enabled = false;
		Sprites["Label_attr"].spriteName = labelName;
		Sprites["Label_attr"].MakePixelPerfect();
	}



	public void setSortOrder(CardSort.ESortOrder order)
	{
		// Only stored. It is applied by the next SortCardArray or SortCardArrayForScrap.
		sortParamOrder = order;
	}

	public void setSortAttribute(CardSort.ESortAttr attribute)
	{
		// Only stored, like setSortOrder.
		sortParamAttribute = attribute;
	}


	//ソートウインドウを開く
	private void onSortOrder()
	{
		isOpenedSortWindow = true;	//ポーリングを止める

		// isOpenedSortWindow has already paused Update, so the strip is frozen while the window is
		// open.
		ZMEUISortWnd sortUiWindow = ZMEUISortWnd.OpenParamator();
		// DidSelect is assigned, replacing any earlier handler on this window object, while
		// DidClose is appended to.
		sortUiWindow.DidSelect = delegate( ZMESendSortMessage obj )
		{	// 取得したインデックスにあわせてソートを行う処理
			sortDispUpdateRare(obj.SortLabel);
			
			// SortIdx is cast straight to the enum, so the window's indices must follow
			// ESortOrder's order.
			this.sortParamOrder = (CardSort.ESortOrder)obj.SortIdx;
			// -1 sends focus back to the first card of the newly sorted list.
			this.SortCardArray(-1);
			this.DispUpdate(true);				// カード画像の再ロードを走らせる
			isOpenedSortWindow = false;
		};
		
		sortUiWindow.DidClose += delegate(){
			isOpenedSortWindow = false;			//ポーリングを復帰する
		};

	}

	/// <summary>
	/// //ソートウインドウを開く
	/// </summary>
	private void onSortAttribute()
	{
		isOpenedSortWindow = true;

		// Same flow as onSortOrder, but it changes only the attribute key and its label.
		ZMEUISortWnd sortUiWindow = ZMEUISortWnd.OpenType();

		sortUiWindow.DidSelect = delegate( ZMESendSortMessage obj )
		{	// 取得したインデックスにあわせてソートを行う処理
			sortDispUpdateAttr(obj.SortLabel);
					
			// SortIdx must follow ESortAttr's order for this cast.
			this.sortParamAttribute = (CardSort.ESortAttr)obj.SortIdx;
			this.SortCardArray(-1);
			this.DispUpdate(true);				// カード画像の再ロードを走らせる
			isOpenedSortWindow = false;
		};
		
		sortUiWindow.DidClose += delegate(){
			isOpenedSortWindow = false;			//ポーリングを復帰する
		};

	}

	/*    Ｅｄｉｔ部処理      */
	/// \brief  編集スクロール部　並び替え レアリティ
	public void SetEnableSortBtnRare(bool enabled)
	{
		// SortCardArray calls this with false when the list has at most one card.
		Buttons["Button_Sort_Rare"].GetComponent<UIButton>().isEnabled = enabled;
	}

	/// \brief  編集スクロール部　並び替え 属性
	public void SetEnableSortBtnAttribute(bool enabled)
	{
		Buttons["Button_Sort_attribute"].GetComponent<UIButton>().isEnabled = enabled;
	}

	public bool GetEnableSortBtnAttribute()
	{
		return Buttons["Button_Sort_attribute"].GetComponent<UIButton>().isEnabled;
	}
#endregion ソートUI制御関数




	public CardInfo getFocusCard()
	{
		// Null when the list is empty.
		return editSelectScroll.FocusedCard;
	}

	public int getFocusIndex()
	{
		// 1-based; add 1 to the model's zero-based index.
		return editSelectScroll.FocusedCardIndex;
	}

	public int getFocusUid()
	{
		// Converts the 1-based index to a list index. Returns -1 when it lies past the end.
		return editSelectScroll.GetUniqueCardIdbyCardInfoIndex(editSelectScroll.FocusedCardIndex - 1);
	}

	public EditScrCardSelect getFocusCardUIMng()
	{

		// The window starts at the focused card only when it is the first card; otherwise it
		// starts one card earlier. So the focused card sits in slot 0 or slot 1.
		if (editSelectScroll.FocusedCardIndex - 1 == 0)
		{
			return displayCardArray[0];
		}
		else
		{
			return this.displayCardArray[1];
		}
	}
	
	public bool IsExistData()
	{
		return editSelectScroll.DisplayCardNum > 0;
	}

	public void DeleteSourceCard(int UniqueID)
	{
			
		// Removes every entry with this ID and keeps the rest in order. The strip is unchanged
		// until a later sort call rebuilds the model.
		List<CardInfo> list = new List<CardInfo>();
		for ( int i = 0 ; i < sourceCardArray.Length ; ++ i )
		{
			if ( sourceCardArray[i].UniqueCardID == UniqueID )
			{
				continue;
			}
			list.Add( sourceCardArray[i] );
		}
		sourceCardArray = list.ToArray();
	}

	/// <summary>
	/// 表示カード枚数を返す
	/// </summary>
	/// <returns></returns>
	public int getCardNum()
	{
		// Zero when the model holds no cards.
		return editSelectScroll.DisplayCardNum;
	}

	public bool isScrollInLimitRange()
	{
		// False once the strip is dragged past either end; see the model's isScrollInLimitRange.
		return editSelectScroll.isScrollInLimitRange();
	}
	public bool isCardUIDSelected(int UID)
	{
		// Always false without a merge scene.
		if( m_mergeScene != null){
			return m_mergeScene.isCardUIDSelected(UID);
		}
		return false;
	}

	private EditScrCardSelect GetDisplayCardObj(int index)
	{
		// index is a slot number from 0 to DISP_CARD_MAX - 1.
		return this.displayCardArray[index];
	}

	public void resetScrollBar()
	{
		// Needs m_Slider, which exists after Init and until ResetSelectDelegate.
		m_Slider.dispClear();
	}

	public void InitPSP2CursorForScroll()
	{
		this.editSelectScroll.InitPSP2Cursor();
	}


	/// <summary>
	/// Scroll model for one sorted card list. logicalPosX holds evenly spaced positions 351 apart,
	/// with the focused card at 0 once settled. Each frame input or momentum shifts them,
	/// UpdateTransform derives compressed display positions and scales, and the largest scale picks
	/// the focus. A snap animation then centres the focus.
	/// </summary>
	private class EditSelectScroll
	{
		/// <summary>
		/// AUTO_MOVE スクロール移動クラス.
		/// 
		/// ２点を結び、Update呼び出し毎に補間値を算出する
		/// 使い方: 初期化、Set移動値設定→Update、GetValueで値を返す、リセットで初期化
		/// </summary>
		private class AutoMove
		{
			/// <summary>
			/// Number of Update calls needed to go from start to end.
			/// </summary>
			int m_iLimitFrame;		// 区間限界値
			int m_iCount;
			float m_fStartVal;
			float m_fEndVal;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="limitFrame">Limit frame.</param>
			public AutoMove(int limitFrame)
			{
				// A limit of 0 becomes 1 so Ratio and GetRange never divide by zero.
				m_iLimitFrame = limitFrame;
				if (m_iLimitFrame == 0)
					m_iLimitFrame = 1;	// 念のため最低値を設定
			}

			/// <summary>
			/// True once the count reaches the limit. Update stops counting there, so the value
			/// holds at the end point.
			/// </summary>
			public bool isLimit { get { return (m_iCount == m_iLimitFrame); } }
			private float Ratio { get { return (float)m_iCount / (float)m_iLimitFrame; } }

			/// <summary>
			/// Reset リセット
			/// </summary>
			public void Reset()
			{
				// Clears the count and both endpoints, so the next Set starts a fresh
				// interpolation at ratio 0.
				m_iCount = 0;
				Set(0, 0);
			}

			/// <summary>
			/// Update カウントを進める
			/// </summary>
			public void Update()
			{
				if (!isLimit)
				{
					m_iCount++;
				}
			}

			/// <summary>
			/// Set セット
			/// </summary>
			/// <param name="startVal">Start value.</param>
			/// <param name="endVal">End value.</param>
			public void Set(float startVal, float endVal)
			{
				m_fStartVal = startVal;
				m_fEndVal = endVal;
			}
	
			/// <summary>
			/// GetValue 補間値取得
			/// </summary>
			/// <returns>The value.</returns>
			public float GetValue()
			{
				// Linear interpolation. With a limit of 10 and Set(-351, 0), after 3 updates the
				// ratio is 0.3 and the value is -245.7.
				return (m_fEndVal * Ratio) + (m_fStartVal * (1 - Ratio));
			}

			/// <summary>
			/// GetRange 区分値取得
			/// </summary>
			/// <returns>The range.</returns>
			public float GetRange()
			{
				// Per-frame step; for Set(-351, 0) over 10 frames this gives 35.1.
				return (m_fEndVal - m_fStartVal) / m_iLimitFrame;
			}
		}

		/// <summary>
		/// Set from the sign of the drag. Returns to eIdle when momentum falls below the stop
		/// threshold or a drag stays under the backlash threshold.
		/// </summary>
		private enum EScrDir
		{
			eIdle = 0,
			eRight = 1,
			eLeft = 2,
		}


		private const int PSP2KeyLayerID_NotInit = -9999;
		/// <summary>
		/// Both sentinels are negative, so the setter's &gt;= 0 test treats them as not yet active.
		/// </summary>
		private const int PSP2KeyLayerID_None    = -999;

		/// \name スクロール位置の設定
		/// \{
		const float SCROLL_SCALE = 3f;
		/// <summary>
		/// SCROLL_SCALE multiplies drag input. SLOW_RATIO is both the input scale and the per-frame
		/// momentum factor while no card is near the centre (isScrollLimit); ATTE_RATIO is the
		/// momentum factor otherwise.
		/// </summary>
		const float SLOW_RATIO = 0.2f;
		const float ATTE_RATIO = 0.8f;
		/// \}

		/// <summary>
		/// The max size.カード表示サイズの最大値
		/// </summary>
		Vector3 maxSize { get { return new Vector3(351f, 527f, 1f); } }
		/// <summary>
		/// The minimum size.カード表示サイズの最小値
		/// </summary>
		Vector3 minSize { get { return new Vector3(120f, 180f, 1f); } }
		/// <summary>
		/// 最大と最小でどれくらいの差があるか 
		/// </summary>
		/// <value>The move rate.</value>
		float moveRate		    { get { return (int)(maxSize.x / minSize.x); } }
		/// <summary>
		/// The focused card at x 0 has scale 1, and cards a full width (351) or more away have
		/// 0.345, with linear scaling in between. moveRate truncates 351/120 to 2.
		/// </summary>
		float maxScale			{ get { return 1f; } }
		float minScale			{ get { return 0.345f; } }


		#region スクロール制御
		/// <summary>
		/// D-pad input gives ±4 per frame; stick X is multiplied by 4.
		/// </summary>
		const float PSP2_KEY_SCROLL_SCALE	 = 4f;
		/// <summary>
		/// The current ID only follows m_psp2KeyLayerID once it has itself been set to 0 or more,
		/// which the shown code never does.
		/// </summary>
		int m_psp2KeyLayerID = PSP2KeyLayerID_NotInit;
		int m_currentPSP2KeyLayerID = PSP2KeyLayerID_NotInit;
		#endregion


		#region 描画 フィールド
		// カード表示部
		CardInfo[]          cardInfoArray;
		/// <summary>
		/// Per-frame delta added to every logical position. It also carries momentum from frame to
		/// frame.
		/// </summary>
		float               scrollValueX;
		/// <summary>
		/// List index shown in slot 0: the focused index minus one, or 0 when the first card is
		/// focused.
		/// </summary>
		int                 firstDisplayCardIdx;
		/// <summary>
		/// Set by UpdateFocusedCard when no card is within one width of the centre, that is, past
		/// either end.
		/// </summary>
		bool				isScrollLimit;
		/// <summary>
		/// Sum of absolute deltas in the current drag. It is reset when input stops or a frame has
		/// no movement.
		/// </summary>
		float               m_Backlash;			//スワイプにおけるしきい値
		#endregion


		#region フォーカス
		/// <summary>
		/// Zero-based list index of the card with the largest scale.
		/// </summary>
		int					focusedCardIdx;
		#endregion


		#region フィールド
		EScrDir scrollDirection;

		/// <summary>
		/// Recorded by LoadSmallCardTexture for the focused card, so UpdateFocusLargeCardTexture
		/// can swap in the larger image.
		/// </summary>
		private UISprite focusedCardUISprite;
		private string focusedCardTextureFileName;
		private AJUICardScroll cardScrollUI;
		private ZMEUIMng enhanceAndSellUI;
		/// <summary>
		/// Set only by StopCardScroll. While true, input is ignored and the strip damps and snaps.
		/// </summary>
		private bool isTouchingScreen;
		#endregion

		#region 座標関連
		
		/// <summary>
		/// Snap-to-centre animation, 10 frames long.
		/// </summary>
		private AutoMove autoScroll = new AutoMove(10);
		/// <summary>
		/// The three arrays are sized to the card list by InitCardDisplayInfoList and stay empty
		/// when the list is null.
		/// </summary>
		private float[] logicalPosX = new float[0];
		private float[] displayPosX = new float[0];
		private float[] displayScale = new float[0];
		#endregion




		#region プロパティ
		/// <summary>
		/// PSP2キーレイヤーID
		/// </summary>
		/// <value>The PS p2 key layer I.</value>
		public int PSP2KeyLayerID
		{
			get{ return m_psp2KeyLayerID; }
			set
			{ 
				m_psp2KeyLayerID = value;
				// Lets a new ID take effect at once when a current ID is already active.
				if (m_currentPSP2KeyLayerID >= 0)
					m_currentPSP2KeyLayerID = m_psp2KeyLayerID;	// 有効になった時に即時反映させるため既に呼び込み済みの場合に初期化する
			}
		}
		/// <summary>
		/// Gets a value indicating whether this instance is update focus.アップデートすることがあるかどうか 
		/// </summary>
		/// <value><c>true</c> if this instance is update focus; otherwise, <c>false</c>.</value>
		public bool IsUpdateFocus { get; private set; }
		//インターフェースを合わせるために作ったもの
		/// <summary>
		/// Gets the focused card.
		/// </summary>
		/// <value>The focused card.</value>
		public CardInfo FocusedCard { get; private set; }
		/// <summary>
		/// Gets the display card number.
		/// </summary>
		/// <value>The display card number.</value>
		public int DisplayCardNum { get { return (existsDisplayCard) ? logicalPosX.Length : 0; } }
		/// <summary>
		/// Gets the focused card index.
		/// </summary>
		/// <value>The focused card index.</value>
		public int FocusedCardIndex { get { return 1 + focusedCardIdx; } }
		/// <summary>
		/// Gets a value indicating whether this instance is idling scroll.
		/// </summary>
		/// <value><c>true</c> if this instance is idling scroll; otherwise, <c>false</c>.</value>
		public bool IsIdlingScroll
		{
			get
			{
				// Idle needs both no drag direction and a finished snap. A new model's animation
				// starts at count 0, so it reports moving for its first 10 frames.
				return (scrollDirection == EScrDir.eIdle) && (autoScroll.isLimit);
			}
		}

		public bool IsIdleScalling
		{
			get
			{
				// Exact comparison; it holds only when the focused card's logical x is exactly 0.
				if ( displayScale[focusedCardIdx] == 1 ) {
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets the move distance.
		/// </summary>
		/// <value>The move distance.</value>
		public float MoveDistance
		{
			get
			{
				if (DisplayCardNum == 0)
					return 0;
				// How far the list is shifted left: the first card sits at -351 times the focused
				// index once settled.
				return -logicalPosX[0];
			}
		}

		/// <summary>
		/// Gets the width of the scroll.
		/// </summary>
		/// <value>The width of the scroll.</value>
		public float ScrollWidth
		{
			get
			{
				if (DisplayCardNum == 0)
					return 0;
				// Total travel from the first card to the last at full spacing, 351 per gap.
				return maxSize.x * (this.cardInfoArray.Length - 1);
			}
		}

		private bool existsDisplayCard
		{
			get { return cardInfoArray != null && cardInfoArray.Length > 0; }
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// Initializes a new instance of the <see cref="AJUICardScroll+EditSelectScroll"/> class.
		/// </summary>
		/// <param name="cardScroll">Card scroll.</param>
		/// <param name="cards">Cards.</param>
		/// <param name="startIndex">Start index.</param>
		public EditSelectScroll(AJUICardScroll cardScroll, CardInfo[] cards, int startIndex)
		{
			// The owner is kept for input gating, selection lookup and trade mode.
			this.cardScrollUI = cardScroll;

			this.InitPSP2Cursor(false);

			this.cardInfoArray = cards;
			if (this.cardInfoArray != null)
			{
				// Cards start at 0, 351, 702 and so on, all at minimum scale.
				InitCardDisplayInfoList(this.cardInfoArray.Length);
			}

			// 指定されたカード番号番目になるように初期フォーカスを調整する
			if (startIndex < 0)
			{//startIndexが存在しない場合、一枚目にフォーカスを当てる
				// A negative index focuses the first card. An index at or past the end focuses the
				// last card, or 0 for an empty list.
				this.focusedCardIdx = 0;
			}
			else if (startIndex < this.DisplayCardNum)
			{
				this.focusedCardIdx = startIndex;
			}
			else
			{//合計枚数以上の場合は最後の一枚にカーソルを当てる
				this.focusedCardIdx = this.DisplayCardNum - 1;
				if (this.focusedCardIdx < 0)
					this.focusedCardIdx = 0;
			}

			// 一番前以外の場合中央に表示させるので前の一枚は使用しない
			if (this.focusedCardIdx > 0)
				this.firstDisplayCardIdx = this.focusedCardIdx - 1;

			if (this.cardInfoArray != null)
			{
				// Null only when the list is empty.
				this.FocusedCard = (this.focusedCardIdx < this.cardInfoArray.Length) ?
					this.cardInfoArray[this.focusedCardIdx] : null;

				for (int i=0; i<this.cardInfoArray.Length;++i)
				{
					// Shifts every card so the focused one sits at 0. For example, 4 cards with
					// startIndex 9 focus index 3 and get -1053, -702, -351, 0.
					this.displayPosX[i] = this.logicalPosX[i] -= this.maxSize.x * this.focusedCardIdx;
				}
			}//if
		}
		#endregion


		private void InitCardDisplayInfoList(int listSize)
		{
			this.logicalPosX = new float[listSize];
			this.displayPosX = new float[listSize];
			this.displayScale = new float[listSize];

			for (int i = 0; i < listSize; i++)
			{
				// Positions are truncated to whole multiples of 351.
				this.displayPosX[i] = this.logicalPosX[i] = (int)this.maxSize.x * i;
				this.displayScale[i] = minScale;
			}

		}

		#region トリガ
		public void setZMEUIMng(ZMEUIMng UIMng)
		{
			this.enhanceAndSellUI = UIMng;
		}


		// ポーリング
		public bool Update(bool enabledInput = true)
		{
			// 入力を無効にするかどうか
			bool disableFlag = (!cardScrollUI.GetCardGridValid()) || (cardScrollUI.cardScrollSkip);

			// Input is disabled while the merge detail blocks the grid, cardScrollSkip is set, or
			// a manager button is pressed or its sell popup is open.
			if ( enhanceAndSellUI != null) {
				if ( enhanceAndSellUI.IsButtonPress){
					disableFlag = true;
				}
				if ( enhanceAndSellUI.Sell != null && enhanceAndSellUI.Sell.IsPopUpOpen){
					// The sell popup also kills momentum at once. For the other disabled cases the
					// else branch below zeroes it.
					scrollValueX = 0f;
					disableFlag = true;
				}
			}


			// 表示するモノ無ければ何もしない
			if (!this.existsDisplayCard )
				return false;

			
			bool needAutoScroll = true;
			if ( disableFlag == false ) {
				// The damp-and-snap branch also runs while a touch is held after StopCardScroll,
				// or when the caller disables input.
				if ( !IsInput() || !enabledInput || isTouchingScreen) //タッチ禁止をクリックしないように
				{	// 操作入力がない場合
					needAutoScroll = false;

					// Momentum decays each frame, for example 100 → 80 → 64, or 100 → 20 → 4 past
					// an end.
					this.scrollValueX *= isScrollLimit ? SLOW_RATIO : ATTE_RATIO;
					// The stop threshold is 120 × 0.08 = 9.6 units per frame.
					if( Mathf.Abs(scrollValueX) < minSize.x * 0.08f )
					{	// 値が小さければ動かさない
						scrollValueX = 0f;
						if (scrollDirection != EScrDir.eIdle)
						{	//停止した場合のみ座標修正処理させる
							// On the frame momentum stops, a 10-frame snap starts from the focused
							// card's current x toward 0.
							autoScroll.Reset();
							autoScroll.Set(logicalPosX[focusedCardIdx], 0);
						}

						scrollDirection = EScrDir.eIdle;
					}
					//自動スクロール演算
					if (scrollDirection == EScrDir.eIdle)
					{
						if (this.autoScroll.isLimit)
						{//移動値を全て消化した
							// After the snap ends both endpoints are 0, so GetValue stays 0 and
							// the focused card holds at the centre.
							autoScroll.Set(0, 0);
						}

						autoScroll.Update();
						// The delta makes the focused card's logical x equal GetValue after
						// UpdateTransform. Stopped at -100, it goes -90, -80 and so on, reaching 0
						// on the tenth frame.
						this.scrollValueX = (autoScroll.GetValue() - logicalPosX[focusedCardIdx]);
					}

					m_Backlash = 0f;

				}//!IsInput()


				else
				{	// ボタン入力時
					// 移動ベクトルの更新
					float realX = GetInputRealX();	// 各読み込み
					// Direction follows the raw movement sign and is left unchanged on a zero
					// frame.
					if (realX > 0f)
						this.scrollDirection = EScrDir.eRight;
					else if (realX < 0f)
						this.scrollDirection = EScrDir.eLeft;

					// スクロール基準値取得
					realX = GetInputValueX();
					// Past an end input is scaled by 3 × 0.2 = 0.6; otherwise by moveRate 2 × 3 =
					// 6.
					if (this.isScrollLimit)
						this.scrollValueX = realX * SCROLL_SCALE * SLOW_RATIO;
					else
						this.scrollValueX = realX * this.moveRate * SCROLL_SCALE;

					// 逆行性の調整		
					this.scrollValueX *= -1f;
		
		
					//移動なし
					if (this.scrollValueX == 0f)
					{//このまま行くと良くないので値をここでリセットしておく
						m_Backlash = 0f;
					}
					else
					{
						//バックラッシュ値に値を加算する 
						m_Backlash = m_Backlash + Mathf.Abs(scrollValueX);
						// Small drags do not scroll. At 4 per frame the scaled delta is 24, so the
						// totals are 24 and 48 (held) and 72 on the third frame (scrolls).
						if (m_Backlash < 60f)
						{//60未満の場合はスクロールさせない
							scrollValueX = 0f;											//この時はスクロールに関与を絶対しない
							this.scrollDirection = EScrDir.eIdle;						//スクロールを司る変数にIDLEを入れ動かすことは絶対しない
						}
					}
				}
			}//if disableFlag = false
			else
			{
				// When disabled, the positions are still recomputed below, but nothing moves.
				scrollValueX = 0f;
			}

			//座標の表示 値を変数内に持つのみ
			UpdateTransform();

			// フォーカスしてるカードの更新
			UpdateFocusedCard();

			// 表示位置の更新
			UpdateFirstDisplayCardIndex();
				
			//フォーカスしてる大きいカードのテクスチャの更新
			UpdateFocusLargeCardTexture();

			// True when this frame took the no-input branch, false when input was applied or
			// disabled or the list is empty.
			return !needAutoScroll;
		}

		/// <summary>
		/// インプットの存在を返す
		/// </summary>
		/// <returns><c>true</c>, if input was ised, <c>false</c> otherwise.</returns>
		private bool IsInput()
		{
			return (InputMng.Inst.IsInput());
		}
		//指の移動量を返す
		private static float GetInputRealX()
		{
			// Touch wins. Then a pressed d-pad Left or Right gives ±4, checked Left first. Then
			// the stick gives X × 4, and no input gives 0.
			if ( InputMng.Inst.IsInput())
			{//指で触れている状態
				return InputMng.Inst.Scroll.Real.x;
			}

			// Pad入力ボタン系
			if (PSP2KeyInput.IsAnyKeyDown)
			{//キーパッド右左を押したら-4か4を返す
				if(PSP2KeyInput.GetKeyButtonState(PSP2KeyInput.ButtonName.Left))
					return -PSP2_KEY_SCROLL_SCALE;
				if(PSP2KeyInput.GetKeyButtonState(PSP2KeyInput.ButtonName.Right))
					return PSP2_KEY_SCROLL_SCALE;
			}
			else if (PSP2KeyInput.IsStickIn)
			{//キーパッドのスティック入力（左スティック）の横成分を4倍して返す
				return PSP2KeyInput.GetLeftStickAxis(true).x * PSP2_KEY_SCROLL_SCALE;
			}

			return 0;
		}

		//指の移動量を返す
		private static float GetInputValueX()
		{
			// For touch, the scaled scroll value replaces the raw one. Pad input gives the same
			// value as GetInputRealX.
			if ( InputMng.Inst.IsInput())
			{
				return InputMng.Inst.Scroll.Value.x;
			}

			return GetInputRealX();
		}
		#endregion
		
		#region カードインテックス関連取得関数
		private bool IsCardDisplayed(int index)
		{
			// True when slot index maps to a list entry; the slot index must not be negative.
			return existsDisplayCard && (firstDisplayCardIdx + index < logicalPosX.Length);
		}

		#endregion

		#region 表示部
		public void SetTransform(EditScrCardSelect card)
		{
			
			int displayCardIdx = card.DisplayIndex;
						
			BoxCollider col = card.GetComponent<Collider>() as BoxCollider;
			//コリダーがあるかどうか
			if (!IsCardDisplayed(displayCardIdx))
			{//非表示
				// Empty slots cannot be tapped, since their collider is turned off.
				col.enabled = false;
				return;
			}
			//存在しているのでTRUE
			col.enabled = true;
			// 値を代入しているだけ
			int idx = firstDisplayCardIdx + displayCardIdx;
			// Larger cards are raised slightly: 8 × (1 − 0.345) = 5.24 units for the focused card.
			card.transform.localPosition = new Vector3(displayPosX[idx], 8 * (displayScale[idx] - minScale), 0);
			card.transform.localScale = new Vector3(displayScale[idx], displayScale[idx], 1);
		}

		public void LoadSmallCardTexture(int cardIndex, EditCardTex texture, System.Action<bool> onEnd = null)
		{
			if( !IsCardDisplayed(cardIndex) )
			{
				return;
			}
			
			// Slot index plus window start gives the list entry.
			int cardId = cardInfoArray[firstDisplayCardIdx + cardIndex].BaseCardID;
			
			string cardImageFile = CardResources.GetFileName(cardId);

			UISprite sprite = texture.CardSprite;
			
			sprite.alpha = 1;

			// Only the slot holding the focused card is remembered for the later large-image swap.
			if (firstDisplayCardIdx + cardIndex == focusedCardIdx)
			{//フォーカスしているカード
				focusedCardUISprite = sprite;
				focusedCardTextureFileName = cardImageFile;
			}
			ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(CardResourceDefine.ESpriteType.eSmall, cardImageFile, sprite, onEnd,
				ResourceManagerBase.LoadType.Thread, false);
		}

		/// <summary>
		/// Sets the deck attribute icon.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="cardIndex">Card index.</param>
		/// <param name="card">Card.</param>
		/// <param name="isNoDisp">If set to <c>true</c> is no disp.</param>
		public void SetDeckAttributeIcon(PlayerDeckInfo.EDeckType type, int cardIndex, EditScrCardSelect card, bool isNoDisp)
		{
			int displayCardIdx = firstDisplayCardIdx + cardIndex;
			if (!IsCardDisplayed(cardIndex) )
			{
				// Slots past the end get cleared markers.
				card.SetCardMarkers(PlayerDeckInfo.EDeckType.eField, null, true);
			}
			else
			{
				card.SetCardMarkers(type, cardInfoArray[displayCardIdx], isNoDisp);
			}
		}

		/// <summary>
		/// Sets the deck attribute icon all deck.オールデッキ
		/// </summary>
		/// <param name="displayIndex">Display index.</param>
		/// <param name="card">Card.</param>
		/// <param name="isNoDisp">If set to <c>true</c> is no disp.</param>
		public void SetDeckAttributeIconAllDeck(int displayIndex, EditScrCardSelect card, bool isNoDisp)
		{
			int displayCardIdx = firstDisplayCardIdx + displayIndex;
			if (!IsCardDisplayed(displayIndex))
			{
				card.SetCardMarkers(PlayerDeckInfo.EDeckType.eField, null , true);
				return;
			}

			CardInfo info = cardInfoArray[displayCardIdx];
			bool isSelect = cardScrollUI.isCardUIDSelected(info.UniqueCardID);
			// Trade-disabled marking applies only in TradeMode.
			bool isDisable = cardScrollUI.TradeMode ? info.BaseCard.DisableTrade : false;
			card.SetCardMarkersAllDeck(isSelect, isDisable, info , isNoDisp);
		}


		//カードを表示させるか非表示にするか
		public void SetCardDisp(int displayIndex, EditScrCardSelect card)
		{
			card.SetCardDisp(IsCardDisplayed(displayIndex));
		}


		//getCardId()
		public int GetUniqueCardId(int displayIndex)
		{
			int cardIdx = firstDisplayCardIdx + displayIndex;
			// -1 for a slot past the end; the tap handler uses this to skip the callback.
			if (cardIdx >= cardInfoArray.Length)
				return -1;
			return cardInfoArray[cardIdx].UniqueCardID;	
		}


		public int GetUniqueCardIdbyCardInfoIndex(int cardInfoIndex)
		{
			// List index, not slot index. Returns -1 past the end.
			if (cardInfoIndex >= cardInfoArray.Length)
				return -1;
			return cardInfoArray[cardInfoIndex].UniqueCardID;
		}


		public bool isScrollInLimitRange()
		{
			if( displayPosX.Length == 0 )
			{
				return true;
			}
			// The first card is right of the centre, so the list has been dragged past its start.
			if( displayPosX[0] > 0)
			{
				return false;
			}

			// The last card is left of the centre, so the list has been dragged past its end.
			if( displayPosX[logicalPosX.Length -1] < 0 )
			{
				return false;
			}

			return true;
		}
		#endregion


		#region スクロール停止
		public void StopCardScroll()
		{	// スクロール値リセットで止まる
			// Zeroing the delta stops momentum but not a snap already in progress.
			this.scrollValueX = 0;

			bool tapFlag = false;
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch t= Input.GetTouch(i);
				if( t.phase == TouchPhase.Ended )
				{
					tapFlag = true;
				}
			}
			// isTouchingScreen becomes true only when touches exist and none ended this frame. It
			// stays so until StopCardScroll is called again without a held touch.
			if( Input.touchCount == 0 )
			{
				tapFlag = true;
			}		
			this.isTouchingScreen = !tapFlag;

		}
		#endregion


		#region スクロール表示
		void UpdateTransform()
		{
			// Every logical position moves by the same delta, so spacing stays 351.
			for (int i = 0; i < this.logicalPosX.Length; ++i)
			{
				this.logicalPosX[i] += this.scrollValueX;
				this.displayPosX[i] = this.logicalPosX[i];
			}

			// Width difference between a full and a minimum card: (int)(351 − 120) = 231.
			int diffXadjustUnit = (int)(this.maxSize.x - this.minSize.x);		//x軸微調整
			int adjustCnt = 0;													//微調整カウント
			int moderateCnt = 0;												//緩衝カウント
			float checkLogicalPosX = 0;											//リストをチェックする用
			float selectCardDistance = 0;										//中央カードの座標
			

			//微調整を繰り返しおこなう 
			for (int i = 0; i < this.logicalPosX.Length; ++i)
			{

				//スクロールリスト処理
				checkLogicalPosX = this.logicalPosX[i];
				// Cards right of the centre are pulled left by the compression gathered so far.
				// Cards left of it are pushed right by it.
				if (checkLogicalPosX > 0)
				{
					this.displayPosX[i] -= adjustCnt;												//プラス
				}
				else
				{
					this.displayPosX[i] += adjustCnt;												//マイナス
				}
				//中央カードからの距離を判別
				selectCardDistance = Mathf.Abs(checkLogicalPosX);
				// Cards a full width or more away get minimum scale. On the left each is moved
				// right by 231; on the right each adds 231 to the pull on later cards. Settled,
				// the neighbours land at -120 and 351, and the next right card at 471.
				if (selectCardDistance >= this.maxSize.x)
				{//中央から1枚分以上離れている
					if (checkLogicalPosX < 0)
					{
						this.displayPosX[i] += diffXadjustUnit;										//上限を増やす
						adjustCnt -= diffXadjustUnit;												//調整を減らす
					}
					this.displayScale[i] = this.minScale;											//カードの大きさを小さくする
					adjustCnt += diffXadjustUnit;													//微調整を増やす
					moderateCnt = 0;																//緩衝カウントを0にする
				}
				else
				{//中央から1枚分未満
					// Cards within one width scale linearly with distance. For example, a card at
					// -100 gets scale of about 0.813.
					var ratio = selectCardDistance / this.maxSize.x;									//距離の比率をつくる
					this.displayScale[i] = this.maxScale * (1f - ratio) + this.minScale * ratio;		//比率で補間する
					
					// Width this card takes beyond a minimum card, truncated to an integer.
					moderateCnt = (int)(this.maxSize.x * this.displayScale[i] - this.minSize.x);		//比率を含めたカード表示値を求める 
					
					// Shortfall from the full 231. It pulls later right-side cards in, or on the
					// left moves this card and the one before it right.
					var diffExtra = this.maxSize.x - this.minSize.x - moderateCnt;						//個々の値とプラス移動値間の差
					if (checkLogicalPosX > 0)															//右側の場合は、微調整に値を加算する
					{
						adjustCnt += (int)diffExtra;
					}
					else
					{//左側の場合は移動値を足して微調整をする
						this.displayPosX[i] += diffExtra;
						if (i > 0)
						{//0以上ならば
							//ひとつ前のカードの横軸も微調整する
							this.displayPosX[i - 1] += diffExtra;
						}
					}
				}
			}
		}

		/// <summary>
		/// フォーカスしてるカードの更新
		/// </summary>
		void UpdateFocusedCard()
		{
			// Focus goes to the first card whose scale strictly exceeds minimum and every earlier
			// card's, so ties keep the left card.
			float maxScaleVal = this.minScale;
			int oldCardIndex = this.focusedCardIdx;//移動前のカードインデックス
			
			// If no card is above minimum scale (none within one width of 0), the focus is
			// unchanged and the slower limit ratios apply.
			this.isScrollLimit = true;
			for (int i = 0; i < displayScale.Length; ++i)
			{//座標合計枚数分
				if (maxScaleVal < this.displayScale[i])
				{
					maxScaleVal = this.displayScale[i];
					this.focusedCardIdx = i;
					this.isScrollLimit = false;
				}
			}
			// Recomputed every frame; AJUICardScroll.Update redraws when it is true.
			this.IsUpdateFocus = (oldCardIndex != this.focusedCardIdx);		//フォーカスカードが変わったかどうか
			//表示カードがある場合
			if(existsDisplayCard)
			{
				this.FocusedCard = this.cardInfoArray[focusedCardIdx];
			}
		}

		private void UpdateFirstDisplayCardIndex()
		{
			// Keeps one card to the left of the focus visible, except at the first card.
			if (focusedCardIdx == 0)
			{
				firstDisplayCardIdx = focusedCardIdx;
			}
			else
			{
				firstDisplayCardIdx = focusedCardIdx - 1;
			}
		}


		void UpdateFocusLargeCardTexture()
		{
			// Nothing to swap until LoadSmallCardTexture has seen the focused card.
			if (focusedCardUISprite == null)
			{
				return;
			}

			//スクロールを止めている時だけ画像を切り替える処理
			if (this.IsIdlingScroll )
			{//スクロールが止まっていて
				// Requests the larger card image only while idle and only when the sprite name
				// contains the file name without equal to it. Once the names match, no further
				// request is made.
				if (focusedCardUISprite.spriteName.Contains(focusedCardTextureFileName) == true
				    && focusedCardUISprite.spriteName.Equals(focusedCardTextureFileName) == false)
				{
					ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(CardResourceDefine.ESpriteType.eCard,
					                                               focusedCardTextureFileName, focusedCardUISprite,null,
					                                               ResourceManagerBase.LoadType.Thread, false);
				}
			}

		}

		#endregion


	//既存UI破棄
		public void Dispose()
		{
		}

		public void InitPSP2Cursor(bool bFirstView=true)
		{
		}

		public UISprite getFocusedCardUISprite()
		{
			// The sprite last recorded for the focused card, or null before any load.
			return focusedCardUISprite;
		}
		
	}//class EditSelectScroll
}
