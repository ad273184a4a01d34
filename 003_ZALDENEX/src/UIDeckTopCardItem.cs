/*
 * Shows one card slot of the deck top screen: the card's small sprite, its slot number sprite, its
 * parameters and an equip icon, with buttons that report the slot number through callbacks. Init
 * wires the callbacks and draws the card once; UpdateCardInfo redraws it when the slot's card
 * changes. m_CardIndex is -1 for an empty slot, and every handler except the card-edit button
 * ignores empty slots. ChangeEditMode toggles between card and equip editing, and a swipe on the
 * card plays a short lift animation before reporting the slot for release.
 */
using UnityEngine;
using System.Collections;

public class UIDeckTopCardItem : UIDeckBase {
	[SerializeField] private UISlicedSprite _SpriteCardSelect;
	[SerializeField] private UIButton _Button;							// ボタン
	[SerializeField] private UIButton _ButtonCard;						// カード
	[SerializeField] private EditCardTex _CardTex;
	[SerializeField] private EditTopCardParam _EditTopCardParam;
	[SerializeField] private EditTopChangeAnim _EditTopChangeAnim;
	[SerializeField] private UIDeckEquipIcon _DeckEquipIcon;
	
	/// <summary>
	/// Compared with the slot number and with 1 in the swipe code.
	/// </summary>
	private int m_DeckNum;					// 選択デッキ番号
	private int m_CardNo = 0;			    // カードの番号
	/// <summary>
	/// -1 when the slot has no card; all handlers except OnClick_CardEdit return early on it.
	/// </summary>
	private int m_CardIndex = -1;           // カードのユニークID(Mst_Chara_IdではなくInventoryのユニークID)
	private bool m_IsEquipped = false;		// 装備やスキルの表示
	private bool m_IsIncludeDeck = false;	// アリーナではデッキに登録されているか
	/// <summary>
	/// Starts in card mode; ChangeEditMode flips it.
	/// </summary>
	private UIDeckTop.EEditMode m_EditMode = UIDeckTop.EEditMode.eCard;

	private UIDraggablePanel m_ListBase;	// Dragable
	private System.Action<int, UIDeckTop.EEditMode> m_DidClick;
	private System.Action<int> m_DidSelectCard;
	private System.Action<int> m_DidPressCard;
	private System.Action<int> m_DidRelease;

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="cardNo">Card no.</param>
	/// <param name="deckNum">Deck no.</param>
	/// <param name="isIncludeDeck">デッキに含まれるか.</param>
	/// <param name="cardInfo">Card info.</param>
	/// <param name="listBase">Panel.</param>
	/// <param name="didClick">模様替え(カード).</param>
	/// <param name="didPressCard">詳細画面.</param>
	/// <param name="didSelectCard">カード選択(装備変更).</param>
	public void Init(int cardNo, int deckNum, bool isIncludeDeck, CardInfo cardInfo, UIDraggablePanel listBase, System.Action<int, UIDeckTop.EEditMode> didClick, System.Action<int> didPressCard, System.Action<int> didSelectCard, System.Action<int> didRelease) {
		// Runs before SetSpriteNumber, which reads the Sprites table.
		base.InitInternalSprite();

		this.m_CardNo = cardNo;

		this.m_DeckNum = deckNum;
		// A null card gives an empty slot: not equipped and index -1.
		this.m_IsEquipped = cardInfo != null ? cardInfo.IsEquipped : false;
		this.m_IsIncludeDeck = isIncludeDeck;
		this.m_CardIndex = cardInfo != null ? cardInfo.UniqueCardID : -1;

		this.m_ListBase = listBase;
        this.m_DidClick     = didClick;
		this.m_DidPressCard = didPressCard;
        this.m_DidSelectCard = didSelectCard;
        this.m_DidRelease   = didRelease;

		this._EditTopChangeAnim.Init();

		this._EditTopCardParam.Init(cardInfo);
		// Parameters start hidden until DisplayCardParameter shows them.
		this._EditTopCardParam.DispCardParamter(false);
		this._DeckEquipIcon.Init();

		this.SetCardInfo(cardInfo);
		this.SetSpriteNumber(cardNo);
		this.DisplayCardSelect(false);

		// Tutorial
		this.InitTutorial();
	}

	/// <summary>
	/// アイテム情報更新.
	/// </summary>
	/// <param name="cardInfo">Card info.</param>
	/// <param name="deckNum">Deck no.</param>
	/// <param name="isIncludeDeck">If set to <c>true</c> is include deck.</param>
	public void UpdateCardInfo(CardInfo cardInfo, int deckNum, bool isIncludeDeck, UIAtlas icon = null) {

		// Unlike Init, the slot number and callbacks stay as they were; only the card-dependent
		// state is replaced.
		this.m_DeckNum = deckNum;
		this.m_CardIndex = cardInfo != null ? cardInfo.UniqueCardID : -1;
		this.m_IsEquipped = cardInfo != null ? cardInfo.IsEquipped : false;
		this.m_IsIncludeDeck = isIncludeDeck;

		this._EditTopCardParam.SetCardParamter(cardInfo);
		this.SetCardInfo(cardInfo, icon);
	}

	/// <summary>
	/// カード表示.
	/// </summary>
	/// <param name="bDisplay">If set to <c>true</c> b display.</param>
	public void DisplayCard(bool bDisplay) {
		this._CardTex.gameObject.SetActive(bDisplay);
		// The equip icon needs all three: display on, card equipped and a card in the slot.
		this._DeckEquipIcon.SetActive(bDisplay && this.m_IsEquipped && this.m_CardIndex >= 0);
	}

	/// <summary>
	/// カードのパラメータ表示.
	/// </summary>
	/// <param name="bDisplay">If set to <c>true</c> b display.</param>
	public void DisplayCardParameter(bool bDisplay) {
		this._EditTopCardParam.DispCardParamter(bDisplay);
	}

	/// <summary>
	/// ボタンの切り替え.
	/// </summary>
	/// <param name="bEnabled">If set to <c>true</c> b enabled.</param>
	public void SetButtonEnabled(bool bEnabled) {
		this._Button.SetEnable(bEnabled);
		this._ButtonCard.SetEnable(bEnabled);
		// The card button also gets its enabled or disabled colour so the state is visible.
		this.SetButtonColor(this._ButtonCard, bEnabled);
	}

	/// <summary>
	/// カードの選択枠の表示.
	/// </summary>
	/// <param name="bDisplay">If set to <c>true</c> b display.</param>
	public void DisplayCardSelect(bool bDisplay) {
		this._SpriteCardSelect.enabled = bDisplay;
	}

	/// <summary>
	/// 模様替えカード <=> 装備エディットの切り替え.
	/// </summary>
	public void ChangeEditMode(bool isAnim) {

		// Toggles between eCard and eEquip, e.g. the first call after Init gives eEquip.
		this.m_EditMode = this.m_EditMode == UIDeckTop.EEditMode.eCard ? UIDeckTop.EEditMode.eEquip : UIDeckTop.EEditMode.eCard;
		// The icon pulses only when entering equip mode with animation; SetCardInfo stops the
		// pulse.
		if(isAnim && this.m_EditMode == UIDeckTop.EEditMode.eEquip) {
			this._DeckEquipIcon.PlayAnimScale();
		}
		if(isAnim == true) {
			this._EditTopChangeAnim.PlayChangeAnim(this.m_EditMode);
		} else {
			// Without animation the mode is applied at once.
			this._EditTopChangeAnim.ChangeForceMode(this.m_EditMode);
		}
	}

	/// <summary>
	/// 色の切り替え.
	/// </summary>
	/// <param name="color">Color.</param>
	/// <param name="shouldBeEnabled">If set to <c>true</c> should be enabled.</param>
	/// <param name="immediate">If set to <c>true</c> immediate.</param>
	public void SetCardColor(Color color, bool shouldBeEnabled, bool immediate) {
		if(this._Button == null) {
			return;
		}

		this._Button.disabledColor = color;
		// The colour goes into disabledColor, so it is what shows when shouldBeEnabled is false.
		this._Button.UpdateColor(shouldBeEnabled, immediate);
	}

	// 情報の更新
	private void SetCardInfo(CardInfo cardInfo, UIAtlas icon = null) {
		// An empty slot hides the card sprite and the equip icon and loads nothing.
		if(cardInfo == null) {
			this._CardTex.CardSprite.enabled = false;
			this._DeckEquipIcon.SetActive(false);
			return;
		}

        BaseCardData svSelectCardMaster = cardInfo.BaseCard;
        // Sprite resources are found by the master card's template ID.
        int id = svSelectCardMaster.TemplateID;

        string path = CardResources.GetPrefabPath(id);
		this._CardTex.LoadToSetAtlas(CardResourceDefine.ESpriteType.eSmall, path);
		this._CardTex.SetSpriteTargetToBackground(CardResources.GetResourceData(id).GetSlicedName(CardResourceDefine.ESpriteType.eSmall));
		// Shown only for an equipped card whose texture object is active, so a card hidden by
		// DisplayCard(false) keeps its icon hidden.
		this._DeckEquipIcon.SetActive(this.m_IsEquipped && this._CardTex.gameObject.activeSelf);
		this._DeckEquipIcon.StopAnimScale();

		this._DeckEquipIcon.UpdateIconInfo(cardInfo, icon);
	}

	// スプライトの数字をセットする.
	private void SetSpriteNumber(int cardNo) {
        // Maps the zero-based slot to a sprite name, e.g. cardNo 2 gives "Text_3rd"; values
        // outside 0 to 9 leave the suffix empty.
        string setNum = string.Empty;
        switch(cardNo) {
            case 0:
                setNum = "1st";
                break;
            case 1:
                setNum = "2nd";
                break;
            case 2:
                setNum = "3rd";
                break;
            case 3:
                setNum = "4th";
                break;
            case 4:
                setNum = "5ht";
                break;
            case 5:
                setNum = "6th";
                break;
            case 6:
                setNum = "7th";
                break;
            case 7:
                setNum = "8th";
                break;
            case 8:
                setNum = "9th";
                break;
            case 9:
                setNum = "10th";
                break;
        }

        this.Sprites["tx_number"].spriteName = "Text_" + setNum;
	}

	/// <summary>
	/// 模様替えカードボタンを押した時.
	/// </summary>
	private void OnClick_CardEdit() {
		// Sent even for an empty slot, so a card can be chosen for it.
		if(this.m_DidClick != null) {
			this.m_DidClick(this.m_CardNo, UIDeckTop.EEditMode.eCard);
		}
	}

	/// <summary>
	/// 装備変えカードボタンを押した時.
	/// </summary>
	private void OnClick_EquipEdit() {
		// Equip editing needs a card in the slot.
		if(this.m_CardIndex < 0) {
			return;
		}

		if(this.m_DidClick != null) {
            this.m_DidClick(this.m_CardNo, UIDeckTop.EEditMode.eEquip);
		}
	}

	/// <summary>
	/// カード本体をクリック.
	/// </summary>
	private void OnClick_SelectCard() {
		if(this.m_CardIndex < 0) {
			return;
		}

		if(this.m_DidSelectCard != null) {
			this.m_DidSelectCard(this.m_CardNo);
		}
	}

	/// <summary>
	/// カード本体を長押し.
	/// ※カードの詳細画面.
	/// </summary>
	private void OnPress_DetailCard() {
		if(this.m_CardIndex < 0) {
			return;
		}

		if(this.m_DidPressCard != null) {
			this.m_DidPressCard(this.m_CardNo);
		}
	}

	/// <summary>
	/// カード本体を上にスワイプ.
	/// </summary>
	private void OnRelease_DragUpCard() {
		if(this.m_CardIndex < 0) {
			return;
		}

		// When this card counts as in the deck and m_DeckNum is 1 or less, the swipe is ignored.
		if(this.m_IsIncludeDeck && this.m_DeckNum <= 1) {
			return;
		}

		// A release that ends a list drag is not treated as a swipe.
		if(this.m_ListBase.isDragging()) {
			return;
		}

		// Only a scroll y value below -3 counts as a swipe, and only when a release listener
		// exists.
		if(InputMng.Inst.Scroll.Value.y < -3 && this.m_DidRelease != null) {
			this.StartCoroutine("DragUpCardRoutine");
		}
	}

	/// <summary>
	/// カードを上にスワイプしたときの演出.
	/// </summary>
	private IEnumerator DragUpCardRoutine() {
		// Lifts the card for 12 frames, 0.03 units per frame along its local y axis (0.36 in all),
		// then puts it back and reports the slot.
		int imax = 12;
		Vector3 cardpos = this._Button.gameObject.transform.localPosition;
		// Global button input is switched off when the animation starts.
		InputMng.IsButtonEnable = false;
		// The sound plays only when the slot number is below m_DeckNum.
		if(this.m_CardNo < this.m_DeckNum) {
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND3013);
		}
		// A clear disabled colour with the button disabled hides the card sprite during the lift.
		this._Button.disabledColor = Color.clear;
		this._Button.UpdateColor(false, false);
		cardpos = this._Button.gameObject.transform.localPosition;
		for(int i = 0; i < imax; i++) {
			this._Button.gameObject.transform.Translate(0, 0.03f, 0);
			yield return 0;
		}
		// Position is restored before the callback so the item is back in place whatever the
		// listener does.
		this._Button.gameObject.transform.localPosition = cardpos;
		if(this.m_DidRelease != null) {
			this.m_DidRelease(this.m_CardNo);
		}
	}

	/// <summary>
	/// Init Tutorial.
	/// </summary>
	private void InitTutorial() {
		// After the tutorial has ended nothing changes; during it both buttons are disabled and
		// the card button greyed.
		if(TutorialMng.Inst.IsEnd == true) {
			return;
		}
		this._Button.SetEnable(false);
		this._ButtonCard.SetEnable(false);
		this.SetButtonColor(this._ButtonCard, false);
    }
}
